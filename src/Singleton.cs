using UnityEngine;

/// <summary>
/// Base of the scene components that other code reaches through a static instance. The instance is
/// set in Awake and is never created here, so it stays null until the component is in the scene.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T m_instance = null;

    public static T instance
    {
        get { return m_instance; }
    }

    protected virtual void Awake()
    {
        m_instance = (T)this;
    }
}
