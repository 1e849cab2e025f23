/*
 * Static extension helpers for Unity scenes and UI. They cover path joining, a tall-screen offset
 * for UI rects, and instantiating prefabs from Resources under "Prefabs_UI/" by an enum's
 * Description text. Other helpers list files recursively, set sorting layers, and pass strings
 * through Util.XOR_Shake. JSON text is saved and loaded through _BinaryFormatter, clones are
 * parented and sized under a Transform, and Text rects are resized to their preferred size.
 * GetDescription sits underneath the prefab helpers and turns an enum value into the resource and
 * object name.
 */
using static Common;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using MiveVel;


public static class SmallFeature_Extensions
{
	public static SimpleAES simpleAES;

	public static string Path_Combine(this string parent, string child)
	{
		parent = Path.Combine(parent, child);

		return parent;
	}

	/// <summary>
	/// Set iPhone X Safe Area, Safe Area Of RectTransformation
	/// </summary>
	public static void iPhone_X_Display(this RectTransform[] rects_top, RectTransform[] rects_bottom)
	{
		if (Application.platform != RuntimePlatform.IPhonePlayer)
			return;

		float aspetRatio = (float)Screen.width / Screen.height;
		Debug.Log($"SmallFeature_Extensions.iPhone_X_Display() : {Screen.width}/{Screen.height} = {aspetRatio}");

		// The width/height ratio picks the tall screens. For example, 1125/2436 ≈ 0.4618 is below
		// 0.462, so it shifts the rects, while 750/1334 ≈ 0.562 leaves them as they are. Top rects
		// move down 40 units and bottom rects move up 40 units.
		if (aspetRatio < 0.462f)
		{
			Vector2 newPos;

			// Up
			float up = -40f;
			if (rects_top != null)
			{
				newPos = Vector2.zero;
				foreach (var rt in rects_top)
				{
					newPos = rt.anchoredPosition;
					newPos.y += up;
					rt.anchoredPosition = newPos;
				}
			}

			// Down
			float down = 40f;
			if (rects_bottom != null)
			{
				newPos = Vector2.zero;
				foreach (var rt in rects_bottom)
				{
					newPos = rt.anchoredPosition;
					newPos.y += down;
					rt.anchoredPosition = newPos;
				}
			}
		}
	}

    /// <summary>
    /// Pool -> Resources
    /// </summary>
    public static GameObject InstantiateFromResources(this Const.Prefabs pref)
    {
        var result_target = GameObject.Find(pref.GetDescription());
        if (result_target != null)
        {
            result_target.SetActive(true);
            return result_target;
        }

        GameObject obj = Resources.Load<GameObject>($"Prefabs_UI/{pref.GetDescription()}");
        obj = GameObject.Instantiate(obj, Vector3.zero, Quaternion.identity);
        obj.name = pref.GetDescription();
        return obj;
    }


    /// <summary>
    /// Walks the folder tree depth first, adding a folder's files before descending into its
    /// subfolders. Unity ".meta" files are skipped. Results are appended to the caller's list,
    /// which is not cleared first.
    /// </summary>
    public static void GetFiles_AtPath(string root_path, ref List<string> paths)
	{
		var files = Directory.GetFiles(root_path);

		foreach (var file in files)
		{
			if (file.EndsWith(".meta"))
				continue;

			paths.Add(file);
		}

		var dirs = Directory.GetDirectories(root_path);

		foreach (var dir in dirs)
		{
			GetFiles_AtPath(dir, ref paths);
		}
	}

	/// <summary>
	/// Pool -> Resources
	/// </summary>
	public static T InstantiateFromResources<T>(this Const.Prefabs pref) where T : UnityEngine.Object
	{
		var prefab = Resources.Load<T>($"Prefabs_UI/{pref.GetDescription()}");

		return GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
	}


	/// <summary>
	/// Only PuzzleBoard is mapped; every other tag returns null.
	/// </summary>
	public static string ToCustomString(this Game_Collider_Tag _tag)
	{
		switch (_tag)
		{
			case Game_Collider_Tag.PuzzleBoard:
				return "PuzzleBoard";
		}

		return null;
	}

	/// <summary>
	/// GetComponentsInChildren is called without includeInactive, so only active SpriteRenderers,
	/// and optionally the Renderers of active ParticleSystems, get the new layer name.
	/// </summary>
	public static void SortingLayer_Reset(this Transform root, string layer_name, bool IsContainsPaticleSystem = false)
	{
		SpriteRenderer[] sps = root.GetComponentsInChildren<SpriteRenderer>();
		foreach (var sp in sps)
		{
			sp.sortingLayerName = layer_name;
		}

		if (IsContainsPaticleSystem)
		{
			ParticleSystem[] ps = root.GetComponentsInChildren<ParticleSystem>();
			foreach (var p in ps)
			{
				p.GetComponent<Renderer>().sortingLayerName = layer_name;
			}
		}
	}

	static char simpleAES_key = (char)0x62;
	/// <summary>
	/// Passes the string and the fixed char key to Util.XOR_Shake and returns its result unchanged.
	/// </summary>
	public static string Simple_Shake(this string old)
	{
		return Util.XOR_Shake(old, simpleAES_key);
	}


	/// <summary>
	/// Counterpart of SaveJson_string. It returns null when the file is missing, otherwise it
	/// returns the stored JSON text, which the caller still has to parse.
	/// </summary>
	public static string ReadJson_string(string path)
	{
		if (!SystemUtils.IsExistFile(path))
			return null;

		var content = _BinaryFormatter.BinaryDeserialize<string>(path);

		return content;
	}



	/// <summary>
	/// Serializes content to pretty-printed JSON with JsonUtility, then stores that text as a
	/// string through _BinaryFormatter. The optional delete runs before the write.
	/// </summary>
	public static void SaveJson_string<T>(T content, string path, bool IsPrecedingDelete = false)
	{
		var str = JsonUtility.ToJson(content, true);
		Debug.Log(path);

		if (IsPrecedingDelete)
			_BinaryFormatter.DeleteFile(path);

		_BinaryFormatter.BinarySerialize(str, path);
	}


	/// <summary>
	/// Builds a sprite covering the whole texture with a centred pivot. The texture must be a
	/// Texture2D, because the "as" cast yields null for other texture types.
	/// </summary>
	public static Sprite toSprite(this Texture texture)
	{
		return Sprite.Create(texture as Texture2D,
			new Rect(0f, 0f, texture.width, texture.height),
			new Vector2(0.5f, 0.5f));
	}

	// 프리팹을 생성 한 뒤 parent에 붙여짐. local scale은 1, local position은 0.
	public static T Instantiate_To<T>(this Transform child, Transform parent) where T : UnityEngine.Component
	{
		// SetParent keeps the world position by default, so the local scale and position are
		// forced afterwards. T is read only from the clone's root object, and the result is null
		// if the clone lacks that component.
		var result = UnityEngine.Object.Instantiate(child);

		result.SetParent(parent);
		result.localScale = Vector3.one;
		result.localPosition = Vector3.zero;

		return result.GetComponent<T>();
	}

	public static Transform Instantiate_To(this Transform child, Transform parent)
	{
		return child.Instantiate_To<Transform>(parent);
	}


	/// <summary>
	/// Needs a RectTransform on the clone and on the parent. The sibling order is clamped after
	/// parenting, so the clone already counts among the children. For example, with 3 existing
	/// children the count becomes 4, and an order of 10 clamps to 3, the last slot.
	/// </summary>
	public static void Instantiate_To(this GameObject child, Transform parent, int Sibling_Order = -1)
	{
		Transform result =  UnityEngine.Object.Instantiate(child).GetComponent<Transform>();

		result.SetParent(parent);
		result.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		result.localScale = Vector3.one;

		if (Sibling_Order >= 0)
		{
			Sibling_Order = Mathf.Clamp(Sibling_Order, 0, parent.childCount - 1);
			result.SetSiblingIndex(Sibling_Order);
		}

		var r1 = result.GetComponent<RectTransform>().anchorMin;
		Debug.Log(r1.sqrMagnitude.ToString());

		var r2 = result.GetComponent<RectTransform>().anchorMax;
		Debug.Log(r2.sqrMagnitude.ToString());

		// A stretched layout has anchorMin at (0,0), giving a sqrMagnitude of 0, and anchorMax at
		// (1,1), giving 2. The clone is then sized to the parent's rect. An anchorMax of (1,0)
		// also reaches 1 and passes this test.
		if (result.GetComponent<RectTransform>().anchorMin.sqrMagnitude <= 0f &&
			result.GetComponent<RectTransform>().anchorMax.sqrMagnitude >= 1f)
		{
			result.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parent.GetComponent<RectTransform>().rect.height);
			result.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, parent.GetComponent<RectTransform>().rect.width);
			Debug.Log(child.name);
		}
	}

	/// <summary>
	/// Changes only the height, and only when vertical overflow is on, setting it to
	/// preferredHeight.
	/// </summary>
	public static void Reset_Height(this Text text)
	{
		if (text.verticalOverflow == VerticalWrapMode.Overflow)
		{
			var rectTransform = text.GetComponent<RectTransform>();
			var size = rectTransform.sizeDelta;
			size.y = text.preferredHeight;
			rectTransform.sizeDelta = size;
		}
	}

	/// <summary>
	/// Each axis is resized on its own, to preferredHeight or preferredWidth, only if that axis
	/// overflows; the other axis keeps its sizeDelta.
	/// </summary>
	public static void Reset_RectSize(this Text text)
	{
		var rectTransform = text.GetComponent<RectTransform>();
		var size = rectTransform.sizeDelta;
		if (text.verticalOverflow == VerticalWrapMode.Overflow)
		{
			size.y = text.preferredHeight;
		}
		if (text.horizontalOverflow == HorizontalWrapMode.Overflow)
		{
			size.x = text.preferredWidth;
		}
		rectTransform.sizeDelta = size;
	}


	/// <summary>
	/// Returns null when the value has no named constant, such as a cast integer, or when the field
	/// carries no DescriptionAttribute. Callers that build resource names from it need to handle
	/// null.
	/// </summary>
	public static string GetDescription(this Enum value)
	{
		var type = value.GetType();
		var name = Enum.GetName(type, value);

		if (name != null)
		{
			var field = type.GetField(name);
			if (field != null)
			{
				DescriptionAttribute attr = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
				if (attr != null)
				{
					return attr.Description;
				}
			}
		}

		return null;
	}



}
