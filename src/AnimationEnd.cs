/*
 * Calls the assigned m_endEvent delegate from an animation event, if one is set.
 */
using UnityEngine;

public class AnimationEnd : MonoBehaviour {
  public delegate void EndEvent();

  public EndEvent m_endEvent;

  // Animation 事件，动画执行结束时调用
  public void OnEnd() {
    if (m_endEvent != null)
      m_endEvent();
  }
}
