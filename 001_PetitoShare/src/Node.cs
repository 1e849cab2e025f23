/// <summary>
/// A value-type pair of a Key string and a Value string.
/// </summary>
public struct Node
{
	public string Key;
	public string Value;
}
