/*
 * Holds one album page's illustration. Set_Texture is the callback that IllustAlbum_Scroll_UI
 * hands to ImageDownloader; it fits the sprite to the page width, or to the height when the width
 * ratio is above Const.Max_DisplayRatio. ShareView_On and ShareView_Off fade this page's images
 * and then call the same method on the next sibling, so one call reaches every later page.
 * OnDestroy destroys the image's texture along with the page.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class IllustAlbum_Item : MonoBehaviour
{
    FadeInOut FadeColor;
    [SerializeField]
    public Image Image_illust;
    [SerializeField]
    public Image[] ShareView_Fades;

    public IllustAlbum_Item() { }

    public void Set_Texture(Sprite sprite, ImageDownloader.RESULT result)
    {
        // Only SUCESS is handled; any other result leaves the image unchanged.
        switch (result)
        {
            case ImageDownloader.RESULT.SUCESS:
                var rect = GetComponent<RectTransform>().sizeDelta;
                // A page 720 wide with a sprite 1440 wide gives 0.5, which halves the native-size
                // image.
                var aspec = rect.x / sprite.rect.width;
                Debug.Log("Set_Texture : " + sprite.rect.ToString() + ", ogirin : " + rect.ToString() + " , aspec : " + aspec.ToString());
                if (aspec > Const.Max_DisplayRatio)
                {
                    aspec = rect.y / sprite.rect.height;
                }
                Image_illust.sprite = sprite;
                Image_illust.SetNativeSize();
                // Multiplies the existing scale, so a second call on the same item compounds the
                // factor.
                Image_illust.transform.localScale = Image_illust.transform.localScale * aspec;
                break;
        }
    }

    public void ShareView_On()
    {
        foreach (var image in ShareView_Fades)
        {
            image.DOFade(0, Const.Default_Animation_Time);
        }

        // Recursion stops at the last child of the parent.
        if (transform.GetSiblingIndex() < transform.parent.childCount - 1)
        {
            transform.parent.GetChild(transform.GetSiblingIndex() + 1).GetComponentInChildren<IllustAlbum_Item>().ShareView_On();
        }
    }

    public void ShareView_Off()
    {
        foreach (var image in ShareView_Fades)
        {
            image.DOFade(1, Const.Default_Animation_Time);
        }

        if (transform.GetSiblingIndex() < transform.parent.childCount - 1)
        {
            transform.parent.GetChild(transform.GetSiblingIndex() + 1).GetComponentInChildren<IllustAlbum_Item>().ShareView_Off();
        }
    }

    public void OnDestroy()
    {
        if(Image_illust.mainTexture != null)
        {
            Destroy(Image_illust.mainTexture);
        }
    }
}
