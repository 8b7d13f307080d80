using UnityEngine;

/// <summary>
/// Behaviour with no logic; it only marks a ball object under an AIPlayer.
/// </summary>
public class AIBall : MonoBehaviour {
  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }
}
