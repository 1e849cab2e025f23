/*
 * Adds child_count new children named "Toggle 1", "Toggle 2" and so on, each with a Toggle. When
 * IsRadioButton is set, each one joins this object's ToggleGroup. Every call adds a fresh set.
 */
using UnityEngine;
using UnityEngine.UI;
[ExecuteInEditMode]
public class Custom_ToggleGroup : MonoBehaviour
{
    public bool IsRadioButton;
    public int child_count;
    public void Set_Toggle()
    {
        for (int idx = 0; idx < child_count; idx++)
        {
            GameObject temp = new GameObject(string.Format("Toggle {0}", idx + 1));
            temp.transform.SetParent(transform, false);
            Toggle toggle = temp.AddComponent<Toggle>();
            if (IsRadioButton)
                toggle.group = GetComponent<ToggleGroup>();
        }
    }

}
