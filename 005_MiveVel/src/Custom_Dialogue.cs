/*
 * Shows a queue of dialogue lines. Set_Text fills the queue from a SQLite query or a list and
 * slides the panel in. Each Button_Click then types out the next line, and once the queue is empty
 * the panel slides out and its game object is destroyed. The queue is consumed from the front, so
 * Set_Text must run before any click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
public class Custom_Dialogue : MonoBehaviour
{
    public Text Text_Contents;
    private List<string> text;
    private Action action;
    private bool IsPrinting;
    private Coroutine printing;

    public void Set_Text(SQLiteQuery qr, string FieldName, Action _action)
    {
        action = _action;
        this.text = new List<string>();
        // Each row that Step moves to adds its FieldName column as one line, in query order.
        while (qr.Step())
        {
            text.Add(qr.GetString(FieldName));
        }
        this.Set_Text(text, _action);
    }

    public void Set_Text(List<string> _text, Action _action)
    {
        action = _action;
        this.text = _text;
        StartCoroutine(Moving_Panel(true, Dialogue_Start));
    }

    public void Button_Click()
    {
        //If previous dialogue is not playing yet, just do play all text
        IsPrinting = false;
        Print_Text();
    }

    private void Print_Text()
    {
        //If texts are empty, all dialogue are end.
        if (text.Count <= 0)
        {
            StartCoroutine(Moving_Panel(false, Dialogue_End));
            return;
        }

        //Printing the text with a typewriter effect.
        if (printing != null)
        {
            StopCoroutine(printing);
        }
        // The coroutine already holds the string, so the line can be removed from the queue right
        // after it starts.
        printing = StartCoroutine(Print_InOrder(text[0]));
        text.RemoveAt(0);

        SmallFeature_Extensions.Reset_Height(Text_Contents);
    }

    private void Dialogue_Start()
    {
        Print_Text();
    }

    private void Dialogue_End()
    {
        DestroyObject(this.gameObject);
    }

    IEnumerator Print_InOrder(string text)
    {
        IsPrinting = true;

        int index = 0;
        StringBuilder copy_text = new StringBuilder(text);
        while (index < copy_text.Length && IsPrinting)
        {
            // Shows a growing prefix every 0.05 s, so "Hi!" takes three steps, about 0.15 s.
            Text_Contents.text = copy_text.ToString(0, index + 1);
            index++;
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator Moving_Panel(bool IsIn, Action _action)
    {
        float t = 0.0f;
        float val = 0.0f;

        RectTransform con = GetComponent<RectTransform>();
        Vector2 pos_origin = con.localPosition;
        Vector2 pos_target;
        if (IsIn)
        {
            pos_target = new Vector2(0.0f, 0.0f);
        }
        else
        {
            pos_target = new Vector2(Camera.main.pixelRect.width, 0.0f);
        }
        while (t < 1.0f)
        {
            t += Time.deltaTime;
            // Smoothstep easing over about one second of frames: t = 0.25 gives 0.15625 and t =
            // 0.5 gives 0.5, so the panel starts and stops slowly.
            val = t * t * (3.0f - (2.0f * t));

            con.localPosition = Vector2.Lerp(pos_origin, pos_target, val);

            yield return null;
        }
        _action();
    }
}
