/*
 * Shows a modal popup with either one OK button or a Yes/No pair. Each Setting overload fills the
 * texts, stores the callbacks and picks one of three modes. The overloads without a title also
 * move the message and buttons up. User_Button runs the callback that fits the mode and the
 * clicked object's name, then either asks DataBox to close the popup or destroys the box itself.
 * Awake registers OnDestroyMe with DataBox, which sends the box's own object through User_Button
 * so it takes the destroy branch.
 */
using System;
using System.Linq;
using UnityEngine;

public class Custom_MessageBox : MonoBehaviour
{
    /// <summary>
    /// Set by the last Setting call; it decides which stored callbacks User_Button may run.
    /// </summary>
    enum MESSAGE_TYPE { TYPE_CONFIRM_NO_CALLBACK, TYPE_CONFIRM_IS_CALLBACK, TYPE_YESorNO };
    MESSAGE_TYPE my_Type;

    private Action del_Result;
    /// <summary>
    /// Only the Yes/No overloads assign this; the other overloads leave any earlier value in place.
    /// </summary>
    private Action del_Result_N;

    public UnityEngine.UI.Text Text_Title;
    public UnityEngine.UI.Text Text_Inner;
    public GameObject Button_Type_Ok;
    public GameObject Button_Type_YN;

    private void Awake()
    {
        // Registers the outside close route with DataBox before any Setting call has run.
        DataBox.PopUp_Add(false, OnDestroyMe);
    }

    void OnDestroyMe()
    {
        // Passing the box's own object sends User_Button to the direct-destroy branch; in Yes/No
        // mode a callback fires only if that object's name contains "Yes" or "No".
        User_Button(this.gameObject);
    }

    public void Setting(string title, string inner)
    {
        Text_Title.text = title;
        Text_Inner.text = inner;
        del_Result = null;
        my_Type = MESSAGE_TYPE.TYPE_CONFIRM_NO_CALLBACK;
        Button_Type_Ok.SetActive(true);
        Button_Type_YN.SetActive(false);

        Button_Type_Ok.GetComponentInChildren<UnityEngine.UI.Text>().text = StringIncluded.Strings[2];//"Ok"
    }

    public void Setting(string title, string inner, Action del_res)
    {
        Text_Title.text = title;
        Text_Inner.text = inner;
        del_Result = del_res;
        my_Type = MESSAGE_TYPE.TYPE_CONFIRM_IS_CALLBACK;
        Button_Type_Ok.SetActive(true);
        Button_Type_YN.SetActive(false);
        Button_Type_Ok.GetComponentInChildren<UnityEngine.UI.Text>().text = StringIncluded.Strings[2];
    }

    public void Setting(string title, string inner, Action del_res, Action del_res_N)
    {
        Text_Title.text = title;
        Text_Inner.text = inner;
        del_Result = del_res;
        del_Result_N = del_res_N;
        my_Type = MESSAGE_TYPE.TYPE_YESorNO;
        Button_Type_Ok.SetActive(false);
        Button_Type_YN.SetActive(true);
        // Relies on the Yes/No group's Text children being found in hierarchy order, with the yes
        // label first and the no label second.
        Button_Type_YN.GetComponentsInChildren<UnityEngine.UI.Text>()[0].text = DB.Get_DBText(1);//"Yes";
        Button_Type_YN.GetComponentsInChildren<UnityEngine.UI.Text>()[1].text = DB.Get_DBText(2);//"No";
    }

    public void Setting(string inner)
    {
        // The title is hidden, and Setting_NoTitle then lifts the message and buttons into its
        // space.
        Text_Title.gameObject.SetActive(false);
        Text_Inner.text = inner;
        del_Result = null;
        my_Type = MESSAGE_TYPE.TYPE_CONFIRM_NO_CALLBACK;
        Button_Type_Ok.SetActive(true);
        Button_Type_YN.SetActive(false);
        Button_Type_Ok.GetComponentInChildren<UnityEngine.UI.Text>().text = StringIncluded.Strings[2];//"Ok"
        Setting_NoTitle();
    }

    public void Setting(string inner, Action del_res)
    {
        Text_Title.gameObject.SetActive(false);
        Text_Inner.text = inner;
        del_Result = del_res;
        my_Type = MESSAGE_TYPE.TYPE_CONFIRM_IS_CALLBACK;
        Button_Type_Ok.SetActive(true);
        Button_Type_YN.SetActive(false);
        Button_Type_Ok.GetComponentInChildren<UnityEngine.UI.Text>().text = StringIncluded.Strings[2];
        Setting_NoTitle();
    }

    public void Setting(string inner, Action del_res, Action del_res_N)
    {
        Text_Title.gameObject.SetActive(false);
        Text_Inner.text = inner;
        del_Result = del_res;
        del_Result_N = del_res_N;
        my_Type = MESSAGE_TYPE.TYPE_YESorNO;
        Button_Type_Ok.SetActive(false);
        Button_Type_YN.SetActive(true);
        Button_Type_YN.GetComponentsInChildren<UnityEngine.UI.Text>()[0].text = DB.Get_DBText(1);//"Yes";
        Button_Type_YN.GetComponentsInChildren<UnityEngine.UI.Text>()[1].text = DB.Get_DBText(2);//"No";
        Setting_NoTitle();
    }

    void Setting_NoTitle()
    {
        // Fixed offsets: the message goes to y = 30 and both button groups to y = -150, and each
        // keeps its x.
        Vector2 temp_text = Text_Inner.GetComponent<RectTransform>().anchoredPosition;
        temp_text.y = 30.0f;
        Text_Inner.GetComponent<RectTransform>().anchoredPosition = temp_text;

        temp_text = Button_Type_Ok.GetComponent<RectTransform>().anchoredPosition;
        temp_text.y = -150.0f;
        Button_Type_Ok.GetComponent<RectTransform>().anchoredPosition = temp_text;
        Button_Type_YN.GetComponent<RectTransform>().anchoredPosition = temp_text;
    }

    public void User_Button(GameObject selector)
    {
        Debug.Log("User_Button " + selector.name);
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        switch (my_Type)
        {
            case MESSAGE_TYPE.TYPE_CONFIRM_NO_CALLBACK:
                break;
            case MESSAGE_TYPE.TYPE_CONFIRM_IS_CALLBACK:
                Debug.Log("TYPE_CONFIRM_IS_CALLBACK");
                if (del_Result != null)
                {
                    // The callback is cleared before it runs, so a second click or a re-entrant
                    // call cannot fire it twice.
                    Action result = del_Result;
                    del_Result = null;
                    result();
                }
                break;
            case MESSAGE_TYPE.TYPE_YESorNO:
                Debug.Log("TYPE_YESorNO");
                // The choice goes by substring of the clicked object's name, and "Yes" is tested
                // first, so a name containing both words runs only the yes callback.
                if (selector.name.Contains("Yes"))
                {
                    if (del_Result != null)
                    {
                        del_Result();
                        del_Result = null;
                    }
                }
                else if (selector.name.Contains("No"))
                {
                    if (del_Result_N != null)
                    {
                        del_Result_N();
                        del_Result_N = null;
                    }
                }
                break;
        }
        // A click from a button closes through DataBox. Only an object with the same name as the
        // box, as OnDestroyMe passes, destroys it directly.
        if (selector.name.Equals(this.gameObject.name) == false)
        {
            DataBox.PopUp_Close(false);
        }
        else
        {
            DestroyObject(this.gameObject);
        }
    }
}
