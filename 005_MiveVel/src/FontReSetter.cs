/*
 * Holds a static shared font and bold flag plus two inspector strings; its Update and Awake do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontReSetter : MonoBehaviour
{
    public static Font myFont; //현재용 폰트
    public static bool IsBold;

    public string DB_Path;
    public string DB_Prefix;

    void Update()
    {

    }

    void Awake()
    {

    }
}
