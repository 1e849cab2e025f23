/*
 * Fills the required Text component with a string looked up by uid, from table_name or from the
 * default lookup when table_name is empty, then calls Reset_Height. Reset_uid reruns that lookup
 * with new keys, while Reset_text writes literal text and zeroes uid. Initialize_Font builds a
 * size-50 dynamic font from the first OS-reported font name.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[ RequireComponent(typeof(Text)) ]
public class StringPrint_Component : MonoBehaviour
{
    public int uid;
    public string table_name;

    public static Font System_Font = null;


    static public void Initialize_Font()
    {
        string[] osNames = Font.GetOSInstalledFontNames();
        string malgunFont = osNames[0];

        System_Font = Font.CreateDynamicFontFromOSFont(malgunFont, 50);

        Debug.Log("System_Font : " + System_Font.name);
    }



    void Start()
    {
        // A uid of zero or less skips the lookup, so text set by Reset_text or in the editor
        // stays.
        if (0 < uid)
        {
            if (string.IsNullOrEmpty(table_name))
            {
                GetComponent<Text>().text = DB.Get_DBText(uid);
            }
            else
            {
                GetComponent<Text>().text = DB.Get_DBText(uid, table_name);
            }

            Reset_Height();
        }
    }
    


    public void Reset_uid(int _uid, string _table_name = null)
    {
        uid = _uid;
        table_name = _table_name;

        Start();
    }


    public void Reset_text(string _text)
    {
        uid = 0;
        table_name = null;

        GetComponent<Text>().text = _text;

        Reset_Height();
    }

    public void Reset_Height() => GetComponent<Text>().Reset_Height();
}
