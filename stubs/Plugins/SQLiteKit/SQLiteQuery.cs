// Stand-in for the SQLite kit's SQLiteQuery: a prepared statement stepped row by row, with
// columns read by name, handing on to Microsoft.Data.Sqlite.
using System;
using System.Globalization;
using Microsoft.Data.Sqlite;

public class SQLiteQuery
{
    SqliteCommand command;
    SqliteDataReader reader;

    public SQLiteQuery(SQLiteDB db, string query)
    {
        if (db == null || db.Connection == null)
        {
            throw new InvalidOperationException("SQLiteQuery: the database is not open.");
        }
        command = db.Connection.CreateCommand();
        command.CommandText = query;
        command.Prepare();
    }

    public bool Step()
    {
        if (reader == null)
        {
            reader = command.ExecuteReader();
        }
        return reader.Read();
    }

    public string GetString(string field)
    {
        object value = Value(field);
        return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    public int GetInteger(string field)
    {
        object value = Value(field);
        return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
    }

    public void Reset()
    {
        if (reader != null)
        {
            reader.Dispose();
            reader = null;
        }
    }

    public void Release()
    {
        Reset();
        if (command != null)
        {
            command.Dispose();
            command = null;
        }
    }

    object Value(string field)
    {
        if (reader == null)
        {
            throw new InvalidOperationException("SQLiteQuery: Step was not called.");
        }
        object value = reader.GetValue(reader.GetOrdinal(field));
        return value is DBNull ? null : value;
    }
}
