/*
 * Shows one dialogue line: character cutins, bubble style, speaker name, voice, typewriter text
 * and option buttons. Dialogue_UI calls Reset, then SetData and SetOption for each line.
 * SetContents starts Show, which writes the text chunks from TextSplitter over time; a click while
 * it is typing only speeds it up. Once it finishes, a click calls onClickNext unless options are
 * showing, in which case only OnClick_Option, through onClickOption, moves on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class TalkPlayer : MonoBehaviour
{
    public Text speaker;
    public Text text;
    public GameObject text_parent;
    public GameObject options;
    public Cutin[] cutins;
    public GameObject arrow;
    public Text text_talk;
    public GameObject bg_talk;
    public GameObject bg_text;
    public Transform talk_tail_parent;

    /// <summary>
    /// Seconds per chunk; not constant because OnClick_Next lowers it to 0.005 while typing and
    /// Show puts 0.03 back when done.
    /// </summary>
    float TEXT_WRITING_TIME_PER_UNIT = 0.03f;

    string content;
    List<string> textStr;
    List<DialogueData> optionList;

    public delegate void OnClickNext();
    public delegate void OnClickOption(int group, int key);

    public OnClickOption onClickOption;
    public OnClickNext onClickNext;

    Coroutine current;

    string currentBg;

    public void Reset()
    {
        for (int i = 0; i < cutins.Length; i++)
        {
            cutins[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < talk_tail_parent.childCount; i++)
        {
            talk_tail_parent.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < options.transform.childCount; i++)
        {
            options.transform.GetChild(i).gameObject.SetActive(false);
        }

        Debug.Log("TalkPlayer.Reset()");

        speaker.gameObject.SetActive(false);
        text_parent.SetActive(false);

        // Setting isQuestion to true keeps Next disabled until SetOption works out whether this
        // line has options.
        isQuestion = true;
    }

    public void SetData(DialogueData data)
    {
        // 캐릭터 
        SetCutins(data);
        // 대화 말풍선 색깔 
        SetBG(data.charHighlights.Count > 0);
        // 대화 내용 
        SetContents(data.name, data.text);
        // 음성 
        if(data.voice != "-")
        {
            // "-" means the line has no voice clip.
            SoundManager.instance.Voice_Play(data.voice);
        }
    }

    bool isQuestion;
    public void SetOption(List<DialogueData> optionList)
    {
        this.optionList = optionList;

        // isQuestion blocks OnClick_Next, and isOption picks the options Animator trigger when
        // Show finishes.
        isQuestion = optionList.Count > 0;

        isOption = optionList.Count > 0;

        // Moves the option group down 75 units for each option fewer than 4: one option gives y =
        // -225 and four give 0.
        options.transform.localPosition = new Vector2(0, (4 - optionList.Count) * -75);

        for (int i = 0; i < options.transform.childCount; i++)
        {
            Transform t = options.transform.GetChild(i);
            t.gameObject.SetActive(i < optionList.Count);

            if (i < optionList.Count)
            {
                t.Find("Text").GetComponent<Text>().text = TextSplitter.Instance.ReplaceReservedWord(optionList[i].text);
            }
        }
    }

    void SetCutins(DialogueData data)
    {
        // Exactly three cutin slots are handled, so cutins needs at least three entries and
        // characters, charPositions and charFxs must line up by index.
        for (int i = 0; i < 3; i++)
        {
            Cutin cutin = cutins[i].GetComponent<Cutin>();

            cutin.gameObject.SetActive(i < data.characters.Count);

            if (i < data.characters.Count)
            {
                cutin.SetImage(data.characters[i].Trim());
                cutin.SetPosition(data.charPositions[i].from, data.charPositions[i].to);
                // The highlight check uses the untrimmed name, while the sprite lookup uses the
                // trimmed one.
                cutin.SetHighlight(data.charHighlights.Contains(data.characters[i]));
                cutin.SetFx(data.charFxs[i].Trim());
            }
            else
            {
                cutin.SetImage(null);
            }
        }
    }

    void SetBG(bool talk)
    {
        // When any character is highlighted, the text is brown on the talk bubble; otherwise it is
        // white on the plain text background.
        text_talk.color = talk? new Color(77 / 255f, 40 / 255f, 2 / 255f, 1) : Color.white;
        bg_talk.SetActive(talk);
        bg_text.SetActive(!talk);
    }

    void SetContents(string name, string contents)
    {
        speaker.text = name;
        speaker.gameObject.SetActive(name != "-");

        content = TextSplitter.Instance.ReplaceReservedWord(contents);
        textStr = TextSplitter.Instance.SplitText(content);

        // Stopping the previous typewriter keeps two coroutines from writing into the same Text.
        if (current != null)
        {
            StopCoroutine(current);
        }

        current = StartCoroutine(Show());
    }

    IEnumerator Show()
    {
        arrow.SetActive(false);
        options.GetComponent<Animator>().SetTrigger("off");

        Debug.Log(false);

        int index = 0;
        float interval = 0f;

        text.text = null;
        text_parent.SetActive(true);

        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        isComplete = false;

        // Frame time builds up in interval and each chunk spends one unit; with unit 0.03 and a
        // 0.07 s frame, two chunks appear and 0.01 carries over. Empty text skips the loop and
        // finishes at once.
        while (index < textStr.Count)
        {
            while (interval < TEXT_WRITING_TIME_PER_UNIT)
            {
                yield return null;
                interval += Time.deltaTime;
            }

            while (true)
            {
                interval -= TEXT_WRITING_TIME_PER_UNIT;

                // A chunk is one character or one whole bracketed run, so a rich-text tag never
                // shows half-written.
                text.text = sb.Append(textStr[index]).ToString();
                index += 1;

                if (index >= textStr.Count || interval < TEXT_WRITING_TIME_PER_UNIT)
                {
                    break;
                }
            }
        }

        // Restores normal speed after a sped-up line.
        TEXT_WRITING_TIME_PER_UNIT = 0.03f;
        isComplete = true;
        arrow.SetActive(true);
        options.GetComponent<Animator>().SetTrigger(isOption? "on" : "off");

        Debug.Log(isOption);
    }

    public void OnClick_Option(int index)
    {
        Debug.Log("OnClick_Option");
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        // onClickOption must be assigned first (Dialogue_UI does this at registration) or this
        // call throws.
        onClickOption(optionList[index].goTo.group, optionList[index].goTo.key);
    }

    bool isComplete = false;
    bool isOption = false;

    public void OnClick_Next()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        // The first click while typing only speeds up the writing; it does not advance.
        if(!isComplete)
        {
            // 빠르게 스킵하기 
            TEXT_WRITING_TIME_PER_UNIT = 0.005f;
        }
        else
        {
            if (!isQuestion)
            {
                SoundManager.instance.Stop_Voice();
                // Invoke throws if no handler was assigned.
                onClickNext.Invoke();
            }
        }
    }
}
