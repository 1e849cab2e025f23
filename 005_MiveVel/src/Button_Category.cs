/*
 * Toggles a category button's look: on-text and image when active, off-text otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_Category : MonoBehaviour
{
    public void OnOff(bool active)
    {
        transform.Find("Text_on").gameObject.SetActive(active);
        transform.Find("Text_off").gameObject.SetActive(!active);
        transform.Find("image").gameObject.SetActive(active);
    }
}
