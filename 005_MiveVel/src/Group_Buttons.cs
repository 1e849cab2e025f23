/*
 * Radio-style group: the clicked child gets OnOff(true) and every sibling gets OnOff(false); each
 * child must carry Button_Category.
 */
using UnityEngine;

public class Group_Buttons : MonoBehaviour
{
    public void OnClick_button(GameObject btn)
    {
        foreach (Transform child in transform)
        {
            child.GetComponent<Button_Category>().OnOff(child.gameObject.Equals(btn));
        }
    }
}
