// Faults in the rules the utility jobs rest on: bits, task executors, BZip2.
using System;
using System.Threading;
using Petito_Share.ClientServerPacket.ToServer;
using ShareLib.Network.Packet.DataSerializer;
using ShareLib.SharpZipLib;
using ShareLib.ThreadUtil;
using Xunit;

namespace ShareLib.Tests;

public class UtilityFaultTests
{
    [Fact]
    public void BitField_ThatIncludesTheTopBit_ExtractsWithoutSign()
    {
        // Bits 28 to 31 include the sign bit. 9 << 28 is 0x90000000, and a signed shift back would
        // give -7 instead of 9.
        var top32 = new BitUtil.BitFieldInt32Info(28, 4);
        Assert.Equal(9, BitUtil.Extract(top32, BitUtil.Apply(top32, 0, 9)));
        // The same at bit 60: 15 sets bit 63, and a signed shift back would give -1.
        var top64 = new BitUtil.BitFieldInt64Info(60, 4);
        Assert.Equal(15L, BitUtil.Extract(top64, BitUtil.Apply(top64, 0, 15)));
    }

    [Fact]
    public void Executor_StoppedRightAfterStart_Stops()
    {
        var executor = new BackgoundTaskExcutor();
        executor.Start();
        executor.RequestSafeStop();
        bool stopped = executor.SafeStopWait(3);
        // A second stop attempt so a stuck worker thread is not left running; the assertion comes
        // after this cleanup.
        if (!stopped) { executor.RequestSafeStop(); executor.SafeStopWait(3); } // do not leave the thread running
        Assert.True(stopped);
    }

    [Fact]
    public void ZippedObject_ReadsBackAsItsType()
    {
        var zip = new SerializerSharpZip(new ProtoBufSerializer());
        byte[] bytes = zip.ObjectToByteZip<NickNameCheckRequest>(new NickNameCheckRequest { NickName = "petito" });
        // ByteZipObject returns object, so the cast is needed to read NickName.
        Assert.Equal("petito", ((NickNameCheckRequest)zip.ByteZipObject<NickNameCheckRequest>(bytes)).NickName);
    }
}
