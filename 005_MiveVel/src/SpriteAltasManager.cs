/*
 * Finds sprite atlases in a public list by exact name and fetches sprites from them. With an
 * unknown atlas name, GetAtlas returns null and GetSprite throws.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class SpriteAltasManager : MonoBehaviour
{
	public List<SpriteAtlas> Atlases;

	public SpriteAtlas GetAtlas(string atlasName)
	{
		return Atlases.Find(X => X.name == atlasName);
	}

	public Sprite GetSprite(string atlasName, string spriteName)
	{
		return Atlases.Find(X => X.name == atlasName).GetSprite(spriteName);
	}
}
