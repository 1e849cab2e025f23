/*
 * Builds the request and response packet serializer assemblies through ClientPacketCompiler and
 * saves them as DLL files in a target folder, creating the folder first if it is missing; returns
 * 0 when done.
 */
using System;
using System.IO;
using Petito_Share.ClientServerPacket;

// Writes PetitoClientPacketDataSerializerRequest.dll and PetitoClientPacketDataSerializerResponse.dll
// into the folder given (default: the current folder).
public static class Program
{
    public static int Main(string[] args)
    {
        string folder = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
        Directory.CreateDirectory(folder);
        // Switching the current directory here lets the bare DLL file names passed below resolve
        // inside the target folder.
        Environment.CurrentDirectory = folder;

        ClientPacketCompiler.ExportDLLFileRequest("PetitoClientPacketDataSerializerRequest", "PetitoClientPacketDataSerializerRequest.dll");
        ClientPacketCompiler.ExportDLLFileResponse("PetitoClientPacketDataSerializerResponse", "PetitoClientPacketDataSerializerResponse.dll");

        Console.WriteLine("exported to " + folder);
        return 0;
    }
}
