/*
 * Holds one integer and one boolean as serialized fields on a GameObject.
 */
using UnityEngine;

public class SimpleData : MonoBehaviour
{
	public int Int;

	public bool Bool;
}
