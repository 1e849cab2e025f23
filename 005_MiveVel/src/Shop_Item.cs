/*
 * Binds one shop entry's data to a list cell. Reset_ShopItem fills the texts, count display and
 * sale badge, rewires the button to send a Shop_UI.Buy_Item command through the UI communicator,
 * and loads the icon according to shop type. Cells are reused across refreshes, so old listeners
 * are cleared and a previously downloaded package texture is destroyed before a new one is
 * requested. OnDestroy frees the last downloaded texture.
 */
using UnityEngine;
using UnityEngine.UI;


public class Shop_Item : MonoBehaviour
{
    public Shop_CL.Shop_data data;
    public Button item_Button;

    public Image item_Icon;
    public Text Name;
    public Text Info;
    public Text Price_value;
    public GameObject count;
    public GameObject sale_Icon;

    /// <summary>
    /// True only while item_Icon shows a package banner that this cell downloaded, which this cell
    /// must destroy.
    /// </summary>
    bool ImageLoaded;

    #region 초기 세팅

    public static void Create_ShopItem (Transform _origin, Transform _parent)
    {
        Transform obj = Instantiate (_origin, Vector3.zero, Quaternion.identity);
        obj.SetParent (_parent);
        // SetParent keeps the world transform, so the clone's local scale is reset to one after
        // reparenting.
        obj.localScale = Vector3.one;
    }

    public void Reset_ShopItem(Shop_CL.Shop_data _data)
    {
        data = _data;
        this.gameObject.name = _data.uid.ToString();
        Name.text = data.name;
        Info.text = data.info;
        Price_value.text = data.price_display;

        if (sale_Icon != null)
        {
            sale_Icon.SetActive(data.sale);
        }

		//숫자 UI이미지 적용
        if (count.GetComponent<Custom_BitmapNumber>() != null)
        {
            count.GetComponent<Custom_BitmapNumber>().Set_Number(data.count);
        }
		//숫자 텍스트
        else if (count.GetComponent<Text>() != null)
        {
            count.GetComponent<Text>().text = data.count.ToString();
        }
        
        // Clearing first keeps a reused cell from also firing a purchase for the data it showed
        // earlier.
        item_Button.onClick.RemoveAllListeners();
        item_Button.onClick.AddListener(() =>
        {
			//통신
            Shop_UI.Buy_Item OEA = new Shop_UI.Buy_Item(this);
            DataBox.CL_handler.Get_UI_communicator().ExecuteCommand(OEA);
        });

        if (!this.gameObject.activeSelf)
            this.gameObject.SetActive(true);

        LoadImage();
    }

    public void LoadImage()
    {
        switch (data.Shop_type)
        {
			//하트 이미지 적용
            case Const.ShopType.Heart:
                // Count 3 shows only Icon_3 and count 5 shows only Icon_5; any other count hides
                // both.
                this.transform.Find("Icon_3").gameObject.SetActive(data.count == 3);
                this.transform.Find("Icon_5").gameObject.SetActive(data.count == 5);
                break;
			//별 이미지 적용
			case Const.ShopType.Star:
            //아이템 이미지 적용
			case Const.ShopType.Item:
                item_Icon.sprite = Utils.SpriteAtlas.GetSprite("Icon", data.file_name);
                item_Icon.SetNativeSize();
                break;
			//패키지 이미지 적용
			case Const.ShopType.Package:
                // Frees the texture from an earlier bind of this reused cell before the sprite is
                // dropped.
                if (ImageLoaded)
                { Destroy(item_Icon.mainTexture); ImageLoaded = false; }
                item_Icon.sprite = null;
                string path = DataBox.language_code + "/Banner/" + data.file_name + ".png";
                item_Icon.GetComponent<ImageDownloader>().Load_Image((spr, result) => 
                {
                    Debug.Log("ImageDownloader Load_Image : " + result);

                    // On any other result the sprite stays null.
                    if (result == ImageDownloader.RESULT.SUCESS)
                    {
                        item_Icon.color = Color.white;
                        item_Icon.sprite = spr;
                        item_Icon.SetNativeSize();
                        ImageLoaded = true;
                    }

                }, path);

                break;
        }
    }

    private void OnDestroy()
    {
        switch (data.Shop_type)
        {
            case Const.ShopType.Heart:
            case Const.ShopType.Star:
            case Const.ShopType.Item:
                break;
            case Const.ShopType.Package:
                if (ImageLoaded)
                {
                    Destroy(item_Icon.mainTexture);
                }
                break;
        }
    }

    #endregion
}
