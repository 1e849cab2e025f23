/*
 * StoryBook plus the time its open story unlocks, which Story_Item_UI hands to its StoryOpenTimer.
 */
using DG.Tweening;
using Petito_Share.ClientServerPacket.ShareFormat;
using System;
using UnityEngine;
using UnityEngine.UI;

public class StoryBookWrap : StoryBook
{
    public DateTime story_opentime;
}
