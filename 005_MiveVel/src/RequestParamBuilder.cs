/*
 * Collects request parameters as string key/value pairs. Int and long values are converted with
 * ToString, and GetTable hands back the live dictionary rather than a copy.
 */
using System.Collections.Generic;

public class RequestParamBuilder
{
	private Dictionary<string, string> paramTable;

	public RequestParamBuilder()
	{
		paramTable = new Dictionary<string, string>();
	}

    public void Add(string key, string val)
    {
        // Dictionary.Add throws ArgumentException on a repeated key, so each key can be added only
        // once per builder.
        paramTable.Add(key, val);
    }

    public void Add(string key, int param)
	{
		paramTable.Add(key, param.ToString());
	}

	public void Add(string key, long param)
	{
		paramTable.Add(key, param.ToString());
	}

	public Dictionary<string, string> GetTable()
	{
		return paramTable;
	}

}
