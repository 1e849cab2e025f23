using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckLocalFile : MonoBehaviour {
    public delegate void delegate_Result(bool arg_error);

    public void CheckFile(string arg_FILEURL, delegate_Result arg_dlg_Return)
    {
        StartCoroutine(CheckFileResult(string.Format("file://{0}/{1}", Application.persistentDataPath, arg_FILEURL),arg_dlg_Return));
    }

    IEnumerator CheckFileResult(string arg_FILEURL, delegate_Result arg_dlg_Return)
    {
        WWW www = new WWW(arg_FILEURL);
        yield return www;
        // The callback gets true only when the load finished with no error.
        if(www.error == null)
        {
            arg_dlg_Return(true);
        }
        else
        {
            arg_dlg_Return(false);
        }
    }
}
