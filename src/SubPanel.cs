using UnityEngine;

/// <summary>
/// A page of a parent panel, shown and hidden by it.
/// </summary>
public class SubPanel : MonoBehaviour
{
    public virtual void SetEnable(bool bEnable)
    {
        gameObject.SetActive(bEnable);
    }

    // Refreshes which entries the player has in use.
    public virtual void RefreshUsedFlag()
    {
    }
}
