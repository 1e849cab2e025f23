/*
 * Fades a black full-screen veil over time and then runs a callback. FadeIn goes from opaque to
 * clear and FadeOut from clear to opaque; at the end of either the veil object is switched off and
 * the matching delegate runs if it is set. Callers may assign the delegate right after starting
 * the fade, because the coroutine yields a frame before any callback can run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialogueFadeInOut : MonoBehaviour
{
    public delegate void BgDelegate();

    public Image veil;

    public float animationSpeed;

    public BgDelegate afterFadeIn;
    public BgDelegate afterFadeOut;

    public void FadeIn()
    {
        Debug.Log("FadeIn");
        StartCoroutine(Co_Color(true));
    }

    public void FadeOut()
    {
        Debug.Log("FadeOut");
        StartCoroutine(Co_Color(false));
    }

    IEnumerator Co_Color(bool fadeIn)
    {
        veil.gameObject.SetActive(true);
        // Image 색깔 수정
        veil.color = new Color(0, 0, 0, fadeIn ? 1 : 0);

        // Progress grows by deltaTime*animationSpeed, so a fade lasts 1/animationSpeed seconds,
        // e.g. 0.5 s at speed 2; a speed of zero never finishes.
        float progress = 0f;
        while (progress < 1f)
        {
            yield return null;

            progress += (Time.deltaTime * animationSpeed);
            veil.color = new Color(0, 0, 0, fadeIn ? 1f - progress : progress);
        }

        veil.color = new Color(0, 0, 0, fadeIn ? 0 : 1);

        veil.gameObject.SetActive(false);

        if (fadeIn)
        {
            OnEndAni_FadeIn();
        }
        else
        {
            OnEndAni_FadeOut();
        }
    }

    public void OnEndAni_FadeIn()
    {
        Debug.Log("OnEndAni_FadeIn " + (afterFadeOut == null));
        if (afterFadeIn != null)
        {
            afterFadeIn();
        }
    }

    public void OnEndAni_FadeOut()
    {
        Debug.Log("OnEndAni_FadeOut " + (afterFadeOut == null));
        if (afterFadeOut != null)
        {
            afterFadeOut();
        }
    }
}
