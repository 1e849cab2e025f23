// Event bus, logger with a writer, timers and task executors, BZip2, AES/MD5/SHA, XML and bit
// utilities: one short test each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Petito_Share.ClientServerPacket.ToServer;
using ShareLib.Encript;
using ShareLib.EventUtil;
using ShareLib.Log;
using ShareLib.Network.Packet.DataSerializer;
using ShareLib.SharpZipLib;
using ShareLib.ThreadUtil;
using Xunit;

namespace ShareLib.Tests;

public interface IGameEvent { }
public class ScoreEvent : IGameEvent { public int Score; }
public class QuitEvent : IGameEvent { }

/// <summary>
/// Stores each message with its level; the lock keeps Lines consistent if Write is called from more
/// than one thread.
/// </summary>
public class RecordingWriter : ILogWriter
{
    public readonly List<(LogTypes, string)> Lines = new();
    public LogTypes EnableLoggingLevel { get; set; }
    public void Write(LogTypes logType, ushort logId, string message) { lock (Lines) Lines.Add((logType, message)); }
}

/// <summary>
/// Stages starts as an empty list, so the test's collection initializer adds to it.
/// </summary>
public class XmlSettings { public string Name { get; set; } public int Volume { get; set; } public List<int> Stages { get; set; } = new(); }

public class UtilityTests
{
    [Fact]
    public void EventBus_DeliversCommandToItsTypeOnly_UntilUnregistered()
    {
        var bus = new EventCommunicator<IGameEvent>();
        int total = 0; bool quit = false;
        // Kept in a variable so UnRegist gets the same delegate instance that was registered.
        Action<ScoreEvent> onScore = e => total += e.Score;
        bus.Regist(onScore);
        bus.Regist<QuitEvent>(e => quit = true);

        // ExecuteCommand returns true when a handler for the event's type is registered, and
        // reaches only that type's handlers.
        Assert.True(bus.ExecuteCommand(new ScoreEvent { Score = 5 }));
        Assert.False(quit);
        bus.UnRegist(onScore);
        // With its only handler removed, a ScoreEvent is not handled and total stays 5.
        Assert.False(bus.ExecuteCommand(new ScoreEvent { Score = 7 }));
        Assert.Equal(5, total);
        Assert.True(bus.ExecuteCommand(new QuitEvent()));
        Assert.True(quit);
    }

    [Fact]
    public void Logger_FormatsAndHandsToWritersAtOrBelowTheMessageLevel()
    {
        var logger = new Logger();
        // Writer levels: the INFO writer receives both messages and the ERROR writer only the
        // error one.
        var all = new RecordingWriter { EnableLoggingLevel = LogTypes.INFO };
        var errorsOnly = new RecordingWriter { EnableLoggingLevel = LogTypes.ERROR };
        logger.AddWriter(all);
        logger.AddWriter(errorsOnly);

        logger.Write(LogTypes.INFO, 1, "score {0}", 10);
        // Arguments are formatted into the message before it reaches the writers.
        logger.Write(LogTypes.ERROR, 2, "lost {0} of {1} {2}", 1, 3, "hearts");

        Assert.Equal(new[] { (LogTypes.INFO, "score 10"), (LogTypes.ERROR, "lost 1 of 3 hearts") }, all.Lines);
        Assert.Equal(new[] { (LogTypes.ERROR, "lost 1 of 3 hearts") }, errorsOnly.Lines);
    }

    [Fact]
    public void TimeTasks_RunAfterTheirWait_OnceOrRepeatedly_AndCanBeReplacedByKey()
    {
        var manager = new TaskExcuterManager();
        int once = 0, repeat = 0, replaced = 0;
        manager.Add(new TimeTaskExcuter(1, 1.0, () => once++));
        manager.Add(new TimeTaskExcuter(2, 0.5, () => repeat++, true));
        manager.Add(new TimeTaskExcuter(3, 0.1, () => replaced++));
        // Replaces the key-3 task before it ever runs with one whose 100 s wait never comes due in
        // this test.
        manager.AddWithIgnoreDuplicate(new TimeTaskExcuter(3, 100.0, () => replaced += 10));

        for (int i = 0; i < 25; i++) manager.Update(0.1); // 2.5 s of simulated time

        // The 1 s task runs once and is then removed, the 0.5 s repeating task runs 4 times over
        // the 25 steps, and key 3 never runs.
        Assert.Equal(1, once);
        Assert.Equal(4, repeat);
        Assert.Equal(0, replaced);
        Assert.False(manager.IsExistTask(1));
        Assert.True(manager.IsExistTask(2));
    }

    [Fact]
    public void BackgroundExecutor_RunsAddedTaskUntilItReportsDone()
    {
        var executor = new BackgoundTaskExcutor();
        int runs = 0;
        // The task reports done by returning true on its third run.
        executor.Add(() => Interlocked.Increment(ref runs) >= 3);
        executor.Start();
        try
        {
            SpinWait.SpinUntil(() => Volatile.Read(ref runs) >= 3, 5000);
            // A short pause after the third run, to catch a fourth run if one came.
            Thread.Sleep(50);
            Assert.Equal(3, Volatile.Read(ref runs));
        }
        finally
        {
            // Stops in finally so the worker thread ends even when the assertion fails.
            Assert.True(executor.SafeStopWait(5));
        }
    }

    [Fact]
    public void BZip2_CompressesTextAndPackets_AndRestoresThem()
    {
        // The text includes a surrogate-pair emoji, so the round trip has to keep UTF-16 pairs
        // intact, and 50 repeats make it compressible.
        string text = string.Concat(System.Linq.Enumerable.Repeat("match three puzzle 🍓 ", 50));
        string zipped = SharpZip.StringToStringZip(text);
        Assert.True(zipped.Length < text.Length);
        Assert.Equal(text, SharpZip.StringZipToString(zipped));

        var zip = new DataSerializerSharpZip(new ProtoBufSerializer());
        var ms = new MemoryStream();
        var request = new NickNameCheckRequest { NickName = new string('n', 300) };
        zip.Serialize(ms, ref request);
        // "BZh" is the BZip2 stream signature, so the packet bytes really are BZip2.
        Assert.Equal("BZh", System.Text.Encoding.ASCII.GetString(ms.ToArray(), 0, 3));
        ms.Position = 0;
        Assert.Equal(request.NickName, zip.Deserialize<NickNameCheckRequest>(ms).NickName);
    }

    [Fact]
    public void Aes_Md5_Sha_GiveStandardResults()
    {
        var key = AESEncript.GenerateRandomKey(AESEncript.KeySizeType.AES256);
        string sealedText = AESEncript.Encrypt("heart:5", key);
        Assert.NotEqual("heart:5", sealedText);
        Assert.Equal("heart:5", AESEncript.Decrypt(sealedText, key));
        using (var aes = System.Security.Cryptography.Aes.Create())
        {
            aes.Key = key.Key; aes.IV = key.IV;
            // Encrypt must equal AES-CBC over the UTF-8 text with the key's own IV and .NET's
            // default PKCS7 padding, in Base64.
            Assert.Equal(Convert.FromBase64String(sealedText), aes.EncryptCbc(System.Text.Encoding.UTF8.GetBytes("heart:5"), key.IV));
        }

        // Known digest values for these inputs, as lowercase hex.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Util.MakeMD5("abc"));
        Assert.Equal("80070713463e7749b90c2dc24911e275", MD5Util.MakeHMACMD5Hash("The quick brown fox jumps over the lazy dog", "key"));
        Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", Util.SHA256("abc"));
    }

    [Fact]
    public void Xml_WritesAndReadsFiles()
    {
        // A fresh temporary directory, so files from other runs cannot interfere.
        var dir = Directory.CreateTempSubdirectory().FullName;
        var settings = new XmlSettings { Name = "petito", Volume = 7, Stages = { 1, 2, 3 } };
        XMLUtil.XmlWrite(new RelocateResourcePath(dir), "settings.xml", settings);
        var back = XMLUtil.XmlRead<XmlSettings>(new RelocateResourcePath(dir), "settings.xml");
        Assert.Equal("petito", back.Name);
        Assert.Equal(new[] { 1, 2, 3 }, back.Stages);

        object missing = "kept";
        // Reading a missing file leaves the ref value as it was.
        XMLUtil.XmlRead<XmlSettings>(Path.Combine(dir, "none.xml"), ref missing);
        Assert.Equal("kept", missing);
    }

    [Fact]
    public void BitFields_Lists_AndFlags_SetAndReadBits()
    {
        var field = new BitUtil.BitFieldInt32Info(4, 3);
        // 5 is 0b101; shifted by 4 it gives 0x50, and OR 0x0F gives 0x5F.
        int packed = BitUtil.Apply(field, 0x0F, 5);
        Assert.Equal(0x5F, packed);
        Assert.Equal(5, BitUtil.Extract(field, packed));
        // 8 needs four bits and the field has three.
        Assert.Throws<InvalidOperationException>(() => BitUtil.Apply(field, 0, 8));

        var bits = new BitList(130);
        // 130 bits take three 64-bit chunks: ceil(130/64)=3.
        Assert.Equal(3, bits.BitChunkList.Count);
        bits[0] = true; bits[61] = true; bits[129] = true;
        bits[61] = false;
        Assert.True(bits[0]); Assert.False(bits[61]); Assert.True(bits[129]);
        // With bit 61 cleared, only bit 0 is left in the first chunk, so it reads 1.
        Assert.Equal(1L, bits.BitChunkList[0]);

        var flags = new BitFlag32(0);
        flags.SetEnableIndex(31); flags.SetEnableIndex(2); flags.SetDisableIndex(2);
        Assert.True(flags.IsEnableIndex(31));
        // Only bit 31 remains set, which is 0x80000000 as an int.
        Assert.Equal(int.MinValue, flags.GetFlags());
    }
}
