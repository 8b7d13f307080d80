/*
 * Holds the balls belonging to one AI player. AddBall creates each ball as a child GameObject,
 * records it in m_listBalls and returns it; the ball ID is used only as the object's name.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIPlayer : MonoBehaviour {

  private ulong m_playerID;
  public ulong PlayerID {
    get { return m_playerID; }
    set { m_playerID = value; }
  }

  List<AIBall> m_listBalls = new List<AIBall>();

  // Use this for initialization
  void Start() {
    
	}
	
	// Update is called once per frame
	void Update() {
		
	}

  public AIBall AddBall(ushort ballID) {
    GameObject go = new GameObject();
    go.name = ballID.ToString();
    go.transform.SetParent(transform);
    AIBall ball = go.AddComponent<AIBall>();
    m_listBalls.Add(ball);
    return ball;
  }
}
