/*
 * Rolls a random consumable item when the object starts and shows its icon. When clicked while the
 * board is idle, it plays an effect and sound, then after one second grants one of that item and
 * hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Petito_Share;

public class LuckyBonus : MonoBehaviour
{
    public Image Item;
    int itemType = 0;

    // Start is called before the first frame update
    void Start()
    {
        // With integer bounds the roll is a whole number from 0 to 99, so type 1 comes up 45% of
        // the time, type 2 45% and type 3 10%; e.g. 72 fails the check against 45 and passes the
        // one against 90, giving type 2.
        float rand = UnityEngine.Random.Range(0, 100);

        if (rand < 45)
        {
            itemType = 1;
        }
        else if (rand < 90)
        {
            itemType = 2;
        }
        else
        {
            itemType = 3;
        }

        string img = string.Empty;

        switch (itemType)
        {
            case 1:
                img = "icon_item1";
                break;
            case 2:
                img = "icon_item2";
                break;
            case 3:
                img = "icon_item3";
                break;
        }

        Item.sprite = Utils.SpriteAtlas.GetSprite("Icon", img);
    }

    public void Change_Item(int type)
    {
    }

    public void OnClick_LuckyBonus()
    {
        if (BoardData.State == BoardState.IDLE)
        {
            //퍼즐 연출 (말풍선)
            FXPlayer.Instance.Show(UIFxType.LUCKY);
            SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Lucky);

            StartCoroutine(Co_Lucky());
        }
    }

    IEnumerator Co_Lucky()
    {
        yield return new WaitForSeconds(1);

        Petito_Enum.ConsumableItemTypes type = itemType == 1 ? Petito_Enum.ConsumableItemTypes.STRAIGHT_LINE :
                                                  itemType == 2 ? Petito_Enum.ConsumableItemTypes.RANGE : Petito_Enum.ConsumableItemTypes.CHOICE;

        Bridge_PuzzleData.SetPuzzleItem_ConsumeList(type, 1);

        // Runs after the item has been added to the consume list; the object is then deactivated
        // so it stops taking clicks.
        BlockBoard.Instance.SetOutItem();
       
        this.gameObject.SetActive(false);
    }
}
