/*
 * Delivers an image as a Sprite. It uses a copy cached under persistentDataPath when one exists,
 * and otherwise downloads from the resource server and saves the bytes to that cache.
 * action_result doubles as a busy flag: while it is set, new requests get IS_WORKING at once.
 * Every coroutine path invokes it once and then clears it, so one component serves one image at a
 * time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using MiveVel;

public class ImageDownloader : MonoBehaviour
{
    //이미지 요청결과 필요한 액션
    Action<Sprite, RESULT> action_result;

    public void Load_Image(Action<Sprite, RESULT> action, string filepath)
    {
        if (action_result != null)
        {
            action(null, RESULT.IS_WORKING);
            return;
        }

        action_result = action;

        if (IsExistImage(filepath))
        {
            StartCoroutine(FileLoading(filepath));
        }
        else
        {
            StartCoroutine(GetImage(filepath));
        }
    }

    public bool IsExistImage(string filename)
    {
        return File.Exists(SystemUtils.FilePathForPlatform(filename));
    }

    /// <summary>
    /// A cached file over 500,000 bytes is read from disk; a smaller or missing one is downloaded
    /// again, so a 300 KB cached file is fetched anew.
    /// </summary>
    public void Load_Image_FileSize(Action<Sprite, RESULT> action, string filepath)
    {
        if (action_result != null)
        {
            action(null, RESULT.IS_WORKING);
            return;
        }

        action_result = action;

        if (IsExistImage(filepath))
        {
            long fileSize = new FileInfo(SystemUtils.FilePathForPlatform(filepath)).Length;
            Debug.Log(filepath + " : " + fileSize);
            if (fileSize > 500 * 1000)
            {
                StartCoroutine(FileLoading(filepath));
            }
            else
            {
                StartCoroutine(GetImage(filepath));
            }
        }
        else
        {
            StartCoroutine(GetImage(filepath));
        }
    }

    public IEnumerator FileLoading(string filepath)
    {
        WWW tmp_www = new WWW("file://" + Application.persistentDataPath + "/" + filepath);

        yield return tmp_www;

        if (tmp_www.error == null)
        {
            Sprite sprite = tmp_www.texture.toSprite();
            tmp_www.Dispose();
            action_result(sprite, RESULT.SUCESS);
            action_result = null;
            yield break;
        }
        else
        {
            tmp_www.Dispose();
            action_result(null, RESULT.LOCAL_NOT_FOUND);
            action_result = null;
        }
    }

    IEnumerator GetImage(string filepath)
    {
        string url = DataBox.url_Server_Resources.Path_Combine(filepath);
        // Appends a random four-digit key, so 42 gives "?key=0042" and each request URL differs;
        // backslashes then become slashes.
        url = string.Format("{0}{1}{2:D4}", url, "?key=", UnityEngine.Random.Range(0, 10000));
        url = url.Replace(@"\", @"/");
        Debug.Log(url);

        float timer = 0;
        WWW www_image = new WWW(url);
        // Polls each frame and gives up with SERVER_TIME_OUT once 30 seconds of frame time have
        // passed.
        while (!www_image.isDone && string.IsNullOrEmpty(www_image.error))
        {
            timer += Time.deltaTime;

            if (timer > 30)
            {
                www_image.Dispose();
                action_result(null, RESULT.SERVER_TIME_OUT);
                action_result = null;
                yield break;
            }

            yield return null;
        }

        if (!string.IsNullOrEmpty(www_image.error))
        {
            www_image.Dispose();
            action_result(null, RESULT.SERVER_NOT_FOUND);
            action_result = null;
            yield break;
        }

        // The caller gets the sprite before the bytes are saved, and a failed save does not change
        // the reported result.
        action_result(www_image.texture.toSprite(), RESULT.SUCESS);
        action_result = null;

        SaveHere(filepath, www_image.bytes);
        www_image.Dispose();
    }

    private bool SaveHere(string filepath, byte[] data)
    {
        // Writes at the same relative path under persistentDataPath. It creates the parent folder
        // if needed, overwrites any existing file and returns false on a write exception.
        string path = Application.persistentDataPath.Path_Combine(filepath);

        FileStream fileStream = null;

        if (!Directory.GetParent(path).Exists)
        {
            Directory.GetParent(path).Create();
        }

        using (fileStream = new FileStream(path, FileMode.Create))
        {
            try
            {
                fileStream.Seek(0, SeekOrigin.Begin);
                fileStream.Write(data, 0, data.Length);
            }
            catch (System.IO.IOException ex)
            {
                Debug.Log("File.IOException : " + filepath);
                return false;
            }
            catch(Exception e)
            {
                Debug.Log("File.Exception : " + filepath);
                return false;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Flush();
                    fileStream.Close();
                }
            }
        }

        Debug.Log("ImageDownloader.SaveHere() path : " + path + " : Save complete.");
        return true;
    }

    /// <summary>
    /// Result codes sent with the sprite, which is null on every path that does not report SUCESS.
    /// </summary>
    public enum RESULT
    {
        SUCESS, //성공
        FAILED, //실패
        IS_WORKING, //다른일하는중
        SERVER_TIME_OUT, //서버 문제,
        SERVER_NOT_FOUND,   //서버에 파일이 없다.
        LOCAL_NOT_FOUND,    //로컬에 파일이 없다.
    }
}
