// The serializer DLLs exported by ClientPacketCompiler (net48 build, run under Mono) hold the
// same model as the precompiled 003 serializer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Petito_Share.ClientServerPacket.ToClient;
using ProtoBuf;
using ProtoBuf.Meta;
using Xunit;

namespace SerializerExport.Tests;

/// <summary>
/// Runs the exporter under mono to write serializer DLLs into a temporary folder. It then loads the
/// exported response serializer in its own AssemblyLoadContext. For each protobuf response class in
/// the shared packet assembly, it serializes a filled sample with both the precompiled and the
/// exported model and compares the bytes. It also deserializes with the exported model and
/// serializes again with the precompiled one, and those bytes must match too.
/// </summary>
public class ExportedSerializerTests
{
    [Fact]
    public void ExportedResponseDll_GivesTheSameBytesAs003_ForEveryResponse()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        var exporter = Path.Combine(AppContext.BaseDirectory, "exporter", "ExportSerializers.exe");
        var run = Process.Start(new ProcessStartInfo("mono", $"\"{exporter}\" \"{folder}\"") { RedirectStandardOutput = true, RedirectStandardError = true });
        // The combined output is the failure message of each check below.
        string output = run.StandardOutput.ReadToEnd() + run.StandardError.ReadToEnd();
        // The limit is 120,000 ms, two minutes.
        Assert.True(run.WaitForExit(120_000), output);
        Assert.True(run.ExitCode == 0, output);
        Assert.True(File.Exists(Path.Combine(folder, "PetitoClientPacketDataSerializerRequest.dll")), output);

        // Its own load context: the file has the same assembly name as the 003 project; its
        // references (PetitoShare, protobuf-net) resolve to the ones loaded here.
        var assembly = new AssemblyLoadContext("exported").LoadFromAssemblyPath(Path.Combine(folder, "PetitoClientPacketDataSerializerResponse.dll"));
        var exported = (TypeModel)Activator.CreateInstance(assembly.GetType("PetitoClientPacketDataSerializerResponse"));
        var precompiled = new PetitoClientPacketDataSerializerResponse();
        // Different assemblies show that the exported type really came from the file and was not
        // resolved to the already loaded assembly with the same name.
        Assert.NotSame(precompiled.GetType().Assembly, exported.GetType().Assembly);

        var responses = typeof(IToClientPacketBase).Assembly.GetTypes()
            .Where(t => typeof(IToClientPacketBase).IsAssignableFrom(t) && t.IsClass && t.IsDefined(typeof(ProtoContractAttribute))).ToList();
        Assert.NotEmpty(responses);
        foreach (var type in responses)
        {
            object value = ShareLib.Tests.Samples.Fill(type, 1);
            byte[] expected = Bytes(precompiled, value);
            Assert.True(expected.SequenceEqual(Bytes(exported, value)), type.Name);
            // Bytes read back by the exported model and written again by the precompiled one must
            // equal the original bytes.
            Assert.True(expected.SequenceEqual(Bytes(precompiled, exported.Deserialize(new MemoryStream(expected), null, type))), type.Name);
        }
    }

    static byte[] Bytes(TypeModel model, object value)
    {
        var ms = new MemoryStream();
        model.Serialize(ms, value);
        return ms.ToArray();
    }
}
