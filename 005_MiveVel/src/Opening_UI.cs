/*
 * Plays a scripted opening line by line in a talk box, next to an Animator that is frozen while a
 * group of lines is on screen. Each group is a list obtained for a running index. Play takes the
 * head entry, applies its music, voice and sound fields, and types its text through ShowText.
 * OnClick_Next either completes the current line or advances to the next one. The shared counters
 * currentGroupIndex and groupTotalIndex decide when a group is finished; at that point the
 * Animator resumes and any pending break or end request is carried out. OnExit, OnClick_Skip,
 * OnEnd and OnClick_Next finish by invoking OnEndOpening and destroying the object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class OpeningData
{
    public string name;
    public string text;
    public string voice;
    public string sound;
    public string bgm;
}

public class Opening_UI : MonoBehaviour
{
    public Transform TalkBox;
    public Text TalkSpeaker;
    public Text TalkText;

    public System.Action OnEndOpening;

    private List<OpeningData> list;
    private Animator anim;

    /// <summary>
    /// Target y scale for the talk box. It is 1 while a line is being typed, and 0 when an entry
    /// has no text or the group is used up. TalkBoxSize eases toward it every frame.
    /// </summary>
    private float talkBoxSize;

    #region Writing Effect

    readonly float TEXT_WRITING_TIME_PER_UNIT = 0.03f;
    /// <summary>
    /// Group index used by OnBreak and OnClick_Next. It is incremented before each fetch, so
    /// starting from 1 in Start, the first group requested is 2.
    /// </summary>
    int currnetIndex;

    bool playNext;
    bool end;

    int groupTotalIndex;
    /// <summary>
    /// Number of text lines of the current group started so far. 0 means no group is active, which
    /// lets OnBreak and OnEnd act at once instead of deferring.
    /// </summary>
    int currentGroupIndex;

    bool isTalking;

    Coroutine current;
    OpeningData currentData;

    /// <summary>
    /// Separate counter used only by OnPlay. It starts at 0, so the first call asks for list 1.
    /// </summary>
    int index;

    #endregion
    void Awake()
    {
        var canvas = GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }
    }

    void Start()
    {
		SoundManager.instance.BG_Play(SoundManager.BGM.Novel_Memory, true);
        anim = GetComponent<Animator>();
        currnetIndex = 1;
        StartCoroutine(TalkBoxSize());
    }

    public void OnBreak()
    {
        Debug.Log("OnBreak");

        Debug.Log(currentGroupIndex + " <> " + groupTotalIndex );

        // With no group on screen, the next group starts now. Otherwise the request is kept in
        // playNext and the Animator is frozen until OnClick_Next finishes the current group.
        if (currentGroupIndex == 0)
        {
            ++currnetIndex;
            list = DB.Get_OpeningDatas(currnetIndex);
            groupTotalIndex = list.Count;

            StartCoroutine(Play(list));
        }
        else
        {
            playNext = true;
            anim.speed = 0;
        }
    }

    public void OnPlay()
    {
        Debug.Log("OnPlay");

        ++index;
        list = DB.Get_OpeningDatas(index);

        // An empty list is ignored. Unlike OnBreak, this path does not set groupTotalIndex.
        if (list.Count > 0)
        {
            StartCoroutine(Play(list));
        }
    }

    public void OnExit()
    {
		SoundManager.instance.BG_Play(SoundManager.BGM.Main, true);


        if (OnEndOpening != null)
        {
            OnEndOpening();
        }
        Destroy(gameObject);
    }

    public void OnClick_Skip()
    {
        // The first callback ends the opening the same way OnExit does, but also stops any playing
        // voice; the second callback does nothing.
        DataBox.Message_NoneTitle(DB.Get_DBText(231),
            () =>
            {
                Debug.Log("OnEnd " + OnEndOpening);

                SoundManager.instance.Stop_Voice();

                SoundManager.instance.BG_Play(SoundManager.BGM.Main, true);

                if (OnEndOpening != null)
                {
                    OnEndOpening();
                }
                Destroy(gameObject);
            }, () =>
            {
               
            });
    }

    private IEnumerator Play(List<OpeningData> list)
    {
        Debug.Log("Play");
        // The head entry stays in the list until its line is done. It is removed after ShowText
        // completes, or by OnClick_Next when the line is cut short.
        currentData = list[0];

        // "-" marks an empty field: for bgm it stops the background music, and for voice and sound
        // it skips playback.
        if(currentData.bgm == "-")
        {
            SoundManager.instance.BG_Stop();
        }
        else
        {
            SoundManager.instance.BG_Play(currentData.bgm, true); 
        }


		if (currentData.voice != "-")
			SoundManager.instance.Voice_Play(currentData.voice);

		if (currentData.sound != "-")
		{
			// The sound field must name an SE_Novel member, because Enum.Parse throws otherwise.
			SoundManager.SE_Novel type = (SoundManager.SE_Novel)System.Enum.Parse(typeof(SoundManager.SE_Novel), currentData.sound);
			SoundManager.instance.Effect_Play(type);
		}

		TalkSpeaker.text = currentData.name;
        if (currentData.text != "-")
        {
            ++currentGroupIndex;

            // Keeping the coroutine handle lets OnClick_Next stop the typing effect early.
            yield return current = StartCoroutine(ShowText(currentData.text));
        }
        else
        {
            talkBoxSize = 0;
        }

        list.RemoveAt(0);
    }

    /// <summary>
    /// While a group is still active, this only sets the flag, and OnClick_Next finishes the
    /// opening once that group has been clicked through.
    /// </summary>
    public void OnEnd()
    {
        end = true;

        if (currentGroupIndex == 0)
        {
            Debug.Log("OnEnd " + OnEndOpening);

            SoundManager.instance.BG_Play(SoundManager.BGM.Main, true);

            if (OnEndOpening != null)
            {
                OnEndOpening();
            }

            Destroy(gameObject);
        }


    }

    public void OnClick_Next()
    {
        Debug.Log("OnClick_Next");

        UnityEngine.Debug.Log(currentGroupIndex + " <> " + groupTotalIndex);

        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        // A click during typing stops the effect, shows the whole line and drops the entry, so the
        // next click moves on.
        if (isTalking)
        {
            if(current != null) 
            {
                StopCoroutine(current);
            }

            SoundManager.instance.Stop_Voice();

            TalkText.text = currentData.text;
            isTalking = false;
            list.RemoveAt(0);
            return;
        }

        // A group is complete only when the count of started lines equals the fetched count. Then
        // the Animator resumes, and either the pending break group starts or a pending end closes
        // the opening.
        if (list.Count == 0)
        {
            talkBoxSize = 0;

            if (currentGroupIndex == groupTotalIndex)
            {
                currentGroupIndex = 0;
                anim.speed = 1;

                if (playNext)
                {

                    playNext = false;

                    ++currnetIndex;
                    list = DB.Get_OpeningDatas(currnetIndex);
                    groupTotalIndex = list.Count;

                    StartCoroutine(Play(list));
                }
                else if (end)
                {
                    if (OnEndOpening != null)
                    {
                        OnEndOpening();
                    }

                    Destroy(gameObject);
                }
            }

            return;
        }

        // Entries remain, so the next line is played.
        StartCoroutine(Play(list));
    }

    private IEnumerator ShowText(string text)
    {
        talkBoxSize = 1;

        // The text is split into display units, and one unit is added every 0.03 s, so a 40-unit
        // line takes about 1.2 s.
        var textStr = TextSplitter.Instance.SplitText(text);

        int index = 0;
        TalkText.text = null;

        var sb = new StringBuilder();

        isTalking = true;

        while (index < textStr.Count)
        {
            yield return new WaitForSeconds(TEXT_WRITING_TIME_PER_UNIT);
            TalkText.text = sb.Append(textStr[index]).ToString();
            ++index;

        }

        isTalking = false;
        Debug.Log("show end");
    }

    private IEnumerator TalkBoxSize()
    {
        while (true)
        {
            // A factor of deltaTime*10 covers about a sixth of the remaining distance per frame at
            // 60 fps, so moving from 0 to 1 reaches about 0.17 after the first frame. The loop
            // runs for the object's whole lifetime.
            var height = Mathf.Lerp(TalkBox.localScale.y, talkBoxSize, Time.deltaTime * 10);
            TalkBox.localScale = new Vector2(1, height);

            yield return null;
        }
    }
}
