/*
 * Shows the user's representative character in the lobby as a Spine SkeletonGraphic and plays its
 * voice lines with subtitle text. Registration loads the skeleton asset and a starting animation
 * from character_scripts, then loads the script dictionary. When Puzzle_Max_Stage exceeds 2, one
 * line plays automatically once any current voice stops. A tap picks a random script, sets its
 * text, voice and animation, and starts a coroutine that hides the text after the voice has
 * started and then ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
using OwlLibForUnity.EventUtil;
using System.Linq;

public class Lobby_RepCharacter : UI_Component_Base
{
    public SkeletonGraphic Image_RepCharacter;
    public GameObject Group_Scripts;
    public Text Text_Scripts;

    /// <summary>
    /// Handle of the hide coroutine, stopped on each new tap so an older coroutine cannot hide the
    /// newer line's text.
    /// </summary>
    Coroutine play;
    /// <summary>
    /// Keyed by script id and filled by Initialize_CharacterScripts.
    /// </summary>
    Dictionary<int, DB.Voice_Item> scripts;
    bool IsScriptOn = false;
    int Prev_scripts_Index = -1;

    #region [1P] Implementation

    public override void Handle_Regist(EventCommunicator communicator)
    {
        Debug.Log("Lobby_RepCharacter Handle_Regist");

        /// 캐릭터 스프라이트
        Initialize_CharacterSprite(IsSucess: true);

        /// 캐릭터 스크립트 그룹
        Group_Scripts.SetActive(false);
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
    }

    #endregion
    public override void OnClick_Close()
    {
    }

    void Initialize_CharacterSprite(bool IsSucess)
    {
        if (IsSucess == false)
        {
            Debug.Log($"Lobby_RepCharacter.Handle_Regist() : {UserInfo.User_RepCharacter} bundle is load failed.");
            return;
        }
        //캐릭터 이미지 배치
        var res_character_spine = DB.Get_Character_spine_name(UserInfo.User_RepCharacter);
        //대표캐릭터가 있다면
        if (res_character_spine != "-")
        {
            // The asset is assigned and Initialize(true) rebuilds the skeleton before
            // AnimationState is used on the next lines.
            Image_RepCharacter.skeletonDataAsset = Utils.SpineLoad.GetAsset(UserInfo.User_RepCharacter, res_character_spine);
            Image_RepCharacter.Initialize(true); //캐릭터 애니메이션 재생

            string query = $"select * from character_scripts where character_uid='{UserInfo.User_RepCharacter}'";
            var rs = DBManager.Instance.GET_data(query);
            // Only the first matching row is read, and its animation column becomes the looping
            // idle animation.
            rs.Step();
                Image_RepCharacter.AnimationState.SetAnimation(0, rs.GetString("animation"), true);
            rs.Release();
        }

        // Scripts are loaded even when the character has no spine name ("-").
        Initialize_CharacterScripts(); //대표캐릭터 스크립트

    }

    void Initialize_CharacterScripts()
    {
        scripts = DB.Get_Character_Scripts(UserInfo.User_RepCharacter, true);
        if (scripts.Count <= 0)
        {
            Debug.Log($"Lobby_RepCharacter : Initialize_CharacterScripts() : This rep character doesn't have scripts.");
            return;
        }

        IsScriptOn = false;
        // Auto-play starts only after stage 2 has been passed.
        if(UserInfo.Puzzle_Max_Stage > 2) {
            StartCoroutine(AutoPlay());
        }                                  
    }

    IEnumerator AutoPlay()
    {
        Debug.Log("AutoPlay");
        // Waits until no voice is playing, then one more frame, before acting as if the character
        // were tapped.
        while (SoundManager.instance.IsVoicePlaying()) {
            yield return null;
        }
        yield return null;
        OnClick_RepCharacter();
    }


    public void OnClick_RepCharacter()
    {
        if (scripts.Count <= 0)
        {
            return;
        }
        if (play != null)
        {
            StopCoroutine(play);
        }
        // Random.Range with ints excludes the upper bound. With 3 scripts the position is 0, 1 or
        // 2, and the entry at that position supplies the key.
        int index = scripts.ElementAtOrDefault(Random.Range(0, scripts.Count)).Key;
        Prev_scripts_Index = index;
        Text_Scripts.text = scripts[index].text;
        SoundManager.instance.Voice_Play(scripts[index].voice);
        Image_RepCharacter.AnimationState.SetAnimation(0, scripts[index].animation, true);
        Group_Scripts.SetActive(true);

        play = StartCoroutine(ScriptOnComplete());
    }

    IEnumerator ScriptOnComplete()
    {
        // First waits for the voice to report playing, so the second loop cannot finish before
        // playback begins. The text stays visible until a voice has played and stopped.
        while (!SoundManager.instance.IsVoicePlaying())
        {
            yield return null;
        }

        while (SoundManager.instance.IsVoicePlaying())
        {
            yield return null;
        }

        Group_Scripts.SetActive(false);
    }
}
