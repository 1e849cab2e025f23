/*
 * Fades the alpha of every UI Image and Text on this object and its descendants, which are found
 * once and cached. Each *_and_Play entry point ends in Init_and_Play, which checks the setup, sets
 * the fade-only flags and restarts the Anim coroutine. Anim waits Time_Delay, lerps from
 * Origin_Alpha toward Target_Alpha, holds for Time_StandBy, lerps back, and then runs and clears
 * the pending callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class FadeInOut : MonoBehaviour 
{
    /// <summary>
    /// When set in the inspector, Awake collects the graphics, snaps them to Origin_Alpha and
    /// starts a run with no outside call.
    /// </summary>
    public bool IsAwakeandPlay;

    /// <summary>
    /// 켜져있을때는 FadeOut하고, 꺼져있을때는 원래상태로 FadeIn해야하는데, 혼혈처럼 FadeIn만 해야할 때.
    /// </summary>
    bool ItJustFadeIn;    

    /// <summary>
    /// 처음부터 원본알파를가지고 있는 object를 계속 낮추기만 해야할 때.
    /// </summary>
    bool ItJustFadeOut;

    private List<Image> Images = new List<Image>();

    private List<Text> Texts = new List<Text>();

    public float Time_Delay;

    public float Time_FadeIn;

    public float Time_StandBy;

    public float Time_FadeOut;

    public float Origin_Alpha;

    public float Target_Alpha;

    /* 여러경우에 대한 FadeInOut을 처리하기 위해 콜백을 하나 준비하고, 임시로 넣어주게끔 설계하였다. 필요할때 변경해서 쓰면됨. */
    System.Action callBack;

    public GameObject ReturnObject;

    void Awake()
    {
        if (IsAwakeandPlay)
        {
            Check_Contents();
            Set_Color(Origin_Alpha);
            Init_and_Play();
        }
    }

    public void Init_and_Play()
    {
        if (Check_Contents() == false)
        {
            Debug.LogError("This object has no Image or Texts");
            return;
        }

        if (Time_Delay <= 0f)
            Time_Delay = 0f;

        // A zero or negative fade-in time makes this a fade-out-only run. These flags are set here
        // and cleared only in Current_and_Play.
        if (Time_FadeIn <= 0f)
        {
            ItJustFadeOut = true;            
        }

        if (Time_FadeOut <= 0f)
        {
            ItJustFadeIn = true;
        }

        // With both times at zero there is nothing to animate, so the run is refused.
        if (ItJustFadeOut && ItJustFadeIn)
        {
            Debug.LogError(string.Format("FadeInOut script({0}) is Wrong setting.", name));
            return;
        }

        // Stopping by name first makes a second call restart the animation instead of leaving two
        // coroutines writing alpha.
        StopCoroutine("Anim");
        StartCoroutine("Anim");
    }

    /// <summary>
    /// It's looks similar but We need e great callback because it can not receive outside. 
    /// </summary>
    public void Current_and_Play(float delay, float fadeIn, float standBy, float fadeOut, float target, System.Action callback)
    {
        /* 임시조건 */
        ItJustFadeIn = ItJustFadeOut = false;

        Time_Delay = delay;
        Time_FadeIn = fadeIn;
        Time_StandBy = standBy;
        Time_FadeOut = fadeOut;
        Target_Alpha = target;

        // The run starts from the current alpha of the first cached Image, or of the first Text if
        // there is no Image, so a fade can continue from where an earlier one stopped.
        if (Images.Count > 0)
            Origin_Alpha = Images[0].color.a;
        else if (Texts.Count > 0)
            Origin_Alpha = Texts[0].color.a;

        // A null callback keeps any callback that is still pending from an earlier call.
        if (callback != null)
            callBack = callback;

        Init_and_Play();
       
    }

    public void Init_Set_and_Play(float delay, float fadeIn, float standBy, float fadeOut, float origin, float target, System.Action callback)
    {
        // Here the start alpha is given and applied at once, so the graphics show it during the
        // delay.
        Origin_Alpha = origin;
        Check_Contents();
        Set_Color(Origin_Alpha);

        Current_and_Play(delay, fadeIn, standBy, fadeOut, target, callback);
    }
    public void Init_Alpha(float target)
    {
        if (!Check_Contents())
        {
            Debug.LogError("This object has no Image or Texts");
            return;
        }

        Set_Color(target);
    }

    IEnumerator Anim()
    {
        yield return new WaitForSeconds(Time_Delay);

        float timer = 0f;
        float speed = 0f;
        float change_alpha;

        if (ItJustFadeIn || (!ItJustFadeIn && !ItJustFadeOut))
        {
            // Speed is the inverse of the duration, so timer runs from 0 to 1. With Time_FadeIn at
            // 0.5, each frame adds deltaTime×2 and reaches 1 after about 0.5 s. Mathf.Lerp clamps
            // t, so the last step lands exactly on Target_Alpha.
            speed = 1 / Time_FadeIn;
            while (timer < 1f)
            {
                timer += Time.deltaTime * speed;
                change_alpha = Mathf.Lerp(Origin_Alpha, Target_Alpha, timer);
                Set_Color(change_alpha);
                yield return null;
            }

            yield return new WaitForSeconds(Time_StandBy);
        }

        timer = 0f;
        speed = 1 / Time_FadeOut;
        if (!ItJustFadeIn && !ItJustFadeOut)
        {
            while (timer < 1f)
            {
                timer += Time.deltaTime * speed;
                change_alpha = Mathf.Lerp(Target_Alpha, Origin_Alpha, timer);
                Set_Color(change_alpha);
                yield return null;
            }
        }
        else if (ItJustFadeOut)
        {
            // A fade-out-only run moves from Origin_Alpha to Target_Alpha over Time_FadeOut, the
            // same direction as a fade-in.
            while (timer < 1f)
            {
                timer += Time.deltaTime * speed;
                change_alpha = Mathf.Lerp(Origin_Alpha, Target_Alpha, timer);
                Set_Color(change_alpha);
                yield return null;
            }
        }

        // Clearing the callback after it runs makes it fire only once.
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
    }

    
    bool Check_Contents()
    {
        // Graphics are gathered only while both lists are empty, so children added after the first
        // search are not picked up.
        if (Images.Count <= 0 && Texts.Count <= 0)
        {
            return_images( GetComponent<Transform>() );
            return_texts( GetComponent<Transform>() );
            if (Images.Count <= 0 && Texts.Count <= 0)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Depth-first walk that adds the Image on obj itself before recursing into each child.
    /// </summary>
    void return_images(Transform obj)
    {
        Image img = obj.GetComponent<Image>();
        if (img != null)
            Images.Add(img);

        if (obj.childCount > 0)
        {
            for (int i = 0; i < obj.childCount; ++i)
            {
                return_images( obj.GetChild(i) );
            }
        }
    }

    void return_texts(Transform obj)
    {
        Text tex = obj.GetComponent<Text>();
        if (tex != null)
            Texts.Add(tex);
        
        if (obj.childCount > 0)
        {
            for ( int i =0; i < obj.childCount; ++i)
            {
                return_texts(obj.GetChild(i));
            }
        }
    }

    /// <summary>
    /// Color is a struct, so it is copied out, its alpha is replaced and it is assigned back.
    /// </summary>
    void Set_Color(float color)
    {
        Color temp;

        if (Images.Count > 0)
        {
            for (int i = 0; i < Images.Count; ++i)
            {
                temp = Images[i].color;
                temp.a = color;
                Images[i].color = temp;
            }
        }

        if (Texts.Count > 0)
        {
            for (int i = 0; i < Texts.Count; ++i)
            {
                temp = Texts[i].color;
                temp.a = color;
                Texts[i].color = temp;
            }
        }
    }
}
