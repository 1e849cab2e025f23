/*
 * Keeps one SQLite database in memory and answers lookups against it, through a singleton that is
 * created on first use and kept across scene loads. Load_DB_Local reads the file from streaming
 * assets. Load_DB_Update first has AssetBundle_Manager load a bundle, then reads a text asset from
 * it. Both keep the caller's callback, close any open database and finish in a coroutine that
 * opens the bytes from a MemoryStream and reports success or an error message. All query methods
 * read the static db field.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

[RequireComponent(typeof(DBManager))]
public class DBManager : MonoBehaviour
{
    /// <summary>
    /// Scratch buffer for GET_NicknameFilter and the generic GET_value, which clear it before use;
    /// only the Instance getter creates it.
    /// </summary>
    public System.Text.StringBuilder strBuilder;

    static DBManager instance;

    /// <summary>
    /// Callback of the latest load request; a new load replaces it, so only the latest caller is
    /// told the result.
    /// </summary>
    delegate_returnDB delegate_return;
    public delegate void delegate_returnDB(bool IsSuccess, string msg);

    /// <summary>
    /// Static, so the open database outlives any one component; every load closes and replaces it.
    /// </summary>
    static SQLiteDB db;

    // 이 인스턴스를 쓰기 위한 프로퍼티
    public static DBManager Instance
    {
        get
        {
            // First access builds a GameObject with this component, gives it the string builder
            // and keeps it across scene loads.
            if (instance == null)
            {
                GameObject obj = new GameObject("DBManager");

                instance = obj.AddComponent<DBManager>();
                instance.strBuilder = new System.Text.StringBuilder();

                DontDestroyOnLoad(obj);
            }
            return instance;
        }
    }

    /// <summary>
    /// Any open database is closed and dropped; the coroutine then creates a fresh instance before
    /// reading the file.
    /// </summary>
    public void Load_DB_Local(delegate_returnDB method)
    {
        delegate_return = method;
        if (db == null)
        {
            Debug.Log(DataBox.DEV_DATA.DB_NAME);
            StartCoroutine(GET_DB_iterator_local(DataBox.DEV_DATA.DB_NAME));
        }
        else
        {
            db.Close();
            db = null;
            StartCoroutine(GET_DB_iterator_local(DataBox.DEV_DATA.DB_NAME));
        }
    }

    /// <summary>
    /// Closes the current database, then waits for the DB_ASSET_NAME bundle; HandleDelegate_Return
    /// continues with the result.
    /// </summary>
    public void Load_DB_Update(delegate_returnDB method)
    {
        delegate_return = method;
        if (db != null)
        {
            db.Close();
        }
        db = null;

        AssetBundle_Manager.instance.LoadAssetBundle_OfName(HandleDelegate_Return, false, DataBox.DEV_DATA.DB_ASSET_NAME);
    }

    /// <summary>
    /// A failed bundle load ends the request with a fixed message; on success the database is read
    /// from the loaded bundle.
    /// </summary>
    private void HandleDelegate_Return(bool IsSuccess)
    {
        if (!IsSuccess)
        {
            delegate_return(false, "Not allowed asset bundle.");
            return;
        }

        StartCoroutine(GET_DB_iterator_update(DataBox.DEV_DATA.DB_NAME));
    }

    void OnApplicationQuit()
    {
        if (db != null)
        {
            db.Close();
        }
        Debug.Log("DBManager.OnApplicationQuit()");
    }

    /// <summary>
    /// Reads the whole file with WWW and opens the bytes from memory under the file name; the log
    /// text becomes the success message.
    /// </summary>
    IEnumerator GET_DB_iterator_local(string dbfilename)
    {
        string log = string.Empty;
        if (db == null)
        {
            db = new SQLiteDB();
        }

        string path = string.Empty;
        path = Application.streamingAssetsPath;

        string dbpath = Path.Combine(path, dbfilename);
        log += "asset path is: " + dbpath;
        Debug.Log(log);
        Debug.Log(dbpath);
        WWW www = new WWW(dbpath);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            delegate_return(false, www.error);
            yield break;
        }

        Debug.Log(www.size);
        Stream stream = new MemoryStream(www.bytes);
        db.OpenStream(dbfilename, stream);
        delegate_return(true, log);
    }

    /// <summary>
    /// The bytes come from a text asset in the loaded bundle and are opened under the fixed name
    /// "stream".
    /// </summary>
    IEnumerator GET_DB_iterator_update(string dbfilename)
    {
        TextAsset temp = AssetBundle_Manager.instance.LoadAsset_TextAsset(DataBox.DEV_DATA.DB_ASSET_NAME, DataBox.DEV_DATA.DB_NAME);

        byte[] bytes = temp.bytes;

        Debug.Log("db_update length : " + bytes.Length.ToString());

        try
        {
            if (db == null)
            {
                db = new SQLiteDB();
            }
            MemoryStream streamTest = new MemoryStream();
            streamTest.Write(bytes, 0, bytes.Length);
            db.OpenStream("stream", streamTest);

            Debug.Log("Database created! named stream: " + "stream");
        }
        catch (Exception ex)
        {
            // Any exception while creating or opening the database goes to the callback as its
            // message, in place of success.
            Debug.Log(ex.Message);
            delegate_return(false, ex.Message);
            yield break;
        }

        yield return null;
        delegate_return(true, string.Empty);
    }

    /// <summary>
    /// Returns column findValue of the first row whose attribute_name equals key, or null if no row
    /// matches. Quotes in key are doubled, so O'Neil becomes 'O''Neil'; table and column names go
    /// in unchanged.
    /// </summary>
    public string GET_value(string table_name, string attribute_name, string key, string findValue)
    {
        string findStr = null;

        string query = string.Format("select * from {0} where {1}='{2}'", table_name, attribute_name, (key ?? string.Empty).Replace("'", "''"));

        // A missing database is only logged; the query is still built on it.
        if (db == null)
        {
            Debug.Log("db is null");
        }

        SQLiteQuery qr = new SQLiteQuery(db, query);

        if (qr.Step())
        {
            findStr = qr.GetString(findValue);
        }
        qr.Release();

        return findStr;
    }

    /// <summary>
    /// Scans the NameFilter rows and stops at the first hit. Rows typed "all" must equal value
    /// exactly; any other type matches as a substring, so a row "abc" flags "xabcx".
    /// </summary>
    public bool GET_NicknameFilter(string value)
    {
        bool IsBlack = false;
        strBuilder.Length = 0;
        strBuilder.AppendFormat("select * from NameFilter where 1=1");

        if (db == null)
        {
            Debug.Log("db is null");
        }

        SQLiteQuery qr = new SQLiteQuery(db, strBuilder.ToString());

        while (qr.Step())
        {
            if (qr.GetString("nick_search_type").Equals("all"))
            {
                if (value.Equals(qr.GetString("nick_name")))
                {
                    IsBlack = true;
                    break;
                }
            }
            else
            {
                if (value.Contains(qr.GetString("nick_name")))
                {
                    IsBlack = true;
                    break;
                }
            }
        }

        qr.Release();
        return IsBlack;
    }

    /// <summary>
    /// Int32 is read as an integer and Boolean is true for any nonzero integer. Every other type is
    /// read as text and converted with Convert.ChangeType. Step's result is not checked, and any
    /// exception releases the query and returns default(Type).
    /// </summary>
    public Type GET_value<Type>(string table_name, string attribute_name, string key, string findValue)
    {
        strBuilder.Length = 0;
        strBuilder.AppendFormat("select * from {0} where {1}='{2}'", table_name, attribute_name, (key ?? string.Empty).Replace("'", "''"));
        SQLiteQuery qr = new SQLiteQuery(db, strBuilder.ToString());

        try
        {
            qr.Step();

            if (typeof(Type) == typeof(System.Int32))
            {
                int findValue_int = qr.GetInteger(findValue);
                qr.Release();
                return (Type)Convert.ChangeType(findValue_int, typeof(Type));
            }
            else if (typeof(Type) == typeof(System.Boolean))
            {
                bool findValue_bool = qr.GetInteger(findValue) != 0 ? true : false;
                qr.Release();
                return (Type)Convert.ChangeType(findValue_bool, typeof(Type));
            }
            else
            {
                strBuilder.Length = 0;
                strBuilder.Append(qr.GetString(findValue));
                qr.Release();
                return (Type)Convert.ChangeType(strBuilder.ToString(), typeof(Type));
            }
        }
        catch
        {
            strBuilder.Length = 0;
            qr.Release();
            return default(Type);
        }
    }

    /// <summary>
    /// Returns the query unstepped and unreleased; the caller must Step through it and call
    /// Release.
    /// </summary>
    public SQLiteQuery GET_data(string query)
    {
        SQLiteQuery qr = new SQLiteQuery(db, query);
        return qr;
    }

}
