/*
 * Tags a GameObject with a story reward kind and id, defaulting to NONE and 0.
 */
using System;
using UnityEngine;

public class StoryRewardInfo : MonoBehaviour
{
    public enum Type
    {
        NONE,
        ILLUST,
        SD_CHARACTER,
        VOICE,
    }

    public Type type = Type.NONE;
    public int id = 0;

}
