// Stand-in for the SQLite kit's SQLiteDB: a database opened from a stream, handing on to
// Microsoft.Data.Sqlite. OpenStream writes the stream's bytes to a temporary file and opens it.
using System;
using System.IO;
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
    internal SqliteConnection Connection;
    string tempPath;

    public void OpenStream(string name, Stream stream)
    {
        Close();
        string safeName = string.Join("_", (name ?? "db").Split(Path.GetInvalidFileNameChars()));
        tempPath = Path.Combine(Path.GetTempPath(), "sqlitekit-" + Guid.NewGuid().ToString("N") + "-" + safeName);
        if (stream.CanSeek)
        {
            stream.Position = 0;
        }
        using (FileStream file = File.Create(tempPath))
        {
            stream.CopyTo(file);
        }
        var builder = new SqliteConnectionStringBuilder { DataSource = tempPath, Pooling = false };
        Connection = new SqliteConnection(builder.ToString());
        Connection.Open();
    }

    public void Close()
    {
        if (Connection != null)
        {
            Connection.Dispose();
            Connection = null;
        }
        if (tempPath != null)
        {
            try { File.Delete(tempPath); } catch (IOException) { } catch (UnauthorizedAccessException) { }
            tempPath = null;
        }
    }
}
