using UnityEngine;
using System.Collections;

/// <summary>
/// Scene component that loads assets by name asynchronously: the callback gets the asset a frame later.
/// Icons load as Texture2D, audio as AudioClip, prefabs as GameObject.
/// </summary>
public class ResLoadMgr : MonoBehaviour
{
    public delegate void LoadCallBack(BundleRes br);

    private static ResLoadMgr m_instance = null;

    public static ResLoadMgr Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    public void LoadRes(string strName, BundleResType type, LoadCallBack callBack)
    {
        StartCoroutine(Load(strName, type, callBack));
    }

    IEnumerator Load(string strName, BundleResType type, LoadCallBack callBack)
    {
        yield return null;
        BundleRes br = new BundleRes();
        br.m_strResName = strName;
        br.m_resObj = Resources.Load(strName, type == BundleResType.BundleResType_Audio ? typeof(AudioClip)
            : type == BundleResType.BundleResType_Prefab ? typeof(GameObject) : typeof(Texture2D));
        callBack(br);
    }

    /// <summary>
    /// Each load hands its asset to its callback and keeps none, so there is nothing to clear.
    /// </summary>
    public void ClearAllLoadedAsset()
    {
    }
}
