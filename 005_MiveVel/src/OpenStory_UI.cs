/*
 * Shows a popup asking the player to spend keys to open a story, and a puzzle play button. SetKeys
 * fills in the text, lays out and lights the key icons against UserInfo.Consumer_Key, locks the
 * Open button when keys are short, and stores a callback. OnClick_Open runs that callback before
 * closing. The canvas is switched to camera space on the UI_2 sorting layer when the popup
 * registers.
 */
using OwlLibForUnity.EventUtil;


using UnityEngine;
using UnityEngine.UI;

public class OpenStory_UI : UI_Component_PopUp
{
    public Text Desc;

    public Text Current;
    public Transform Keys;

    public Transform Buttons;

    System.Action next;

    /// <summary>
    /// Rendering through Camera.main on the UI_2 sorting layer before Show_Window is what layers
    /// this popup over other camera-space UI.
    /// </summary>
    public override void Handle_Regist(EventCommunicator communicator)
    {
        Canvas canvas = GetComponent<Canvas>();

        if (canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }
        Show_Window();
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    { }

    /// <summary>
    /// Key icons are centred around zero: 90 units apart, starting at -45 × (count - 1). With count
    /// 3 the start is -90, so the icons sit at -90, 0 and 90. Icons past count are hidden, and "on"
    /// shows for indexes below the owned key count.
    /// </summary>
    public void SetKeys(int count, System.Action next)
    {
        this.next = next;

        Desc.text = string.Format(DB.Get_DBText(163), count);
        Current.text = string.Format(DB.Get_DBText(164), UserInfo.Consumer_Key);

        float pos_x = -45 * (count - 1);

        for (int i = 0; i < Keys.childCount; i++)
        {
            Keys.GetChild(i).transform.localPosition = new Vector2(90 * i + pos_x, 0);
            Keys.GetChild(i).gameObject.SetActive(i < count);
            Keys.GetChild(i).Find("on").gameObject.SetActive(i < UserInfo.Consumer_Key);
            Keys.GetChild(i).Find("off").gameObject.SetActive(i >= UserInfo.Consumer_Key);
        }

        // 키 충분하지 않을때
        Buttons.Find("Open").Find("Disable").gameObject.SetActive(UserInfo.Consumer_Key < count);
        Buttons.Find("Open").GetComponent<Button>().interactable = UserInfo.Consumer_Key >= count;
    }

    /// <summary>
    /// Runs the base close first, then fires the "close" trigger on the top menu's Animator.
    /// </summary>
    public override void OnClick_Close()
    {
        base.OnClick_Close();
        transform.Find("Panel_Menu_Top").GetComponent<Animator>().SetTrigger("close");
    }

    /// <summary>
    /// The callback runs before the popup closes, so it sees the popup still open; with no callback
    /// set, the popup just closes.
    /// </summary>
    public void OnClick_Open()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        next?.Invoke();

        OnClick_Close();
    }

    /// <summary>
    /// An invalid puzzle level shows message 17 and stops. A failed heart check stops without a
    /// message here. Only when both pass is the ReadyPuzzle prefab loaded.
    /// </summary>
    public void OnClick_Play()
    {
        Debug.Log("OnClick_Puzzle");

        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        Debug.Log(UserInfo.IsValid_PuzzleLevel());

        if (!UserInfo.IsValid_PuzzleLevel())
        {
            UI_Global.UI_MessageBox_NoTitle Message = new UI_Global.UI_MessageBox_NoTitle(DB.Get_DBText(17));
            ExecuteCommand_UI(Message);
            return;
        }

        if (!UserInfo.Check_Heart_Enough())
        {
            return;
        }

        var newObj = Const.Prefabs.ReadyPuzzle.InstantiateFromResources();
    }

    public void OnClick_Exit()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        gameObject.SetActive(false);
    }
}
