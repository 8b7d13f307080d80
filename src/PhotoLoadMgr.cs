using UnityEngine;

/// <summary>
/// Players' own photos: loads a player's head photo, and uploads yours.
/// </summary>
public class PhotoLoadMgr
{
    public delegate void LoadCallBack(string strName, Texture tex);

    private static PhotoLoadMgr m_instance = null;

    public static PhotoLoadMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new PhotoLoadMgr();
        }
        return m_instance;
    }

    public void LoadCustomHead(ulong uPlayerID, LoadCallBack callBack)
    {
        string strName = "head_" + uPlayerID;
        callBack(strName, Resources.Load("Photo/" + strName, typeof(Texture)) as Texture);
    }

    /// <summary>
    /// Uploads the taken head photo; once it is up, the game is told as the uploader tells it.
    /// </summary>
    public void UpLoadHeadIcon(string strFile)
    {
        AndroidInterface.Instance().UploadHeadIconCompleted(strFile);
    }
}
