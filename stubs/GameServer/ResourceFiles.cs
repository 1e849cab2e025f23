/*
 * The resource server part of the game server stand-in: files under www/, with these rules.
 * - A folder missing on the way is looked up as "_any" in the same place, so one tree serves
 *   every device code (<res>/<DEV>/...) and every language (<contents path>/<Language>/...).
 * - A folder named X.unity3d is an asset bundle: it is sent as a zip of its files, made on
 *   request (the engine stand-in reads an asset bundle as a zip of named assets).
 * - UpdateList.cfg in a folder that has none is made on request: one <file> per X.unity3d there,
 *   version = last change in minutes since 2020, size = the bundle's size in bytes.
 * - A missing .png/.jpg answers _blank.png (placeholder art).
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace GameServerStandIn;

public sealed class ResourceFiles
{
    const string ANY_FOLDER = "_any";
    const string BLANK_IMAGE = "_blank.png";
    const string BUNDLE_EXTENSION = ".unity3d";
    const string UPDATE_LIST = "UpdateList.cfg";

    readonly string root;

    public ResourceFiles(string root)
    {
        this.root = root;
    }

    /// <summary>The content at a path under www/, or null when there is none.</summary>
    public byte[] Get(string relative, out string contentType)
    {
        string[] segments = relative.Split('/', StringSplitOptions.RemoveEmptyEntries);
        contentType = ContentType(segments.LastOrDefault() ?? "");
        if (segments.Length == 0 || segments.Any(s => s == ".." || s == ".")) return null;

        byte[] content = Find(segments);
        if (content == null && contentType.StartsWith("image/") && File.Exists(Path.Combine(root, BLANK_IMAGE)))
        {
            contentType = "image/png";
            content = File.ReadAllBytes(Path.Combine(root, BLANK_IMAGE));
        }
        return content;
    }

    byte[] Find(string[] segments)
    {
        string folder = root;
        for (int i = 0; i < segments.Length - 1; i++)
        {
            string next = Path.Combine(folder, segments[i]);
            if (Directory.Exists(next)) folder = next;
            else if (Directory.Exists(Path.Combine(folder, ANY_FOLDER))) folder = Path.Combine(folder, ANY_FOLDER);
            else return null;
        }

        string name = segments[^1];
        string target = Path.Combine(folder, name);
        if (File.Exists(target)) return File.ReadAllBytes(target);
        if (Directory.Exists(target) && name.EndsWith(BUNDLE_EXTENSION, StringComparison.OrdinalIgnoreCase)) return Bundle(target);
        if (name.Equals(UPDATE_LIST, StringComparison.OrdinalIgnoreCase)) return UpdateList(folder);
        return null;
    }

    static byte[] Bundle(string folder)
    {
        using var stream = new MemoryStream();
        ZipFile.CreateFromDirectory(folder, stream);
        return stream.ToArray();
    }

    static byte[] UpdateList(string folder)
    {
        var text = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<updatelist>\n");
        foreach (string path in Directory.GetFileSystemEntries(folder, "*" + BUNDLE_EXTENSION).OrderBy(p => p, StringComparer.Ordinal))
        {
            bool isFolder = Directory.Exists(path);
            DateTime changed = isFolder
                ? Directory.GetFiles(path, "*", SearchOption.AllDirectories).Select(File.GetLastWriteTimeUtc).DefaultIfEmpty(Directory.GetLastWriteTimeUtc(path)).Max()
                : File.GetLastWriteTimeUtc(path);
            int version = (int)Math.Max(1, (changed - new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMinutes);
            long size = isFolder ? Bundle(path).Length : new FileInfo(path).Length;
            text.AppendFormat("  <file name=\"{0}\" version=\"{1}\" size=\"{2}\" />\n", Path.GetFileName(path), version, size);
        }
        text.Append("</updatelist>\n");
        return Encoding.UTF8.GetBytes(text.ToString());
    }

    static string ContentType(string name)
    {
        switch (Path.GetExtension(name).ToLowerInvariant())
        {
            case ".png": return "image/png";
            case ".jpg":
            case ".jpeg": return "image/jpeg";
            case ".cfg":
            case ".xml": return "text/xml; charset=utf-8";
            case ".txt": return "text/plain; charset=utf-8";
            default: return "application/octet-stream";
        }
    }
}
