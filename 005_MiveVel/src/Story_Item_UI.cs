/*
 * One entry in the story library list. Set_Idle has to run first, because it caches the
 * RectTransform that Initialize and the move methods use. Initialize fills in the name and number,
 * picks the locked or unlocked animation and records the start position. StartCountDown shows the
 * StoryOpenTimer when the user's story book for this chapter has this story as its open story.
 * When that timer ends, EndTimer restores this item's colour and reveals the next item with the
 * locked colour. The remaining methods fire Animator triggers or tween the position.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class Story_Item_UI : MonoBehaviour
{
    public Color Color_Normal_Main = new Color32(0x4D, 0x28, 0x02, 0xFF);

    public Color Color_Special = new Color32(0x62, 0x0B, 0xBD, 0xFF);

    public Color Color_Normal_Sub = new Color32(0x16, 0x45, 0x96, 0xFF);

    public Color Color_Normal_Char = new Color32(0x16, 0x45, 0x96, 0xFF);

    public Color Color_Illust = new Color32(0xA1, 0x00, 0x00, 0xFF);
    
    static float Animation_time = Const.Default_Animation_Time;

    public DB.Story_Info story_info { get; private set; }

    public Vector2 Pos_Start;

    public enum Item_Type { Idle, Main, Sub, Character, FadeOut }

    /// <summary>
    /// Public status, Idle after Set_Idle. The private type field defaults to Main and decides the
    /// unlocked colour in Locked.
    /// </summary>
    public Story_Item_UI.Item_Type IsType { get; private set; }
    Item_Type type = Item_Type.Main;

    public StoryOpenTimer Timer;

    public Custom_BitmapNumber Story_Number;
    public Text Story_Name;
    public RectTransform Story_Name_parent;

    public Image Glow_Color;

    public RectTransform rectTransfrom;
    public RectTransform Acc_Lock;

    public Button Btn_Click;

    public Story_Item_UI Item_Next;

    public void Set_Idle()
    {
        // Must run before Initialize, Move_SetPosition or Return_StartPosition, which all use
        // rectTransfrom.
        this.rectTransfrom = this.GetComponent<RectTransform>();
        this.transform.GetChild(0).gameObject.SetActive(false);
        IsType = Item_Type.Idle;
    }

    public void Initialize(DB.Story_Info info, Item_Type type, Vector2 pos)
    {
        this.type = type;
        this.transform.GetChild(0).gameObject.SetActive(true);
        this.rectTransfrom.anchoredPosition = pos;
        this.story_info = info;

        Story_Name.text = info.subtitle;
        // Resized before its size is copied to Story_Name_parent, so the parent matches the new
        // text.
        Story_Name.Reset_RectSize();
        Story_Number.Set_Number(story_info.story_id);

        Story_Name_parent.sizeDelta = Story_Name.rectTransform.sizeDelta;

        switch (info.contents_type)
        {
            // Illust entries fire "locked"; every other contents type fires "unlocked".
            case DB.Story_Info.Contents_Type.illust:
                Acc_Lock.GetComponent<Animator>().SetTrigger("locked");
                break;

            default:
                Acc_Lock.GetComponent<Animator>().SetTrigger("unlocked");
                break;
        }

        // Equals pos just assigned, and is the target that Return_StartPosition tweens back to.
        this.Pos_Start = this.rectTransfrom.anchoredPosition;
        IsType = type;
    }

    public void StartCountDown(Story_Item_UI next)
    {
        Item_Next = next;
        // Uses the first story book for this chapter. The timer shows only when that book's
        // OpenStoryId is this story; in every other case it is hidden.
        StoryBookWrap story_book_wrap = UserInfo.User_StoryBook.Find(x => x.Chapter == this.story_info.chapter_id);
        if (story_book_wrap != null)
        {
            if (story_book_wrap.OpenStoryId == this.story_info.story_id)
            {
                Timer.open_time = story_book_wrap.story_opentime;
                Timer.gameObject.SetActive(true);
                return;
            }
        }
        Timer.gameObject.SetActive(false);
    }

    public void EndTimer() //캐릭터 열성 타이머에서 오픈시간 지났을 때 실행
    {
        Locked(false); //색상잠금해제
        if (Item_Next != null) //다음 캐릭터 아이템이 있으면
        {
            Item_Next.Show(); //보이기
            Item_Next.Locked(true);//최상단 캐릭터 다음 아이템 locked
        }
    }

    public void Move_SetPosition(Vector2 pos)
    {
        // DOKill stops any running tween on the rect first, so the new move is not overridden by
        // an older one.
        this.rectTransfrom.DOKill();
        this.rectTransfrom.DOAnchorPos(pos, Const.Default_Animation_Time);
    }

    public void Return_StartPosition()
    {
        this.rectTransfrom.DOKill();
        this.rectTransfrom.DOAnchorPos(Pos_Start, Const.Default_Animation_Time);
    }

    public void Show()
    {
        GetComponent<Animator>().SetTrigger("show");
        Btn_Click.GetComponent<Button>().enabled = true;
    }

    public void Back()
    {
        GetComponent<Animator>().SetTrigger("back");
        Btn_Click.GetComponent<Button>().enabled = false;
        // Back and Hide also disable the button and hide the timer. Show re-enables the button but
        // does not bring the timer back.
        Timer.gameObject.SetActive(false);
    }

    public void Hide()
    {
        GetComponent<Animator>().SetTrigger("hide");
        Btn_Click.GetComponent<Button>().enabled = false;
        Timer.gameObject.SetActive(false);
    }

    public void Down()
    {
        Timer.GetComponent<Animator>().SetTrigger("down");
    }

    public void Right()
    {
        Timer.GetComponent<Animator>().SetTrigger("right");
    }

    public void Locked(bool locked)
    {
        if (locked == true) //잠금
            this.Glow_Color.color = this.Color_Illust; //붉은색
        else //잠금해제
        {
            // Character, Idle and FadeOut all fall to the default colour. A locked item uses
            // Color_Illust whatever its type.
            switch(type)
            {
                case Item_Type.Main:
                    this.Glow_Color.color = this.Color_Normal_Main;
                    break;

                case Item_Type.Sub:
                    this.Glow_Color.color = this.Color_Normal_Sub;
                    break;

                default:
                    this.Glow_Color.color = this.Color_Normal_Char; //파랑색
                    break;
            }

            
        }
    }

    private void FadeOut_Complete()
    {
        // Only returns the status to Idle; nothing else is reset.
        IsType = Item_Type.Idle;
    }

    public void OnClick_Story_Item()
    {
        // Sends the selected story to Library_Panel_UI as an external UI command.
        var select_info = new Library_Panel_UI.Select_Story(this.story_info);
        DataBox.Excute_ExternalEventCommand_UI(select_info);
    }
}
