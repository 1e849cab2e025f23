// ShareLib and Petito_Share as a caller uses them: nickname checks through the connectionless request/response
// to a listener on 127.0.0.1, a small CSV read into rows, a value through BZip2. Run: dotnet run --project 004_ShareLib/example
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using ShareLib.CSVSerializer;
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.DataSerializer;
using ShareLib.Network.Packet.Headers;
using ShareLib.Network.Tcp;
using ShareLib.SharpZipLib;

namespace ShareLib.Example
{
    /// <summary>
    /// Maps one CSV row to fields by column name.
    /// </summary>
    public class StageRow : ICSVRowSerializer
    {
        public int Id, Stars;
        public string Name = "";
        /// <summary>
        /// Writes the three columns under the header names used in the sample CSV text in Main.
        /// </summary>
        public void Serialize(ICSVRowWriter writer) { writer.Write("id", Id); writer.Write("name", Name); writer.Write("stars", Stars); }
        /// <summary>
        /// Reads the same columns by name. The stars column is read with an extra argument of 0,
        /// and row 3 of the sample in Main has no stars value.
        /// </summary>
        public void Deserializer(ICSVRowReader reader) { reader.Read("id", ref Id); reader.Read("name", ref Name); reader.Read("stars", ref Stars, 0); }
    }

    public static class Program
    {
        /// <summary>
        /// The listener thread and the client share this one framing object: a binary header
        /// serializer plus a ProtoBuf body serializer, so both ends agree on the wire format.
        /// </summary>
        static readonly PacketSerializer<PacketBinaryHeader> s_Framing = new PacketSerializer<PacketBinaryHeader>(new PacketBinaryHeaderSerializer(), new ProtoBufSerializer());

        // the listener's side: each framed request gets a framed answer with its packet id, until the client closes
        static void Serve(TcpListener listener)
        {
            // Accepts a single connection; the using disposes it when the loop ends or an
            // IOException is caught.
            using (TcpClient peer = listener.AcceptTcpClient())
            try
            {
                BinaryReader reader = new BinaryReader(peer.GetStream());
                byte[] size;
                // Each frame starts with a 4-byte size. A read shorter than 4 bytes means the
                // stream ended, and the loop stops.
                while ((size = reader.ReadBytes(4)).Length == 4)
                {
                    // The subtraction shows that GetPacketSize gives the frame length including
                    // the 4 prefix bytes. So size minus 4 more bytes are read and joined to the
                    // prefix to rebuild the whole frame for Deserialize.
                    byte[] frame = size.Concat(reader.ReadBytes(PacketBinaryHeaderSerializer.GetPacketSize(size, 0, 4) - 4)).ToArray();
                    s_Framing.Deserialize(new MemoryStream(frame), out PacketBinaryHeader header, out NickNameCheckRequest request);
                    // The name "petito" gets EXIST_NICK_NAME and every other name gets SUCCESS.
                    NickNameCheckResponse response = new NickNameCheckResponse { ResultNumber = (int)(request.NickName == "petito" ? NickNameCheckResponse.Results.EXIST_NICK_NAME : NickNameCheckResponse.Results.SUCCESS) };
                    MemoryStream answer = new MemoryStream();
                    // The answer carries the request's packet id, which the client uses to find
                    // the name it asked about.
                    s_Framing.Serialize(answer, new PacketBinaryHeader { m_PacketId = header.PacketID }, ref response);
                    // GetBuffer can be longer than what was written, so only the first Position
                    // bytes are sent.
                    peer.GetStream().Write(answer.GetBuffer(), 0, (int)answer.Position);
                }
            }
            catch (IOException) { } // the client closed the connection
        }

        public static void Main()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0); // a free port of its own
            listener.Start();
            // The thread is marked background so it does not keep the process alive after Main
            // returns.
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();

            string[] names = { "alice", "petito", "bob" };
            int answered = 0;
            // The first lambda handles each received response and returns true. The second turns a
            // connection error into an IOException.
            ConnectionlessOriented client = new ConnectionlessOriented("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, 256, 256, 5, 1, 2, 30, s_Framing,
                (header, stream) =>
                {
                    NickNameCheckResponse.Results result = (NickNameCheckResponse.Results)s_Framing.DataSerializer.Deserialize<NickNameCheckResponse>(stream).ResultNumber;
                    // PacketID is the index into names given when the request was queued, so a
                    // header with id 1 prints petito.
                    Console.WriteLine("nickname {0}: {1}", names[header.PacketID], result);
                    answered++;
                    return true;
                },
                e => { throw new IOException("connection error: " + e); });
            // Queues three requests with packet ids 0, 1 and 2, matching the indexes into names.
            for (int i = 0; i < names.Length; i++)
                client.ReserveSend(new PacketWrapper<PacketBinaryHeader, NickNameCheckRequest>(new PacketBinaryHeader { m_PacketId = i }, new NickNameCheckRequest { NickName = names[i] }));
            // Calls Update with 0.01 as the elapsed time every 10 ms until all three answers are
            // counted. The expected lines are alice SUCCESS, petito EXIST_NICK_NAME and bob
            // SUCCESS.
            for (; answered < names.Length; Thread.Sleep(10))
                client.Update(0.01);
            client.Reset();

            // Row 2's name is quoted because it contains a comma. Row 3 leaves out the stars
            // value.
            string csv = "id,name,stars\n1,Forest,3\n2,\"Sea, deep\",2\n3,Sky\n";
            foreach (StageRow row in CSVSerializer.CSVSerializer.Deserialize<StageRow>(new MemoryStream(Encoding.UTF8.GetBytes(csv))))
                Console.WriteLine("stage {0} '{1}': {2} stars", row.Id, row.Name, row.Stars);

            SerializerSharpZip zip = new SerializerSharpZip(new ProtoBufSerializer());
            // Forty copies of the 7-character "petito " give a 280-character string.
            string text = new StringBuilder().Insert(0, "petito ", 40).ToString();
            byte[] zipped = zip.GenericToByteZip(new NickNameCheckRequest { NickName = text });
            // Prints True when the decompressed request holds the same text.
            Console.WriteLine("bzip2: {0} chars in {1} bytes, read back the same: {2}", text.Length, zipped.Length, zip.ByteZipGeneric<NickNameCheckRequest>(zipped).NickName == text);
        }
    }
}
