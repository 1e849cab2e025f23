/*
 * Plays one dialogue line for each Play command and decides what a click does next. Handle_Play
 * resets the talk view, sets sepia from vfx, sets the background, then chooses by bgfx whether the
 * line starts at once or after a fade-in and whether advancing goes straight on or through a
 * fade-out, and finally starts music and a sound effect. Advancing always ends in PlayNext, which
 * sends DialogueManager_CL.Next, while option clicks send Goto. End restores library music, stops
 * voice and effects, hides the panel and opens the library reward popup; Skip closes through
 * DialogueTitle_UI.Finish.
 */
using OwlLibForUnity.EventUtil;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class Dialogue_UI : UI_Component_Base
{
    /// <summary>
    /// 입력 받는 data
    /// </summary>
    public class Play : OwlLibForUnity.EventUtil.EventCommandObject<Play>
    {
        /// <summary>
        /// The line to show; options, when not empty, are the choices offered after its text
        /// finishes.
        /// </summary>
        public DialogueData data;
        public List<DialogueData> options;
        public Play(DialogueData data, List<DialogueData> options)
        {
            this.data = data;
            this.options = options;
        }
    }


    public class End : OwlLibForUnity.EventUtil.EventCommandObject<End>
    {

    }

    public class Chapter_info : OwlLibForUnity.EventUtil.EventCommandObject<Chapter_info>
    {
        public string title;
        public string subtitle;
        public Chapter_info(string _title, string _subtitle)
        {
            this.title = _title;
            this.subtitle = _subtitle;
        }
    }

    public TalkPlayer talk;
    public BgPlayer bg;
    public DialogueFadeInOut fade;
    public Transform Group_Chapter;

    public override void Handle_Regist(EventCommunicator communicator)
    {
        communicator.Regist<Play>(Handle_Play);
        communicator.Regist<End>(Handle_End);
        communicator.Regist<Chapter_info>(Handle);

        // An option click forwards the chosen option's goTo group and key to the manager as a Goto
        // command.
        talk.onClickOption = (int group, int key) =>
        {
            SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
            ExecuteCommand_CL(new DialogueManager_CL.Goto(group, key));
        };
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<Play>(Handle_Play);
        communicator.UnRegist<End>(Handle_End);
        communicator.UnRegist<Chapter_info>(Handle);
    }

    public override void OnClick_Close()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
    }

    void Handle_Play(Play obj)
    {

        Debug.Log("Dialogue_UI.Handle_Play()");
        gameObject.SetActive(true);
        // Children are switched back on because PlayNext hides them between lines.
        SetActiveChildren(true);
        talk.Reset();

        SetVFX(obj);

        // 배경 판단 
        PlayBg(obj);

        // 음악 
        PlayBGM(obj);
        // 효과음 
        PlaySound(obj);
    }

    void SetVFX(Play obj)
    {
        Camera.main.GetComponent<SepiaTone>().enabled = obj.data.vfx == "sepia";
    }

    void PlayBg(Play obj)
    {
        DialogueData data = obj.data;
        Debug.Log(data);
        Debug.Log(data.background);
        Debug.Log(bg);
        bg.SetBackground(data.background);

        // Every case assigns onClickNext with = before adding to it, so handlers from the previous
        // line never pile up.
        switch(data.bgfx)
        {
            case DialogueData.BgFx.NONE:
                // 1) 배경 FX 가 없을 경우 - 대화 개시
                PlayDialogue(obj);
                // 2) 다음으로 넘어가기 콜백 추가 - 대화 입력
                talk.onClickNext = () => { SoundManager.instance.Effect_Play(SoundManager.SE_.Click); };
                // With no background effect, the next click after the text goes straight to
                // PlayNext.
                talk.onClickNext += PlayNext;
                break;
            case DialogueData.BgFx.FADEIN:
                // 1) FadeIn 콜백 - 대화 개시
                fade.FadeIn();
                // The callback is set after the fade starts; this works because the fade yields a
                // frame before calling it.
                fade.afterFadeIn = () =>
                {
                    // 2) FadeIn 이 끝난 뒤 대화 개시
                    PlayDialogue(obj);
                };
                // 3) 다음으로 넘어가기 콜백 추가 - 대화 입력
                talk.onClickNext = () => { SoundManager.instance.Effect_Play(SoundManager.SE_.Click); };
                talk.onClickNext += PlayNext;
                break;
            case DialogueData.BgFx.FADEOUT:
                PlayDialogue(obj);
                // 1) 대화가 끝나면서 다음으로 넘어가라는 input 을 누를 경우 
                talk.onClickNext = () => { SoundManager.instance.Effect_Play(SoundManager.SE_.Click); };
                // Here the click starts a fade-out, and PlayNext runs only once the veil has
                // finished.
                talk.onClickNext += fade.FadeOut;
                // 2) FadeOut 이 끝난 초기 다음으로 넘어가는 함수 실행
                fade.afterFadeOut = PlayNext;
                break;
            case DialogueData.BgFx.FADEINOUT:
                // 1) FadeIn
                fade.FadeIn();
                fade.afterFadeIn = () =>
                {
                    // 2) FadeIn 이 끝나면 대화 시작
                    PlayDialogue(obj);
                };
                // 3) 대화가 끝나면서 다음으로 넘어가라는 input 을 누를 경우 
                talk.onClickNext = () => { SoundManager.instance.Effect_Play(SoundManager.SE_.Click); };
                talk.onClickNext += fade.FadeOut;
                // 2) FadeOut 이 끝난 초기 다음으로 넘어가는 함수 실행
                fade.afterFadeOut = PlayNext;
                break;
        }
    }

    void PlayBGM(Play obj)
    {
        Debug.Log("PlayBGM : " + obj.data.bgm);
        // "-" stops the music; any other value is passed to the sound manager as a track name.
        if (obj.data.bgm != "-")
        {
            SoundManager.instance.BG_Play(obj.data.bgm, false);
        }
        else
        {
            SoundManager.instance.BG_Stop();
        }
    }

    void PlaySound(Play obj)
    {
        if (obj.data.sound != "-")
        {
            // Enum.Parse is case-sensitive and throws if the name is not a SE_Novel member.
            SoundManager.SE_Novel se = (SoundManager.SE_Novel)System.Enum.Parse(typeof(SoundManager.SE_Novel), obj.data.sound);
            SoundManager.instance.Effect_Play(se);
        }
    }

    void PlayDialogue(Play obj)
    {
        DialogueData data = obj.data;
        talk.SetData(data);
        talk.SetOption(obj.options);
    }

    /// <summary>
    /// Hiding the children before asking for the next line leaves nothing stale on screen until
    /// Handle_Play shows them again.
    /// </summary>
    void PlayNext()
    {
        SetActiveChildren(false);
        ExecuteCommand_CL(new DialogueManager_CL.Next());
    }

    void Handle_End(End obj)
    {
        // Library music replaces the dialogue track when the dialogue ends.
        SoundManager.instance.BG_Play(SoundManager.BGM.Library, true);

        Camera.main.GetComponent<SepiaTone>().enabled = false;

        SoundManager.instance.Stop_Voice();
        SoundManager.instance.Stop_SE();

        gameObject.SetActive(false);

        // The reward popup opens only after this panel has been hidden.
        ExecuteCommand_UI(new Library_Panel_UI.Popup_Reward());
    }

    void SetActiveChildren(bool active)
    {
        bg.gameObject.SetActive(active);
        talk.gameObject.SetActive(active);
        Group_Chapter.gameObject.SetActive(active);
    }

    void Handle(Chapter_info command)
    {
        // Needs children named Text_title and Text_sub_title under Group_Chapter.
        Group_Chapter.Find("Text_title").GetComponent<Text>().text = command.title;
        Group_Chapter.Find("Text_sub_title").GetComponent<Text>().text = command.subtitle;
    }

    public void OnClick_Skip()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        // Drops PlayNext or FadeOut from the click handler, so a click after skipping only plays a
        // sound while the title panel closes the dialogue.
        talk.onClickNext = () => { SoundManager.instance.Effect_Play(SoundManager.SE_.Click); };

        ExecuteCommand_UI(new DialogueTitle_UI.Finish());
    }
}
