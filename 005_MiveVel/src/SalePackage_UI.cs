/*
 * Shows a sale-package popup. On Start it looks up the package's shop row through the time-limit
 * table, downloads its banner from the server, and only then shows the window. The download runs
 * as a coroutine, and its callback sets the sprite, records whether a texture was obtained and
 * calls Show_Window even when the download failed. OnDestroy frees that texture. Purchasing goes
 * through IapManager; a successful result stores the purchase time in TimeItemInfo and closes the
 * popup.
 */
using static Shop_CL;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SalePackage_UI : UI_Component_PopUp
{
    public Shop_data data;
    public Image img;
    /// <summary>
    /// Set true only when a download produced a sprite. It keeps LoadImage from starting a second
    /// download, and it tells OnDestroy that img holds a texture this popup created and must
    /// destroy.
    /// </summary>
    bool ImageLoaded;





    #region 기본 설정

    public override void Start()
    {
        base.Start();

        // 객체 초기 설정
        Canvas _canvas = this.GetComponent<Canvas>();
        if (_canvas != null)
        {
            _canvas.renderMode = RenderMode.ScreenSpaceCamera;
            _canvas.worldCamera = Camera.main;
            _canvas.sortingLayerName = "UI_2";
        }

        //Query를 통해 DB에서 데이터 가져옴
        int uid = 0;
        // If the query returns no row, uid stays 0 and Get_ShopData is called with 0.
        string query = string.Format("select * from Shop_TimeLimit where shop_uid = {0}", TimeItemInfo.TimeLimit_Purchase_Id);
        SQLiteQuery qr = DBManager.Instance.GET_data(query);
        if (qr.Step())
        {
            uid = qr.GetInteger("shop_uid");
        }
        qr.Release();

        data = DB.Get_ShopData(uid);
        LoadImage();
    }
    
    public void LoadImage()
    {
        Debug.Log("LoadImage " + data.Shop_type); 
        // Only the SalePackage type loads anything. For any other type no download starts, so
        // Show_Window is never reached from here.
        switch (data.Shop_type)
        {
            case Const.ShopType.SalePackage:

                if (ImageLoaded) { return; }
                img.sprite = null;
                StartCoroutine(GetImage((spr) => { 
                    img.color = Color.white;
                    img.sprite = spr; 
                    img.SetNativeSize();
                    // Show_Window runs on failure too, leaving a white image with no sprite.
                    ImageLoaded = spr != null;
                    Show_Window();
                    Debug.Log("ImageLoaded");
                    }, data.file_name));
                break;
        }
    }

    IEnumerator GetImage(Action<Sprite> action_result, string filename)
    {
        string url = DataBox.url_Server_Localizing.Path_Combine("Banner/" + filename + ".png");
        // Appends "?key=" and a random value padded to four digits (42 becomes 0042), so repeated
        // requests use different URLs.
        url = string.Format("{0}{1}{2:D4}", url, "?key=", UnityEngine.Random.Range(0, 10000));
        Debug.Log(url);

        float timer = 0f;
        WWW www_image = new WWW(url);

        // Polls once per frame until the request finishes or reports an error. timer sums
        // Time.deltaTime, and once it passes 10 seconds the request is disposed and the callback
        // receives null.
        while (!www_image.isDone && string.IsNullOrEmpty(www_image.error) == true)
        {
            timer += Time.deltaTime;
            if (timer > 10f)
            {
                www_image.Dispose();
                action_result(null);
                yield break;
            }
            yield return null;
        }

        if (string.IsNullOrEmpty(www_image.error) == false)
        {
            www_image.Dispose();
            action_result(null);
            yield break;
        }
        // The callback runs before Dispose, so the sprite is built while the request still exists.
        action_result(www_image.texture.toSprite());
        www_image.Dispose();

    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        if (ImageLoaded)
        {
           Destroy(img.mainTexture);
        }

    }

    #endregion
    #region Click_Event

    /// <summary>
    /// 구매.
    /// </summary>
    public void OnClick_Purchase()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        Debug.Log("OnClick_Purchase");        
        IapManager.Instance.Purchase(data.uid, Result_Buy_Item);
    }
    public void Result_Buy_Item(bool result)
    {
        Debug.Log("Result_Buy_Item : " + result);

        if (result == false)
        {
            DataBox.Message_Toast(DB.Get_DBText(158));
            SoundManager.instance.Effect_Play(SoundManager.SE_.Fail);
        }
        else
        {
            TimeItemInfo.TimeLimit_Purchase_Timer = DateTime.Now;
            DataBox.Message_Toast(DB.Get_DBText(44));
            SoundManager.instance.Effect_Play(SoundManager.SE_.Buy);
            OnClick_Close();            
        }
    }

    #endregion

    #region Handle & 이벤트 등록 관련
    public override void Handle_Regist(OwlLibForUnity.EventUtil.EventCommunicator communicator)
    {
    }

    public override void Handle_Dispose(OwlLibForUnity.EventUtil.EventCommunicator communicator)
    {
    }
    #endregion
}
