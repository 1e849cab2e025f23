/*
 * Keeps parallel lists of ids and skeleton data assets, pairing each by list position. Every
 * asset's skeleton data is loaded at Start.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;


public class SpineLoader : MonoBehaviour
{
	public List<string> Ids;
	public List<SkeletonDataAsset> Assets;

	public SkeletonDataAsset GetAsset(string mandId, string dataName)
	{
		// An id not in Ids gives -1, and the list indexer then throws.
		int index = Ids.IndexOf(mandId);

		return Assets[index];
	}

	void Start()
	{
		foreach (var asset in Assets)
		{
			asset.GetSkeletonData(false);
		}
	}
}
