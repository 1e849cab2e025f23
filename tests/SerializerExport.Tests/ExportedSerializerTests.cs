// L4: the serializer DLLs exported by ClientPacketCompiler (net48 build, run under Mono) hold the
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

public class ExportedSerializerTests
{
    [Fact]
    public void ExportedResponseDll_GivesTheSameBytesAs003_ForEveryResponse()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        var exporter = Path.Combine(AppContext.BaseDirectory, "exporter", "ExportSerializers.exe");
        var run = Process.Start(new ProcessStartInfo("mono", $"\"{exporter}\" \"{folder}\"") { RedirectStandardOutput = true, RedirectStandardError = true });
        string output = run.StandardOutput.ReadToEnd() + run.StandardError.ReadToEnd();
        Assert.True(run.WaitForExit(120_000), output);
        Assert.True(run.ExitCode == 0, output);
        Assert.True(File.Exists(Path.Combine(folder, "PetitoClientPacketDataSerializerRequest.dll")), output);

        // Its own load context: the file has the same assembly name as the 003 project; its
        // references (PetitoShare, protobuf-net) resolve to the ones loaded here.
        var assembly = new AssemblyLoadContext("exported").LoadFromAssemblyPath(Path.Combine(folder, "PetitoClientPacketDataSerializerResponse.dll"));
        var exported = (TypeModel)Activator.CreateInstance(assembly.GetType("PetitoClientPacketDataSerializerResponse"));
        var precompiled = new PetitoClientPacketDataSerializerResponse();
        Assert.NotSame(precompiled.GetType().Assembly, exported.GetType().Assembly);

        var responses = typeof(IToClientPacketBase).Assembly.GetTypes()
            .Where(t => typeof(IToClientPacketBase).IsAssignableFrom(t) && t.IsClass && t.IsDefined(typeof(ProtoContractAttribute))).ToList();
        Assert.NotEmpty(responses);
        foreach (var type in responses)
        {
            object value = Fill(type, 1);
            byte[] expected = Bytes(precompiled, value);
            Assert.True(expected.SequenceEqual(Bytes(exported, value)), type.Name);
            Assert.True(expected.SequenceEqual(Bytes(precompiled, exported.Deserialize(new MemoryStream(expected), null, type))), type.Name);
        }
    }

    static byte[] Bytes(TypeModel model, object value)
    {
        var ms = new MemoryStream();
        model.Serialize(ms, value);
        return ms.ToArray();
    }

    // Gives every [ProtoMember] a non-default value; lists get two items, nested records are filled.
    static object Fill(Type type, int seed)
    {
        object value = Activator.CreateInstance(type);
        foreach (var member in type.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            var pm = member.GetCustomAttribute<ProtoMemberAttribute>();
            if (pm == null) continue;
            int s = seed * 31 + pm.Tag;
            if (member is PropertyInfo p) p.SetValue(value, Make(p.PropertyType, s));
            else if (member is FieldInfo f) f.SetValue(value, Make(f.FieldType, s));
        }
        return value;
    }

    static object Make(Type t, int s)
    {
        if (t == typeof(int)) return s;
        if (t == typeof(long)) return 5_000_000_000L + s;
        if (t == typeof(ulong)) return 6_000_000_000UL + (ulong)s;
        if (t == typeof(short)) return (short)s;
        if (t == typeof(bool)) return true;
        if (t == typeof(string)) return "v" + s;
        if (t == typeof(TimeSpan)) return TimeSpan.FromSeconds(90 + s);
        if (t == typeof(DateTime)) return new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc).AddMinutes(s);
        if (t.IsEnum) { var values = Enum.GetValues(t); return values.GetValue(values.Length - 1); }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var list = (IList)Activator.CreateInstance(t);
            list.Add(Make(t.GetGenericArguments()[0], s + 1));
            list.Add(Make(t.GetGenericArguments()[0], s + 2));
            return list;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            var dict = (IDictionary)Activator.CreateInstance(t);
            dict.Add(Make(t.GetGenericArguments()[0], s + 1), Make(t.GetGenericArguments()[1], s + 2));
            return dict;
        }
        if (t.IsClass) return Fill(t, s);
        throw new NotSupportedException(t.FullName);
    }
}
