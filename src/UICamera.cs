using UnityEngine;

/// <summary>
/// Gives global access to the UI camera; Instance() is null until Awake runs.
/// </summary>
public class UICamera : MonoBehaviour 
{

    private static UICamera m_instance;

    public UICamera()
    {
        
    }


    public static UICamera Instance()
    {
        return m_instance;
    }

    // Use this for initialization
    void Awake () 
    {
        m_instance = this;
    }


	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
