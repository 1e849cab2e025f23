/*
 * Runs the chapter title panel through event commands. Show_Title switches the panel on, fills its
 * texts and fires "Enable", and the animation event OnEndAni_OnEnable then fires "Open". Finish
 * stops sound effects, turns sepia off and fires "Close"; when the close animation calls
 * OnEndAni_Close, the panel hides and sends Dialogue_UI.End and DialogueManager_CL.ShowIllust.
 * OnClick_Next hides the panel and asks the dialogue manager to Show.
 */
using OwlLibForUnity.EventUtil;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class DialogueTitle_UI : UI_Component_Base
{
    /// <summary>
    /// The id is stored but Handle_Title reads only the two texts.
    /// </summary>
    public class Show_Title : OwlLibForUnity.EventUtil.EventCommandObject<Show_Title>
    {
        public int id;
        public string title;
        public string subtitle;

        public Show_Title(int id, string title, string subtitle)
        {
            this.id = id;
            this.title = title;
            this.subtitle = subtitle;
        }
    }

    public class Finish : OwlLibForUnity.EventUtil.EventCommandObject<Finish>
    {

    }

    public Text title;
    public Text subtitle;
    public Image bg;

    private Animator animator;

    /// <summary>
    /// The Animator is cached here, so both handlers depend on registration having run first.
    /// </summary>
    public override void Handle_Regist(EventCommunicator communicator)
    {
        animator = GetComponent<Animator>();

        communicator.Regist<Show_Title>(Handle_Title);
        communicator.Regist<Finish>(Handle_Finish);
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<Show_Title>(Handle_Title);
        communicator.UnRegist<Finish>(Handle_Finish);
    }

    public override void OnClick_Close()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
    }

    void Handle_Title(Show_Title obj)
    {
        Debug.Log("DialogueTitle_UI.Handle_Title");
        gameObject.SetActive(true);
        animator.SetTrigger("Enable");

        title.text = obj.title;
        subtitle.text = obj.subtitle;
    }

    void Handle_Finish(Finish obj)
    {
        SoundManager.instance.Stop_SE();
        Camera.main.GetComponent<SepiaTone>().enabled = false;
        // The panel is switched on again so the Close animation can play and reach its end event
        // even if the panel was hidden.
        gameObject.SetActive(true);
        animator.SetTrigger("Close");
    }

    public void OnEndAni_OnEnable()
    {
        animator.SetTrigger("Open");
    }

    /// <summary>
    /// Called by the close animation; hides first, then ends the dialogue UI and asks the manager
    /// for the illustration.
    /// </summary>
    public void OnEndAni_Close()
    {
        gameObject.SetActive(false);

        ExecuteCommand_UI(new Dialogue_UI.End());
        ExecuteCommand_CL(new DialogueManager_CL.ShowIllust());
    }

    public void OnClick_Next()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        gameObject.SetActive(false);
        ExecuteCommand_CL(new DialogueManager_CL.Show());
    }

}
