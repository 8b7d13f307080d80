/*
 * Bridges Unity and Android through AndroidJavaClass/AndroidJavaObject calls. The static helpers
 * read the app version, copy text to the clipboard and start an APK install. The instance methods
 * take one string each and act as callback targets: they forward photo, upload, head-icon and chat
 * results to the matching managers. CallChatJavaMethod needs Awake to have run first, because it
 * passes along the activity that Awake caches.
 */
using UnityEngine;

public class AndroidInterface : MonoBehaviour
{
  internal static int myHash = 0;

  private static AndroidInterface m_instance;

  private AndroidJavaObject m_activity;

  public static AndroidInterface Instance()
  {
    return m_instance;
  }

  void Awake()
  {
    m_instance = this;

    // The activity is cached once here, and it is the object that CallChatJavaMethod hands to the
    // Java chat class.
    m_activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").
                 GetStatic<AndroidJavaObject>("currentActivity");
  }

  /// <summary>
  /// Reads this app's own PackageInfo from the PackageManager with flags 0 and returns its
  /// versionName. It looks up the activity afresh, so it does not depend on Awake.
  /// </summary>
  public static string GetVersionName()
  {
    AndroidJavaClass jcUnityPlayer =
      new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<
                                   AndroidJavaObject>("currentActivity");
    AndroidJavaObject joManager = joActivity.Call<AndroidJavaObject>(
                                  "getPackageManager");
    string packageName = joActivity.Call<string>("getPackageName");
    AndroidJavaObject joPackageInfo = joManager.Call<AndroidJavaObject>(
                                      "getPackageInfo", packageName, 0);
    return joPackageInfo.Get<string>("versionName");
  }

  public static string GetMacAddr()
  {
    return string.Empty;
  }


  /// <summary>
  /// Shows notice TIPS_8008 and stops when no current activity is found. Otherwise it shows
  /// TIPS_8007 once the Java helper's copy call returns.
  /// </summary>
  public static void CopyToClipboard(string strCode)
  {
    AndroidJavaObject jo =
      new AndroidJavaObject("com.mytools.MyTools");

    AndroidJavaObject joActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    if (joActivity == null)
    {
      NoticeMgr.Instance().Notice(GameDefine.Notice.TIPS_8008);
      return;
    }

    jo.Call("copy", joActivity, strCode);

    NoticeMgr.Instance().Notice(GameDefine.Notice.TIPS_8007);
  }


  /// <summary>
  /// Builds an ACTION_VIEW intent that points at the file's Uri with the APK MIME type, adds
  /// FLAG_ACTIVITY_NEW_TASK, and starts it from the current activity. Any exception is logged and
  /// turned into false rather than thrown.
  /// </summary>
  public static bool InstallAPK(string strPath)
  {
    try
    {
      AndroidJavaClass jclass = new AndroidJavaClass("android.content.Intent");
      string ACTION_VIEW = jclass.GetStatic<string>("ACTION_VIEW");
      int FLAG_ACTIVITY_NEW_TASK = jclass.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
      AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", ACTION_VIEW);
      AndroidJavaObject file =
          new AndroidJavaObject("java.io.File", strPath);

      AndroidJavaClass juri = new AndroidJavaClass("android.net.Uri");

      AndroidJavaObject javaUri = juri.CallStatic<AndroidJavaObject>("fromFile", file);

      intent.Call<AndroidJavaObject>("setDataAndType", javaUri, "application/vnd.android.package-archive");
      intent.Call<AndroidJavaObject>("addFlags", FLAG_ACTIVITY_NEW_TASK);

      AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
      AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
      jo.Call("startActivity", intent);

      return true;
    }
    catch (System.Exception ex)
    {
      Debug.LogError(ex.Message);
      return false;
    }
  }


  public void Message(string msg)
  {
    Debug.LogError(msg);
  }

  /// <summary>
  /// Like the upload callbacks below, this passes its string unchanged to PersonPhotoPanel.
  /// </summary>
  public void EventTakedPhoto(string strFile)
  {
    PersonPhotoPanel.Instance().EventTakedPhoto(strFile);
  }

  public void UploadedProgressChangedCallback(string strProgress)
  {
    PersonPhotoPanel.Instance().UploadedProgressChangedCallback(strProgress);
  }

  public void UploadedCompletedCallback(string strCompleted)
  {
    PersonPhotoPanel.Instance().UploadedCompletedCallback(strCompleted);
  }

  /// <summary>
  /// 拍照上传头像协议
  /// </summary>
  public void EventTakeHead(string strFile)
  {
    NoticeMgr.Instance().Notice("正在上传头像,请稍候");
    PhotoLoadMgr.Instance().UpLoadHeadIcon(strFile);
  }

  public void UploadHeadIconCompleted(string strCompleted)
  {
    NoticeMgr.Instance().Notice("头像上传完成");

    // The frame ID goes in the high byte and GameDefine.CustomHeadIcon is added to the low end.
    // For example, sFrameID 3 gives 3 << 8 = 768, and 768 + CustomHeadIcon is sent. The ushort
    // cast drops any bits above 16.
    ushort nIcon = (ushort)(AccountInfoMgr.Instance().m_attr.sFrameID << 8);
    ushort nCIcon = (ushort)(nIcon + GameDefine.CustomHeadIcon);
    ServerMsgMgr.Instance().RequestUpdateIcon(nCIcon);
  }

  public void UploadedErrorCallback(string strError)
  {
    NoticeMgr.Instance().Notice("上传失败");
    Debug.LogError(strError);
  }

  //聊天通用安卓处理接口
  public void CallChatJavaMethod(int funId, string args)
  {
    // funId selects the Java-side chat operation and args carries its data.
    AndroidJavaClass ajc = new AndroidJavaClass("com.mivenix.XXqqkp.ChatMgr");
    ajc.CallStatic("CallChatMethod", m_activity, funId, args);
  }
  
  /// <summary>
  /// The JSON string is passed unparsed to ChatMgr.
  /// </summary>
  public void ReceiveChatCallBack(string jsonString)
  {
    ChatMgr.Instance.ReceiveChatMessage(jsonString);
  }
}
