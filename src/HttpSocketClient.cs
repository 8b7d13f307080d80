/*
 * Sends game messages to the server as HTTP posts and feeds the replies into a SocketBuffer for
 * decoding. WriteHttpMessageToErlang frames a message and posts it, dropping it if the same
 * message id is already in flight. OnHttpPostFinished then either hands the response bytes to the
 * buffer or calls resend, which retries until the retry count runs out. Once role_join_game
 * succeeds, Update drives a heartbeat sent through the same path. If no reply arrives for longer
 * than MAX_HEART_BEAT, the heartbeat stops and the disconnect panel is shown.
 */
using LuaFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HttpSocketClient : MonoBehaviour
{
    /// <summary>
    /// Starting retry count stored in each HttpMessage. resend decrements it before each retry and
    /// keeps posting while it stays at or above 0, so 3 allows one initial post plus three retries,
    /// four posts in all.
    /// </summary>
    const Int32 _MAX_SEND_TIMES = 3;
    SocketBuffer _socketBuff;
    HttpMessage _httpMessage;
    /// <summary>
    /// Message ids with a post in flight, used as a set (key equals value). An id leaves it only on
    /// a successful reply or after the last retry fails, so any second send of that id in the
    /// meantime is dropped.
    /// </summary>
    Dictionary<UInt16, UInt16> _httpmsgque;
    bool _bStartHeartBeat;
    float _heartBeatTime;
    float _sendHeartTime;
    public float _rcvHeartTime;
    UInt64 _serverTime;

    void Start()
    {
    }

    void Awake()
    {
        _socketBuff = new SocketBuffer();
        _httpmsgque = new Dictionary<UInt16, UInt16>();
    }

    void Update()
    {
        set_heartbeattime();
    }

    void set_heartbeattime()
    {
        // While the heartbeat is off, both timestamps track the current time every frame, so the
        // timeout window counts from the moment the heartbeat starts rather than from an old
        // reply.
        if (!_bStartHeartBeat)
        {
            _heartBeatTime = 0f;
            _rcvHeartTime = Time.realtimeSinceStartup;
            _sendHeartTime = Time.realtimeSinceStartup;
            return;
        }
        // Unscaled delta keeps the interval on real time even when Time.timeScale slows or pauses
        // the game.
        _heartBeatTime += Time.unscaledDeltaTime;
        if (_heartBeatTime >= GameDefine.CONFIG_HEART_BEAT)
        {
            _heartBeatTime = 0f;
            send_heart_beat_c2s();
        }
    }

    public void WriteHttpMessageToErlang(string url, UInt16 msgid, byte[] msgbin)
    {
        if (_httpmsgque.ContainsKey(msgid))
        {
            return;
        }
        _httpmsgque[msgid] = msgid;

        // The listed ids post without showing the wait panel. Every other id shows it until a
        // successful reply or the final failed retry hides it.
        if (msgid != msg_class.http_heart_beat_c2s.MSGID
            && msgid != msg_class.login_queue_s2c.MSGID
            && msgid != msg_class.ischarge_ok_c2s.MSGID
            && msgid != msg_class.require_again_c2s.MSGID
            && msgid != msg_class.before_send_c2s.MSGID
            && msgid != msg_class.send_gift_c2s.MSGID
            && msgid != msg_class.end_send_c2s.MSGID
            && msgid != msg_class.watch_send_gift_c2s.MSGID
            && msgid != msg_class.get_roleicons_c2s.MSGID
            && msgid != msg_class.zhandui_match_isline_c2s.MSGID
            && null != WaitPanel.Instance())
        {
            WaitPanel.Instance().SetEnable(true);
        }

        // The 4-byte head is added once here; retries repost these same bytes.
        byte[] packet = _socketBuff.EncodePacketHead(msgbin);
        BestHttpPost(url, msgid, packet, _MAX_SEND_TIMES);
    }

    /// <summary>
    /// Posts through Unity's WWW to the fixed AppConst.HttpUrl, without the checksum header or
    /// retries. On success the body goes through the same OnReceiveMsg path.
    /// </summary>
    IEnumerator IEnumeratorPost(byte[] message)
    {
        WWW www = new WWW(AppConst.HttpUrl, message);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("write http message to server error ");
        }
        else if (www.isDone)
        {
            OnReceiveMsg(www.bytes, www.bytes.Length);
        }
    }

    /// <summary>
    /// Appends the body to the buffer, then asks NetworkManager to dispatch; the actual frame
    /// decoding is SocketBuffer.Dispatch, which DispatchMsg runs.
    /// </summary>
    void OnReceiveMsg(byte[] bytes, Int32 length)
    {
        _socketBuff.WriteBytes(bytes, length);
        NetworkManager.Instance().DispatchHttpMsg();
    }

    public void DispatchMsg()
    {
        _socketBuff.Dispatch();
    }

    public void BestHttpPost(string httpUrl, UInt16 msgid, byte[] message, Int16 sendTimes)
    {
        BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new Uri(httpUrl), BestHTTP.HTTPMethods.Post, new BestHTTP.OnRequestFinishedDelegate(OnHttpPostFinished));
        // The qqkp header carries Util.md5 of the framed bytes exactly as posted, head included.
        string checksum = Util.md5(message);
        request.AddHeader("qqkp", checksum);
        request.RawData = message;
        // A fresh HttpMessage rides on each request so the callback and resend can recover the
        // URL, id, bytes and retries left for this post.
        request.Tag = new HttpMessage(httpUrl, msgid, message, sendTimes);
        request.Send();
    }

    void OnHttpPostFinished(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
    {
        _httpMessage = (HttpMessage)request.Tag;
        // A finished request with a non-success status and a request in any other state both go to
        // resend; only a successful response reaches the buffer.
        if (request.State == BestHTTP.HTTPRequestStates.Finished)
        {
            if (!response.IsSuccess)
            {
                Debug.LogWarning("best http post error msgid: " + _httpMessage.Msgid + " error: no success");
                resend(request);
            }
            else
            {
                if (null != WaitPanel.Instance())
                {
                    WaitPanel.Instance().SetEnable(false);
                }
                OnReceiveMsg(response.Data, response.Data.Length);
                // The id is freed only after the body is queued, and only then can the same id be
                // sent again.
                _httpmsgque.Remove(_httpMessage.Msgid);
                if (msg_class.role_join_game_c2s.MSGID == _httpMessage.Msgid)
                {
                    _bStartHeartBeat = true;
                }
                else if (msg_class.role_logout_c2s.MSGID == _httpMessage.Msgid)
                {
                    _bStartHeartBeat = false;
                }
            }
        }
        else
        {
            resend(request);
            Debug.LogWarning("best http post url:" + _httpMessage.Url + " error msgid: " + _httpMessage.Msgid + " error:" + request.State.ToString());
        }
    }

    /// <summary>
    /// Example with the initial 3: failures move the count to 2, 1, then 0, each reposting. The
    /// next failure makes it -1, so the wait panel is hidden, the id is freed and notice 5007 is
    /// shown unless it was a heartbeat.
    /// </summary>
    void resend(BestHTTP.HTTPRequest request)
    {
        _httpMessage = null;
        _httpMessage = (HttpMessage)request.Tag;
        UInt16 msgid = _httpMessage.Msgid;
        Int16 sendTimes = --_httpMessage.SendTimes;
        if (sendTimes >= 0)
        {
            BestHttpPost(_httpMessage.Url, _httpMessage.Msgid, _httpMessage.MsgBin, sendTimes);
        }
        else
        {
            if (null != WaitPanel.Instance())
            {
                WaitPanel.Instance().SetEnable(false);
            }
            _httpmsgque.Remove(msgid);
            if (msgid != msg_class.http_heart_beat_c2s.MSGID)
            {
                NoticeMgr.Instance().Notice(5007);
            }
        }
    }

    /// <summary>
    /// Same test as send_heart_beat_c2s but without stopping anything: true once more than
    /// MAX_HEART_BEAT seconds have passed since the last heartbeat reply.
    /// </summary>
    public bool IsTimeOut()
    {
        _sendHeartTime = Time.realtimeSinceStartup;
        if (_sendHeartTime - _rcvHeartTime > GameDefine.MAX_HEART_BEAT)
        {
            return true;
        }
        return false;
    }

    public void send_heart_beat_c2s()
    {
        _sendHeartTime = Time.realtimeSinceStartup;
        // Example: with the last reply at 100 s and MAX_HEART_BEAT of, say, 15, a send at 116 s
        // stops the heartbeat and shows the disconnect panel instead of posting.
        if (_sendHeartTime - _rcvHeartTime > GameDefine.MAX_HEART_BEAT)
        {
            _bStartHeartBeat = false;
            DiscontinuedPanel.Instance().SetEnable(true);
            return;
        }
        msg_class.http_heart_beat_c2s.Data heartBeat = new msg_class.http_heart_beat_c2s.Data();
        // This goes through the normal id check, so while an earlier heartbeat is still in flight
        // this one is dropped.
        WriteHttpMessageToErlang(AppConst.HttpUrl, heartBeat.msgid, heartBeat.ToBytes());
    }

    public void handle_heart_beat_s2c(object message)
    {
        msg_class.http_heart_beat_s2c.Data heartBeat = (msg_class.http_heart_beat_s2c.Data)message;
        _serverTime = heartBeat.servertime;
        _rcvHeartTime = Time.realtimeSinceStartup;
        // Integer division by 1000, e.g. 123456789 becomes 123456.
        TimeSynchronization.ServerTimestamp = heartBeat.servertime / 1000ul;
    }

    public void stop_heart_beat()
    {
        _bStartHeartBeat = false;
    }
}
