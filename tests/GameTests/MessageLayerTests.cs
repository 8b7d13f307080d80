/*
 * Checks the client's message layer below the game. A request's bytes unmarshal back into the same
 * fields. SocketBuffer collects raw frames and its Dispatch hands each complete one to the
 * listeners that MessageManager holds for that message id. Compressed frames are inflated, and
 * frames with an unknown id are skipped. The assembly-wide attribute stops tests from running in
 * parallel, because each one resets shared singletons through Fresh.Start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using LuaFramework;
using msg_class;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MessageLayerTests : IDisposable
{
    public MessageLayerTests()
    {
        Fresh.Start();
        // The request's ToBytes reads NetworkManager.Instance(), so the fresh scene gets a
        // NetworkManager component.
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
    }

    public void Dispose()
    {
        StandIn.Reset();
    }

    [Fact]
    public void RequestBytesReadBackKeepTheirFields()
    {
        NetworkManager.Instance().m_uAuthRoleID = 77;
        // This role id is larger than any uint, so it checks that the full 64-bit field survives;
        // the 77 set above comes back in the auth part.
        byte[] bytes = new del_attention_c2s.Data(123456789012).ToBytes();

        var data = (del_attention_c2s.Data)new del_attention_c2s().Unmarshal(bytes);

        Assert.Equal(659, data.msgid);
        Assert.Equal(77UL, data.auth.roleid);
        Assert.Equal(123456789012UL, data.delroleid);
    }

    static List<ulong> Listen(ushort msgId)
    {
        var got = new List<ulong>();
        IProtocol protocol;
        MessageManager.Instance().GetMsg(msgId, out protocol);
        // Registers on the shared protocol object, so the returned list fills as Dispatch runs.
        protocol.AddReceiveListener(d => got.Add(((del_attention_s2c.Data)d).delroleid));
        return got;
    }

    static byte[] Frame(ulong roleId)
    {
        return new SocketBuffer().EncodePacketHead(new del_attention_s2c.Data(0, roleId).ToBytes());
    }

    [Fact]
    public void DispatchHandsWholeAndSplitFramesToTheListener()
    {
        List<ulong> got = Listen(del_attention_s2c.MSGID);
        var buffer = new SocketBuffer();
        byte[] first = Frame(1), second = Frame(2), third = Frame(3);
        byte[] both = new byte[first.Length + second.Length];
        first.CopyTo(both, 0);
        second.CopyTo(both, first.Length);

        buffer.WriteBytes(both);
        buffer.Dispatch();
        // Only the first 5 bytes of the third frame are written, so Dispatch must leave it waiting
        // and deliver just 1 and 2.
        buffer.WriteBytes(third, 5);
        buffer.Dispatch();
        Assert.Equal(new ulong[] { 1, 2 }, got);

        // The rest of the frame from offset 5 completes it, and the next Dispatch delivers 3.
        buffer.WriteBytes(third, 5, third.Length);
        buffer.Dispatch();
        Assert.Equal(new ulong[] { 1, 2, 3 }, got);
    }

    static byte[] Compressed(ulong roleId)
    {
        var packed = new MemoryStream();
        // The using block closes the zlib stream so the full compressed data is in the
        // MemoryStream before ToArray.
        using (var zlib = new ZLibStream(packed, CompressionLevel.Optimal))
        {
            byte[] body = new del_attention_s2c.Data(0, roleId).ToBytes();
            zlib.Write(body, 0, body.Length);
        }
        byte[] compressed = new SocketBuffer().EncodePacketHead(packed.ToArray());
        // Setting header byte 2 to 1 marks the frame as compressed, and Dispatch inflates such a
        // frame before decoding it.
        compressed[2] = 1;
        return compressed;
    }

    [Fact]
    public void CompressedFrameIsInflatedAndUnknownIdDropped()
    {
        List<ulong> got = Listen(del_attention_s2c.MSGID);
        byte[] unknown = new SocketBuffer().EncodePacketHead(new byte[] { 0xFF, 0xF0, 1, 2 });

        var buffer = new SocketBuffer();
        buffer.WriteBytes(unknown);
        buffer.WriteBytes(Compressed(9));
        buffer.Dispatch();

        Assert.Equal(new ulong[] { 9 }, got);
    }

    [Fact]
    public void AHandlerThatThrowsOnACompressedFrameLeavesTheNextOneWhole()
    {
        List<ulong> got = Listen(del_attention_s2c.MSGID);
        IProtocol protocol;
        MessageManager.Instance().GetMsg(del_attention_s2c.MSGID, out protocol);
        // This second listener runs after the recording one. On the frame for 9 it sees Count 1
        // and throws. On the frame for 10 it sees Count 2 and does nothing.
        protocol.AddReceiveListener(d => { if (got.Count == 1) throw new InvalidOperationException(); });
        var buffer = new SocketBuffer();
        buffer.WriteBytes(Compressed(9));
        buffer.WriteBytes(Compressed(10));

        Assert.Throws<InvalidOperationException>(() => buffer.Dispatch());
        // The second Dispatch finds the frame for 10 still whole, so got ends as 9 then 10.
        buffer.Dispatch();

        Assert.Equal(new ulong[] { 9, 10 }, got);
    }
}
