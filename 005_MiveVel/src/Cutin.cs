/*
 * Places, animates and styles one character portrait in a dialogue line. SetPosition takes two
 * slot indices, turns them into x coordinates from POSITIONS, starts the Move coroutine between
 * them and remembers the speech tail for the destination slot. SetHighlight then shows or hides
 * that remembered tail and forgets it, so SetPosition must run before SetHighlight for a tail to
 * appear. SetImage calls Reset first, which clears the highlight and any effect before a new
 * sprite loads, and SetFx adds tweened motion, an Animator trigger and a matching child object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Cutin : MonoBehaviour
{
    public Transform talk_tail_parent;
    public GameObject talk_tail;
    public RectTransform character_tr;
    public Image character;
    public Animator fx;

    readonly float CHARACTER_MOVE_SPEED = 5f;
    /// <summary>
    /// Slot x coordinates indexed by SetPosition's arguments, so they must be 0 to 4; for example,
    /// slot 1 gives x = -200.
    /// </summary>
    readonly float[] POSITIONS = new float[]
    {
        -700f, -200f, 0f, 200f, 700f
    };

    /// <summary>
    /// Only element 1 is read, as the landing anchored position of the jump effect.
    /// </summary>
    readonly Vector2[] POSITIONS_Jumping = new Vector2[]
    {
        Vector2.zero, new Vector2(0, -10)
    };

    /// <summary>
    /// Index 0 is the normal scale and index 1 the 10% larger highlighted scale.
    /// </summary>
    readonly Vector3[] SCALES_Highlight = new Vector3[]
    {
        new Vector3(1,1,1), new Vector3(1.1f, 1.1f, 1)
    };

    Vector2 from;
    Vector2 to;
    string currentImage;

    /// <summary>
    /// Eases toward the target by covering deltaTime*5 of the remaining gap each frame, about 8%
    /// per frame at 60 fps, and snaps to the target once within 0.1 units; y stays as it was when
    /// SetPosition ran.
    /// </summary>
    System.Collections.IEnumerator Move()
    {
        transform.localPosition = from;
        while (Vector2.Distance(transform.localPosition, to) > 0.1f)
        {
            transform.localPosition = Vector2.Lerp(transform.localPosition, to, Time.deltaTime * CHARACTER_MOVE_SPEED);
            yield return null;
        }
        transform.localPosition = to;
    }

    public void SetImage(string image)
    {
        Reset();

        // "-" means no character and null is what TalkPlayer passes for unused slots; either way
        // the slot is reset but keeps its old sprite.
        if (image == "-" || image == null)
        {
            return;
        }

        currentImage = image;
        character.sprite = AssetBundle_Manager.instance.LoadAsset_Sprite(Const.AssetBundles.Mand_SD, currentImage);
    }

    public void SetHighlight(bool highlight)
    {
        character.color = highlight? Color.white : Color.grey;

        if(highlight)
        {
            character_tr.DOScale(SCALES_Highlight[1], 0.25f);
            transform.SetAsLastSibling();
        }
        else
        {
            character_tr.DOScale(SCALES_Highlight[0], 0.25f);
        }

        if (talk_tail != null)
        {
            talk_tail.SetActive(highlight);
        }

        // Clearing the tail means each SetPosition toggles its tail once, and the
        // SetHighlight(false) inside Reset hides the previous line's tail before a new one is
        // chosen.
        talk_tail = null;
    }

    public void SetPosition(int from, int to)
    {
        this.from = new Vector2(POSITIONS[from], transform.localPosition.y);
        this.to = new Vector2(POSITIONS[to], transform.localPosition.y);
        StartCoroutine(Move());

        // The tail follows the destination slot, so talk_tail_parent needs a child for every slot
        // index used.
        talk_tail = talk_tail_parent.GetChild(to).gameObject;
    }

    public void SetFx(string fx)
    {
        switch(fx)
        {
            case "shake":
                character_tr.DOPunchPosition(Vector2.right * 10f, 1f, 10, 1f, false);
                break;
            case "jump":
                character_tr.DOJumpAnchorPos(POSITIONS_Jumping[1], 50, 1, 0.25f);
                break;
        }

        // Empty and "-" mean no effect; any other name fires the trigger, even names the switch
        // above ignores.
        if (!string.IsNullOrEmpty(fx) && !fx.Equals("-"))
        {
            this.fx.SetTrigger(fx);
        }

        // Only the child whose name equals fx stays active, so "-" switches every effect child
        // off.
        Transform p = this.fx.transform;
        for(int i = 0; i < p.childCount; i++)
        {
            GameObject child = p.GetChild(i).gameObject;
            child.SetActive(child.name.Equals(fx));
        }
    }

    /// <summary>
    /// Rebind returns the effect Animator to its default state before the highlight and effect are
    /// cleared.
    /// </summary>
    public void Reset()
    {
        fx.Rebind();
        SetHighlight(false);
        SetFx("-");
    }
}
