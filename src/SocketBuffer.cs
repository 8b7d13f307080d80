/*
 * Frames outgoing messages and decodes incoming frames from a growable byte buffer with separate
 * read and write indices. WriteBytes appends received bytes. Dispatch then walks complete frames
 * from the read index: a big-endian 2-byte length, a compress byte, a type byte, then a payload
 * starting with a big-endian 2-byte message id. Compressed payloads are inflated through a shared
 * 64 KB scratch buffer, and each payload goes to the handler registered for its id. Unread bytes
 * are moved to the front only after the buffer has grown beyond its default 20480 bytes.
 */
using LuaFramework;
using ICSharpCode.SharpZipLib.Zip.Compression;
using System;
using System.Text;
using UnityEngine;

class MarshalException : System.Exception
{
    public MarshalException()
    {
    }
}

public class SocketBuffer
{
    /// <summary>
    /// Unread data is the range from _readIndex up to but not including _writeIndex.
    /// </summary>
    byte[] _buf;
    Int32 _readIndex;
    Int32 _writeIndex;
    public static readonly Int32 SOCKET_BUFF_SIZE = 20480;
    public static readonly Int32 PACKET_HEAD_SIZE = 4;
    const Int32 MAX_MESSAGE_FRAME = 5;
    ICSharpCode.SharpZipLib.Zip.Compression.Inflater unzip = new ICSharpCode.SharpZipLib.Zip.Compression.Inflater();
    /// <summary>
    /// Static, so every SocketBuffer instance inflates into the same 65536 bytes.
    /// </summary>
    static byte[] unzipBuf = new byte[65536];

    public SocketBuffer()
    {
        _buf = new byte[SOCKET_BUFF_SIZE];
    }

    /// <summary>
    /// Returns the first value in 2, 8, 16, 32, ... (2 &lt;&lt; n from n = 2) that is at least
    /// length; e.g. 5 gives 8, 20480 gives 32768, 0 gives 2.
    /// </summary>
    private Int32 FixLength(Int32 length)
    {
        Int32 n = 2;
        Int32 result = 2;
        while (result < length)
        {
            result = (2 << n);
            n++;
        }
        return result;
    }

    /// <summary>
    /// Reverses the array in place on little-endian hosts so BitConverter output is in big-endian
    /// order; the returned array is the same instance.
    /// </summary>
    byte[] flip(byte[] bytes)
    {
        if (!BitConverter.IsLittleEndian)
            return bytes;
        Array.Reverse(bytes);
        return bytes;
    }

    /// <summary>
    /// Grows _buf when a write would pass its end, keeping the first currLen bytes. Example: a
    /// 20480-byte buffer needing 21000 gets FixLength(20480) * 2 = 65536; needing 70000 exceeds
    /// that, so it gets FixLength(70000) * 2 = 262144.
    /// </summary>
    Int32 FixSizeAndReset(Int32 currLen, Int32 futureLen)
    {
        if (futureLen > currLen)
        {
            int reallen = FixLength(currLen) * 2;
            if (futureLen > reallen)
            {
                reallen = FixLength(futureLen) * 2;
            }
            byte[] newbytes = new byte[reallen];
            System.Array.Copy(_buf, 0, newbytes, 0, currLen);
            //清空
            _buf = new byte[reallen];
            _buf = newbytes;
        }
        return futureLen;
    }

    //外部需要有锁
    public void WriteBytes(byte[] bytes, Int32 startIndex, Int32 length)
    {
        lock (this)
        {
            // length is an end index into bytes, not a count: the bytes from startIndex up to
            // length are copied, so (b, 4, 10) copies 6 bytes.
            int localLen = length - startIndex;
            if (localLen <= 0)
            {
                return;
            }

            int futureLen = localLen + _writeIndex;
            int currLen = _buf.Length;
            // Must run before the copy loop, which writes straight into _buf up to index futureLen
            // - 1.
            FixSizeAndReset(currLen, futureLen);

            Int32 tempWrite = this._writeIndex;
            Int32 tempStart = startIndex;
            while (tempWrite < futureLen)
            {
                _buf[tempWrite] = bytes[tempStart];
                tempWrite++;
                tempStart++;
            }
            _writeIndex = futureLen;

            if (this._writeIndex < this._readIndex + localLen)
            {
                Debug.LogWarning("Writeindex:" + this._writeIndex.ToString() + "_readIndex:" + this._readIndex.ToString() + " length:" + length.ToString() + " offset:" + localLen.ToString());
            }
        }
    }

    //外部需要有锁
    public void WriteBytes(byte[] bytes, Int32 length)
    {
        WriteBytes(bytes, 0, length);
    }

    //外部需要有锁
    public void WriteBytes(byte[] bytes)
    {
        WriteBytes(bytes, bytes.Length);
    }

    //外部需要有锁
    byte[] Read(Int32 startindex, Int32 len)
    {
        // Reversing on little-endian hosts makes BitConverter read the bytes as big-endian, the
        // order used for every length and message id here.
        byte[] temp = new byte[len];
        Array.Copy(_buf, startindex, temp, 0, len);
        if (BitConverter.IsLittleEndian)
            Array.Reverse(temp);
        return temp;
    }

    //外部需要有锁
    public UInt16 ReadUshort(Int32 startindex)
    {
        // Example: bytes 0x01 0x02 give 258.
        return BitConverter.ToUInt16(Read(startindex, 2), 0);
    }

    //外部需要有锁
    public void MarkReaderIndex(Int32 len)
    {
        lock (this)
        {
            // Only advances; space is reclaimed later by DiscardReadBytes.
            this._readIndex = this._readIndex + len;
            if (this._writeIndex < this._readIndex)
            {
                Debug.LogWarning("Writeindex:" + this._writeIndex.ToString() + "_readIndex:" + this._readIndex.ToString());
            }
        }
    }

    //外部需要有锁
    public void DiscardReadBytes()
    {
        lock (this)
        {
            if (_readIndex <= 0) return;
            int remainLen = ReadableBytes();
            byte[] newbuff;
            // The new size is 20480 unless more than that is unread, so a grown buffer shrinks
            // back once it drains. Example: a 30000-byte buffer with 500 unread becomes a
            // 20480-byte buffer holding those 500 at index 0, with the write index at 500.
            if (remainLen > SOCKET_BUFF_SIZE)
            {
                newbuff = new byte[remainLen];
            }
            else
            {
                newbuff = new byte[SOCKET_BUFF_SIZE];
            }
            Array.Copy(_buf, _readIndex, newbuff, 0, remainLen);
            if (remainLen > SOCKET_BUFF_SIZE)
            {
                _buf = new byte[remainLen];
            }
            else
            {
                _buf = new byte[SOCKET_BUFF_SIZE];
            }
            _buf = newbuff;
            _readIndex = 0;
            _writeIndex = remainLen;
        }
    }

    //外部需要有锁
    public Int32 ReadableBytes()
    {
        if (_writeIndex >= _readIndex)
        {
            return _writeIndex - _readIndex;
        }
        // A read index past the write index is reported and treated as empty, so Dispatch stops
        // instead of parsing a negative length.
        Debug.LogWarning("socket buff ReadableBytes error");
        return 0;
    }

    /// <summary>
    /// 外部不要有锁, msgid must no more than 0xFFFF.
    /// 解析一个完整的包
    /// 会改变ReadIndex
    /// </summary>
    public void Dispatch()
    {
        Int32 packetNum = 0;
        Byte packetType;
        Byte compress;
        Int32 size;
        UInt16 MsgId;
        while (true)
        {
            int remainLen = ReadableBytes();
            if (remainLen < PACKET_HEAD_SIZE)
            { //包头都不完整
                break;
            }
            // The length field counts the bytes after itself (two flag bytes plus payload).
            // Example: a field of 10 means a 12-byte frame with an 8-byte payload at offset 4.
            Int32 packetLen = ReadUshort(this._readIndex);
            if (packetLen < PACKET_HEAD_SIZE)
            { //包长度不足以包含消息号,丢弃剩余数据
                Debug.LogWarning("invalid packetlen:" + packetLen.ToString() + " remain:" + remainLen.ToString());
                MarkReaderIndex(remainLen);
                break;
            }
            size = packetLen - 2;
            if (remainLen >= packetLen + 2)//包已完整,可以进行解析
            {
                compress = _buf[_readIndex + 2];
                //如果压缩了,解压缩之
                packetType = _buf[this._readIndex + 3];

                if (0 != compress)
                {
                    // Cleared so bytes past the inflated length are zero; the handler receives the
                    // whole 65536-byte buffer, not just the inflated part.
                    System.Array.Clear(unzipBuf, 0, unzipBuf.Length);
                    unzip.SetInput(_buf, _readIndex + PACKET_HEAD_SIZE, size);
                    unzip.Inflate(unzipBuf);
                    // Reset readies the shared inflater for the next frame's input, before the
                    // handler runs, so a handler that throws does not leave it finished.
                    unzip.Reset();
                    // read MsgId
                    byte[] bytemsgid = new byte[2];
                    // The inflated payload, like a plain one, begins with the message id.
                    Array.Copy(unzipBuf, 0, bytemsgid, 0, 2);
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(bytemsgid);
                    MsgId = BitConverter.ToUInt16(bytemsgid, 0);

                    // The read index moves past the frame before the handler runs, so the frame is
                    // not parsed again if the handler throws or dispatches again.
                    MarkReaderIndex(packetLen + 2);
                    Dispatch_Msg(MsgId, unzipBuf);
                }
                else
                {
                    // The handler receives the full payload, including these two id bytes.
                    MsgId = ReadUshort(_readIndex + PACKET_HEAD_SIZE);
                    byte[] msgBin = new byte[size];
                    Array.Copy(_buf, _readIndex + PACKET_HEAD_SIZE, msgBin, 0, size);

                    MarkReaderIndex(packetLen + 2);
                    Dispatch_Msg(MsgId, msgBin);
                }

                packetNum++;

                if (this._writeIndex < this._readIndex)
                {
                    Debug.LogWarning("_writeIndex:" + _writeIndex + "_readIndex:" + _readIndex + "parse err msgid:" + MsgId.ToString() + "all readPacket" + remainLen.ToString() + " packetlen:" + packetLen.ToString());
                }
            }
            else
            {
                if (this._writeIndex < this._readIndex)
                {
                    Debug.LogWarning("error parse err msg" + remainLen.ToString() + " packetlen:" + packetLen.ToString());
                }
                break;
            }
        }

        // Compaction runs only once the buffer has grown past its default size. At the default
        // size, both indices keep rising until a write forces growth.
        if (_buf.Length > SOCKET_BUFF_SIZE)
        {
            this.DiscardReadBytes();
        }

    }

    /// <summary>
    /// Builds head plus message, with the length field set to message length + 2 and both flag
    /// bytes 0. Example: a 6-byte message gives a 10-byte packet starting 0x00 0x08 0 0.
    /// Convert.ToUInt16 throws OverflowException when message length + 4 exceeds 65535.
    /// </summary>
    public byte[] EncodePacketHead(byte[] MsgBin)
    {
        UInt16 packetLen = Convert.ToUInt16(MsgBin.Length + 4);
        Int32 pendingLen = packetLen - 2;
        byte[] knownLen = flip(BitConverter.GetBytes((UInt16)pendingLen));
        byte packetType = 0;
        byte compress = 0;

        /////////////////////////////////////////////////////////////////////
        // 包数据
        /////////////////////////////////////////////////////////////////////
        System.Byte[] buff = new System.Byte[packetLen];
        System.Array.Copy(knownLen, 0, buff, 0, 2);
        buff[2] = packetType;
        buff[3] = compress;

        System.Array.Copy(MsgBin, 0, buff, PACKET_HEAD_SIZE, MsgBin.Length);
        return buff;
    }

    /// <summary>
    /// Ids with no registered handler, or whose Unmarshal returns null, are dropped without any
    /// log.
    /// </summary>
    public void Dispatch_Msg(UInt16 msgId, byte[] data)
    {
        IProtocol msghandle = null;
        MessageManager.Instance().GetMsg(msgId, out msghandle);
        if (null != msghandle)
        {
            object message = msghandle.Unmarshal(data);
            if (null != message)
            {
                msghandle.Process(message);
            }
        }
    }
}
