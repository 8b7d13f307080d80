/*
 * Keeps a registry of AI players keyed by a 64-bit ID. Awake publishes the instance for Instance()
 * to return, and AddPlayer creates each player as a child GameObject under this one.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIMaster : MonoBehaviour {

  private static AIMaster m_instance;

  public static AIMaster Instance() {
    return m_instance;
  }

  private Dictionary<ulong, AIPlayer> m_dicPlayers = new Dictionary<ulong, AIPlayer>();

  void Awake() {
    m_instance = this;
  }

  public AIPlayer AddPlayer(ulong id) {
    // A duplicate ID is rejected with an error log and a null return, so callers must check the
    // result.
    if (m_dicPlayers.ContainsKey(id)) {
      Debug.LogError("AddPlayer Error:AIMaster has a same player ID = " + id);
      return null;
    }
    GameObject go = new GameObject();
    go.name = id.ToString();
    go.transform.SetParent(transform);
    go.transform.position = Vector3.zero;
    AIPlayer player = go.AddComponent<AIPlayer>();
    player.PlayerID       = id;
    m_dicPlayers.Add(id, player);
    return player;
  }
}
