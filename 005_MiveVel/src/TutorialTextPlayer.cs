/*
 * Shows a list of tutorial lines one at a time with a typing effect, then hands control back to
 * Tutorial_UI. SetData loads the lines and starts Play, which pops the head line and runs Show.
 * OnClick_Next either speeds up the typing or moves to the next line; after the last line it hides
 * this object and calls Tutorial_UI.Instance.PlayActions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class TutorialTextPlayer : MonoBehaviour
{
	public GameObject Minea;
	public GameObject Covent;
	public Text Speaker;
	public Text Text;
	public GameObject Arrow;

	private List<TutorialData> datas;

	#region Writing Effect
	float TEXT_WRITING_TIME_PER_UNIT = 0.03f;
	string content;
	List<string> textStr;

	Coroutine current;
	bool isComplete;
	#endregion

	public void SetData(string scene, int index)
	{
        datas = DB.Get_TutorialDatas(scene, index);

		gameObject.SetActive(true);
		StartCoroutine(Play());
	}

	private IEnumerator Play()
	{
        Debug.Log("Play");
		TutorialData data = datas[0];
		datas.RemoveAt(0);
		if(data.voice != "-")
        {
            SoundManager.instance.Voice_Play(data.voice);
        }
		SetContents(data.speaker, data.name, data.text);

        // Stopping the previous Show keeps two typing loops from writing into the same Text.
        if(current != null)
        {
            StopCoroutine(current);
        }

        yield return current = StartCoroutine(Show());
	}

	public void OnClick_Next()
	{
        Debug.Log("OnClick_Next");
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        if (isComplete)
        {
            if (datas.Count > 0)
            {
                StartCoroutine(Play());
            }
            else
            {
                gameObject.SetActive(false);
                Tutorial_UI.Instance.PlayActions();
            }
        }
        else
        {
            // A click while typing only lowers the delay per unit to 0.005 s; Show restores 0.03 s
            // when it finishes.
            TEXT_WRITING_TIME_PER_UNIT = 0.005f;
        }
	}

	private void SetContents(string speaker, string name, string contents)
	{
		// The speaker string is used as an Animator trigger name. A name of "-" hides the speaker
		// label.
		GetComponent<Animator>().SetTrigger(speaker);

		Speaker.text = name;
		Speaker.gameObject.SetActive(name != "-");

		content = TextSplitter.Instance.ReplaceReservedWord(contents);
        textStr = TextSplitter.Instance.SplitText(content);
	}





	IEnumerator Show()
	{
        Arrow.SetActive(false);
		int index = 0;
		float interval = 0.0f;
		Text.text = null;

		var sb = new StringBuilder();

		isComplete = false;

		while (index < textStr.Count)
		{
			// Elapsed time is collected and spent in slices of the current delay, so slow frames
			// add several units. At 0.03 s, a 0.1 s frame adds three units and carries 0.01 s
			// over.
			while (interval < TEXT_WRITING_TIME_PER_UNIT)
			{
				yield return null;
				interval += Time.deltaTime;
			}
			while (true)
			{
				interval -= TEXT_WRITING_TIME_PER_UNIT;
				Text.text = sb.Append(textStr[index]).ToString();
				++index;

				if (index >= textStr.Count || interval < TEXT_WRITING_TIME_PER_UNIT)
					break;
			}
		}

		TEXT_WRITING_TIME_PER_UNIT = 0.03f;
		isComplete = true;
		Arrow.SetActive(true);
	}
}
