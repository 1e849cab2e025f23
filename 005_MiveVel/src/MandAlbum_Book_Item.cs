/*
 * One slot in the Mand album book. SetId reads the SD_Character row for the id and stores its
 * character uid. When the user has that SD unlocked, it loads the icon sprite from the Mand_Icon
 * asset bundle and shows the New badge if the id is in the user's new list. A click is passed to
 * Book.OnClick_Item, and only when that returns true does the slot play a sound and clear its new
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;
using OwlLibForUnity.EventUtil;

public class MandAlbum_Book_Item : MonoBehaviour
{
    public MandAlbum_Book_UI Book;
    public Image Icon;
    public GameObject New;

    int Id;
    int CharId;

    public void SetId(int id)
    {
        Id = id;

        SQLiteQuery query = DBManager.Instance.GET_data(string.Format("select * from SD_Character where uid = {0}", id));
        if (query.Step())
        {
            CharId = query.GetInteger("character_uid");
            if (UserInfo.User_SDs.IsEnable(id))
            {
                string name = string.Format("icon_{0}", query.GetString("asset_name"));
                Sprite assatSprite = AssetBundle_Manager.instance.LoadAsset_Sprite(Const.AssetBundles.Mand_Icon.GetDescription(), name);
                Icon.sprite = assatSprite;

                New.SetActive(UserInfo.Get_New_Sd().Contains(Id.ToString()));
            }
        }
        // Released whether or not a row was found.
        query.Release();
    }

    public void OnClick_Item()
    {
        if (!Book.OnClick_Item(CharId, Id)) return;

        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        UserInfo.Remove_New_Sd(Id.ToString());
        New.SetActive(false);
    }
}
