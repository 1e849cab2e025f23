/*
 * Fills one sale slot from the Shop table row with the given uid: the displayed price, an origin
 * price of twice the stored price, and the first reward's icon. The GameObject is renamed to the
 * uid, which SaleItems_UI.OnClick_Purchase parses back.
 */
using OwlLibForUnity.EventUtil;

using UnityEngine;
using UnityEngine.UI;


using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ShareFormat;

public class SaleItemUnit : MonoBehaviour
{
    public Image Item;
    public Text Price;
    public Text Price_Origin;

    public GameObject Exist;

    public void SetUid(int uid)
    {
        name = uid.ToString();

        // If no row matches, the price texts keep their previous values.
        var query = string.Format("select * from Shop where uid = {0}", uid);
        var q = DBManager.Instance.GET_data(query);

        if (q.Step())
        {
            Price.text = q.GetString("price_display");
            Price_Origin.text = (q.GetInteger("price")*2).ToString();
        }

        q.Release();

        // Only the first reward of the product decides the icon.
        var item = IapManager.Instance.GetRewardList(uid)[0];
        
            var iconName = DB.Get_ItemIconName(item.RewardType, item.ItemType);
            Item.sprite = Utils.SpriteAtlas.GetSprite("Icon", iconName);
    }


    public void SetAlreadyPurchased(bool already)
    {
        Exist.SetActive(already);
    }
}
