// Packet framing both ways (header, protobuf, XOR, Base64).
using System;
using System.IO;
using Petito_Share;
using Petito_Share.ClientServerPacket.ToServer;
using ShareLib.Encript.StaticSizeEncripter;
using ShareLib.Network.Http;
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.DataSerializer;
using ShareLib.Network.Packet.Headers;
using Xunit;

namespace ShareLib.Tests;

public class PacketFramingTests
{
    [Fact]
    public void RequestFrame_HasHeaderThenXorOfProtobuf_AndDecodesBack()
    {
        // Key bytes are i*17+3 truncated to a byte: key[0]=3, key[10]=173, key[15]=258→2.
        var key = new byte[16];
        for (int i = 0; i < 16; i++) key[i] = (byte)(i * 17 + 3);
        var store = new StaticSizeEncripterStore<byte>();
        // Registered under 1, which is the EncriptType the header names.
        store.Regist(1, new XORStaticSizeEncripter(key));
        var model = new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerRequest());
        // Wraps the size-less framing and turns the frame into Base64 text and back.
        var http = new HttpBasicSerializer(new PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader>(new FixedSizeHttpBinaryHeaderSerializer(), model, store));
        var request = new NickNameCheckRequest { NickName = "petito" };
        var header = new FixedSizeHttpBinaryHeader { EncriptType = 1, EntriptKey = 0x5A, LogicVersion = 3, ContentsVersion = 0x01020304 };

        string wire = http.Serializer(header, request);

        byte[] raw = Convert.FromBase64String(wire);
        // A 10-byte header: EncriptType, EntriptKey, then LogicVersion 3 and ContentsVersion
        // 0x01020304, each as four little-endian bytes.
        Assert.Equal(new byte[] { 1, 0x5A, 3, 0, 0, 0, 4, 3, 2, 1 }, raw[..10]);
        var plain = new MemoryStream();
        ProtoBuf.Serializer.Serialize(plain, request);
        byte[] body = plain.ToArray();
        // No size field: everything after the header is the body.
        Assert.Equal(body.Length, raw.Length - 10);
        for (int i = 0; i < body.Length; i++)
            Assert.Equal((byte)(body[i] ^ key[(10 + i) % 16] ^ 0x5A), raw[10 + i]);

        var back = http.Deserializer<NickNameCheckRequest>(wire, out var backHeader);
        Assert.Equal("petito", back.NickName);
        Assert.Equal(0x01020304, backHeader.ContentsVersion);
        Assert.Equal(3, backHeader.LogicVersion);
    }
}
