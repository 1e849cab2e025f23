// Every request and response round-trips through the two precompiled serializers and gives
// the same bytes as protobuf-net's attribute model.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using ProtoBuf;
using ProtoBuf.Meta;
using Xunit;

namespace ShareLib.Tests;

public class PrecompiledSerializerTests
{
    /// <summary>
    /// A runtime model built from the [ProtoContract]/[ProtoMember] attributes gives the reference
    /// bytes.
    /// </summary>
    static readonly TypeModel Attributes = RuntimeTypeModel.Create();
    static readonly Assembly Packets = typeof(IToServerPacketBase).Assembly;

    public static IEnumerable<object[]> Requests() => Messages(typeof(IToServerPacketBase));
    public static IEnumerable<object[]> Responses() => Messages(typeof(IToClientPacketBase));
    /// <summary>
    /// Concrete [ProtoContract] classes that implement the given interface, sorted by name so the
    /// theory cases keep a stable order, and passed as names rather than Type objects.
    /// </summary>
    static IEnumerable<object[]> Messages(Type kind) =>
        Packets.GetTypes().Where(t => kind.IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.IsDefined(typeof(ProtoContractAttribute)))
            .OrderBy(t => t.Name).Select(t => new object[] { t.Name });

    [Theory]
    [MemberData(nameof(Requests))]
    public void Request_RoundTripsThroughPrecompiledModel_WithAttributeModelBytes(string name) =>
        RoundTrip(new PetitoClientPacketDataSerializerRequest(), Find(name));

    [Theory]
    [MemberData(nameof(Responses))]
    public void Response_RoundTripsThroughPrecompiledModel_WithAttributeModelBytes(string name) =>
        RoundTrip(new PetitoClientPacketDataSerializerResponse(), Find(name));

    /// <summary>
    /// Single throws if no contract type has that name or if two do, for example in different
    /// namespaces.
    /// </summary>
    static Type Find(string name) => Packets.GetTypes().Single(t => t.Name == name && t.IsDefined(typeof(ProtoContractAttribute)));

    /// <summary>
    /// Checks three things: the precompiled bytes equal the attribute bytes, they decode to exactly
    /// the given type, and the decoded value encodes to the same bytes again, so no field is lost
    /// on the way back.
    /// </summary>
    static void RoundTrip(TypeModel precompiled, Type type)
    {
        object value = Samples.Fill(type, 1);
        byte[] expected = Bytes(Attributes, value);
        byte[] actual = Bytes(precompiled, value);
        Assert.Equal(expected, actual);

        object back = precompiled.Deserialize(new MemoryStream(actual), null, type);
        Assert.IsType(type, back);
        Assert.Equal(expected, Bytes(Attributes, back));
    }

    static byte[] Bytes(TypeModel model, object value)
    {
        var ms = new MemoryStream();
        model.Serialize(ms, value);
        return ms.ToArray();
    }
}
