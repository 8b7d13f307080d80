/*
 * Profile page that shows the upload progress of a taken photo. EventTakedPhoto remembers the file
 * and shows 0%, each progress callback shows the reported percentage, and completion blanks the
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Your photo album, a page of AccountInfoPanel; the phone's camera and uploader report here.
/// </summary>
public class PersonPhotoPanel : MonoBehaviour
{
    static PersonPhotoPanel m_instance;

    private Text m_textProgress;
    private string m_strPhotoFile;

    public static PersonPhotoPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        // A Progress child holding a Text must exist, or this lookup throws during Awake.
        m_textProgress = transform.Find("Progress").GetComponent<Text>();
    }

    public void SetEnable(bool bEnable)
    {
        gameObject.SetActive(bEnable);
    }

    // 拍照完成, 开始上传
    public void EventTakedPhoto(string strFile)
    {
        m_strPhotoFile = strFile;
        m_textProgress.text = "0%";
    }

    public void UploadedProgressChangedCallback(string strProgress)
    {
        m_textProgress.text = strProgress + "%";
    }

    public void UploadedCompletedCallback(string strCompleted)
    {
        // The completion string is ignored; finishing only clears the progress text.
        m_textProgress.text = string.Empty;
    }
}
