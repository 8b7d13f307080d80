/*
 * Builds and reads big-endian binary messages in one growable byte buffer: Marshal calls append at
 * m_count through Push, and Unmarshal calls read from m_pos through Pop. Writing and reading share
 * the buffer. Replace swaps in received bytes but keeps the read position, so Init must rewind
 * before the first Unmarshal. Clear empties the stream for reuse, and GetBytes copies out only the
 * bytes written so far.
 */
using System;
using System.Text;

/// <summary>
/// Byte stream of the message layer. Numbers are big-endian, as SocketBuffer reads the message id;
/// a string is its UTF-8 byte count as a ushort followed by the bytes.
/// </summary>
public class OctetsStream
{
    byte[] m_buf = new byte[64];
    int m_count;
    int m_pos;

    public void Replace(byte[] bytes)
    {
        m_buf = bytes;
        m_count = bytes.Length;
    }

    public void Init()
    {
        m_pos = 0;
    }

    public void Clear()
    {
        m_count = 0;
        m_pos = 0;
    }

    public byte[] GetBytes()
    {
        byte[] bytes = new byte[m_count];
        Array.Copy(m_buf, bytes, m_count);
        return bytes;
    }

    OctetsStream Push(ulong value, int size)
    {
        if (m_count + size > m_buf.Length)
        {
            // The buffer grows to at least double its size: with 64 bytes, m_count 62 and a 4-byte
            // push, 66 > 64, so the new length is max(128, 66) = 128.
            Array.Resize(ref m_buf, Math.Max(m_buf.Length * 2, m_count + size));
        }
        // The most significant byte goes first, so Marshal(258) as an int writes 00 00 01 02.
        for (int i = size - 1; i >= 0; i--)
        {
            m_buf[m_count++] = (byte)(value >> (i * 8));
        }
        return this;
    }

    ulong Pop(int size)
    {
        // A read past the written bytes throws MarshalException before any byte is consumed, so
        // m_pos stays where it was.
        if (m_pos + size > m_count)
        {
            throw new MarshalException();
        }
        ulong value = 0;
        for (int i = 0; i < size; i++)
        {
            value = (value << 8) | m_buf[m_pos++];
        }
        return value;
    }

    public OctetsStream Marshal(sbyte value) { return Push((byte)value, 1); }
    public OctetsStream Marshal(short value) { return Push((ushort)value, 2); }
    public OctetsStream Marshal(ushort value) { return Push(value, 2); }
    public OctetsStream Marshal(int value) { return Push((uint)value, 4); }
    public OctetsStream Marshal(uint value) { return Push(value, 4); }
    public OctetsStream Marshal(ulong value) { return Push(value, 8); }
    public OctetsStream Marshal(float value) { return Push((uint)BitConverter.SingleToInt32Bits(value), 4); }

    public OctetsStream Marshal(string value)
    {
        // A null string is written as an empty one, which is a bare length of 0.
        byte[] bytes = Encoding.UTF8.GetBytes(value ?? "");
        Push((ushort)bytes.Length, 2);
        foreach (byte b in bytes)
        {
            Push(b, 1);
        }
        return this;
    }

    public OctetsStream Marshal(IMarshal value)
    {
        return value.Marshal(this);
    }

    public sbyte Unmarshal_sbyte() { return (sbyte)Pop(1); }
    public short Unmarshal_short() { return (short)Pop(2); }
    public ushort Unmarshal_ushort() { return (ushort)Pop(2); }
    public int Unmarshal_int() { return (int)Pop(4); }
    public uint Unmarshal_uint() { return (uint)Pop(4); }
    public ulong Unmarshal_ulong() { return Pop(8); }
    public float Unmarshal_float() { return BitConverter.Int32BitsToSingle((int)Pop(4)); }

    public string Unmarshal_string()
    {
        int len = (int)Pop(2);
        // The length prefix has already been consumed at this point, so a short body leaves m_pos
        // past the prefix when this throws.
        if (m_pos + len > m_count)
        {
            throw new MarshalException();
        }
        string value = Encoding.UTF8.GetString(m_buf, m_pos, len);
        m_pos += len;
        return value;
    }
}
