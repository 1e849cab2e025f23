/*
 * Filters UI raycasts by the pixel under the pointer. The point is converted into the image's
 * rect, mapped to a texel of the sprite texture and accepted only if that texel's alpha is above
 * 0.5. The texture must be readable; otherwise the component destroys itself on the first check.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
///  sprite의 투명도를 인식하여 해당 오브젝트를 통과되도록 hit test를 하위오브젝트에게 넘겨주는 역활을 하는 클래스.
/// </summary>
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
public class RaycastMask : MonoBehaviour, ICanvasRaycastFilter
{
    #region Functions (Unity)
    void Start()
    {
        _image = GetComponent<Image>();
    }

    #endregion


    #region Functions (private)

    #region ICanvasRaycastFilter
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // The sprite is read on every test, so a changed sprite takes effect at once.
        _sprite = _image.sprite;

        RectTransform t = transform as RectTransform;
        Vector2 localPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, sp, eventCamera, out localPos);
        // Measures the point from the rect's bottom-left corner: with pivot 0.5 and width 200,
        // local x of -100 becomes 0.
        Vector2 p = new Vector2(localPos.x + t.pivot.x * t.rect.width, localPos.y + t.pivot.y * t.rect.height);
        Rect spriteRect = _sprite.textureRect, r = t.rect;
        int x = 0, y = 0;
        switch (_image.type)
        {
            // Borders map one to one in pixels and the middle scales. With a rect width of 300,
            // side borders of 20 and a 100-pixel sprite, x 150 maps to 20 + 130/260 × 60 = 50
            // texels in.
            case Image.Type.Sliced:

                Vector4 border = _sprite.border;
                if (p.x < border.x)
                    x = Mathf.FloorToInt(spriteRect.x + p.x);
                else if (p.x > r.width - border.z)
                    x = Mathf.FloorToInt(spriteRect.x + spriteRect.width - (r.width - p.x));
                else
                    x = Mathf.FloorToInt(spriteRect.x + border.x + (p.x - border.x) / (r.width - border.x - border.z) * (spriteRect.width - border.x - border.z));

                if (p.y < border.y)
                    y = Mathf.FloorToInt(spriteRect.y + p.y);
                else if (p.y > r.height - border.w)
                    y = Mathf.FloorToInt(spriteRect.y + spriteRect.height - (r.height - p.y));
                else
                    y = Mathf.FloorToInt(spriteRect.y + border.y + (p.y - border.y) / (r.height - border.y - border.w) * (spriteRect.height - border.y - border.w));
                break;

            default:
                // Simple images scale the point proportionally across the whole texture rect.
                x = Mathf.FloorToInt(spriteRect.x + spriteRect.width * p.x / r.width);
                y = Mathf.FloorToInt(spriteRect.y + spriteRect.height * p.y / r.height);
                break;
        }
        try
        {
            Color raster = _sprite.texture.GetPixel(x, y);
            return raster.a > 0.5f;
        }
        catch (UnityException e)
        {
            Debug.LogError("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'");
            Destroy(this);

            return false;
        }
    }

    #endregion


    #endregion


    #region Variables (private)
    Image _image;
    Sprite _sprite;

    bool IsTouch = false;
    #endregion
}
