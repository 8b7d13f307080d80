/*
 * Carries one HTTP post between attempts: its URL, message id, framed bytes and remaining retry
 * count, stored as the request tag.
 */
using System;

public class HttpMessage
{
    public Int16 SendTimes;
    public string Url;
    public UInt16 Msgid;
    public byte[] MsgBin;

    public HttpMessage(string _Url, UInt16 _Msgid, byte[] _MsgBin, Int16 _SendTimes)
    {
        Url = _Url;
        Msgid = _Msgid;
        MsgBin = _MsgBin;
        SendTimes = _SendTimes;
    }

    ~HttpMessage()
    {
    }
}
