/*
 * Shows one button per language enabled in DB.LanguageMenu and centres the visible group. On a
 * click it stores the chosen language name in PlayerPrefs, hides itself and invokes Next.
 */
using System;
using UnityEngine;

public class UI_Component_Language : MonoBehaviour
{
    /// <summary>
    /// Continuation invoked after a choice; it must be assigned before any click, since it is
    /// called without a null check.
    /// </summary>
    public Action Next;
    /// <summary>
    /// Parent of the language buttons; Start looks them up by child name.
    /// </summary>
    public Transform Buttons;
    public void Start()
    {
        Buttons.Find("Button_Korean").gameObject.SetActive(DB.LanguageMenu[SystemLanguage.Korean]);
        Buttons.Find("Button_English").gameObject.SetActive(DB.LanguageMenu[SystemLanguage.English]);
        Buttons.Find("Button_Japanese").gameObject.SetActive(DB.LanguageMenu[SystemLanguage.Japanese]);
        // Example: the group starts at y -110 and rises 50 per active child, so two visible
        // buttons put it at y -10.
        this.Buttons.transform.localPosition = new Vector2(0f, -110f);
        // Counts every active child of Buttons, not only the three language buttons.
        foreach (Transform child in this.Buttons)
        {
            if (child.gameObject.activeSelf)
            {
                this.Buttons.transform.localPosition += new Vector3(0f, 50f);
            }
        }
    }
    public void OnClick_Buttons(GameObject obj)
    {
        Debug.Log("Choose : " + obj.name);
        switch (obj.name)
        {
            case "Button_Korean":
                {
                    PlayerPrefs.SetString(Const.User_Key.Language.GetDescription(), "Korean");
                }
                break;
            case "Button_English":
                {
                    PlayerPrefs.SetString(Const.User_Key.Language.GetDescription(), "English");
                }
                break;
            case "Button_Japanese":
                {
                    PlayerPrefs.SetString(Const.User_Key.Language.GetDescription(), "Japanese");
                }
                break;
        }

        // A button whose name is not listed writes no preference but still hides the menu and
        // continues.
        gameObject.SetActive(false);
        Next();
    }
}
