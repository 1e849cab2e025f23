/*
 * Shows a Yes/No popup with caller-supplied labels and an optional close button. Setting stores
 * one callback for yes and one for no. User_Button chooses a callback by the exact name of the
 * clicked object, runs it at most once, and then always asks DataBox to close the popup. Awake
 * registers a plain Destroy with DataBox for closing from outside.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Custom_MessageBox_X : MonoBehaviour
{
    private Action del_Result;
    private Action del_Result_N;

    public UnityEngine.UI.Text Text_Title;
    public UnityEngine.UI.Text Text_Inner;

    public UnityEngine.UI.Text Text_Yes;
    public UnityEngine.UI.Text Text_No;

    public GameObject Close;

    private void Awake()
    {
        Canvas c = GetComponent<Canvas>();
        if (c != null)
        {
            // When the root has a Canvas, it is drawn in camera space on the main camera and on
            // the "UI_2" sorting layer.
            c.renderMode = RenderMode.ScreenSpaceCamera;
            c.worldCamera = Camera.main;
            c.sortingLayerName = "UI_2";
        }

        DataBox.PopUp_Add(false, OnDestroyMe);
    }
    public void Setting(string title, string inner, string yes, string no, bool close, Action del_res, Action del_res_N)
    {
        Text_Title.text = title;
        Text_Inner.text = inner;
        Text_Yes.text = yes;
        Text_No.text = no;

        del_Result = del_res;
        del_Result_N = del_res_N;

        Close.SetActive(close);
    }

    void OnDestroyMe()
    {
        Destroy(this.gameObject);
    }

    public void User_Button(GameObject selector)
    {
        Debug.Log("User_Button " + selector.name);
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        switch (selector.name)
        {
            case "Button_Yes":
                Debug.Log("Button_Yes");
                if (del_Result != null)
                {
                    del_Result();
                    del_Result = null;
                }
                break;
            case "Button_No":
                Debug.Log("Button_No");
                if (del_Result_N != null)
                {
                    del_Result_N();
                    del_Result_N = null;
                }
                break;
            // The close button counts as No and uses the same callback.
            case "Button_Close":
                Debug.Log("Button_Close");
                if (del_Result_N != null)
                {
                    del_Result_N();
                    del_Result_N = null;
                }
                break;
            default:
                break;
        }
        // Reached for every name, including unknown ones, so any click closes the popup.
        DataBox.PopUp_Close(false);
    }
}
