/*
 * Central effects pool, reached through the static Instance, that shows one-shot effects at board
 * positions and then returns them for reuse. Each effect object moves from an IDLE child folder to
 * the matching WORKING folder while it plays, and back to IDLE after its animation time, parked
 * off screen and inactive. Normal effects are kept per BlockColor, and other effects are kept per
 * FXType under folders named after the enum value. It also drives the flying rainbow and block
 * sprites and UI effects found by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FXPlayer : MonoBehaviour
{
    public static FXPlayer Instance;

    /// <summary>
    /// Read by BlockFly when a flight starts.
    /// </summary>
    public float GlobalSpeed;

    public Camera PuzzleCamera;

    /// <summary>
    /// Indexed by the integer value of BlockColor and FXType, so list order must match the enum
    /// order, and a null entry means no effect for that value.
    /// </summary>
    public List<GameObject> NormalFxPrefabs;
    public List<GameObject> FxPrefabs;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowNormalFx(BlockColor color, Vector2 pos)
    {
        GameObject obj = GetFXObject(color);
        // Z of -1 keeps the effect in front of the board.
        obj.transform.position = new Vector3(pos.x, pos.y, -1);
        StartCoroutine(PlayAnimation(obj, color, GetAnimationTime(FXType.NORMAL)));
    }

    public void Show(FXType type, Vector2 pos, bool local = false)
    {
        switch (type)
        {
            case FXType.PLUS_ONE:
            case FXType.GET_STAR:
            case FXType.ALLRAINBOW:
            {
                GameObject obj = GetFXObject(type);
                
                if (local == false)
                    obj.transform.position = new Vector3(pos.x, pos.y, -1.0f);
                else
                    obj.transform.localPosition = new Vector3(pos.x, pos.y, -1.0f);

                StartCoroutine(PlayAnimation(obj, type, GetAnimationTime(type)));
            }
            break;
            case FXType.HAMMER:
            {
                GameObject obj = GetFXObject(type);
                obj.transform.position = new Vector3(pos.x, pos.y, -1);

                // Effects on the left half of the board are mirrored horizontally.
                if (pos.x < BoardData.X * 0.5f)
                {
                    obj.transform.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    obj.transform.localScale = Vector3.one;
                }

                StartCoroutine(PlayAnimation(obj, type, GetAnimationTime(type)));
            }
            break;
            default:
            {
                GameObject obj = GetFXObject(type);
                obj.transform.position = new Vector3(pos.x, pos.y, -1);
                StartCoroutine(PlayAnimation(obj, type, GetAnimationTime(type)));
            }
            break;
        }
    }

    public void Show(UIFxType type)
    {
        // UI effects are children of this object named exactly like the enum value. Each is turned
        // on and then turned off after two seconds.
        GameObject fx = transform.Find(type.ToString()).gameObject;
        StartCoroutine(DeActiveGameObject(fx, GetAnimationTime(type)));
        fx.SetActive(true);
    }

    public void RainbowFly(Brick pos, Brick target)
    {
        GameObject rainbow = GetFXObject(FXType.RAINBOW_FLY);
        rainbow.GetComponent<RainbowFly>().Move(pos, target, () =>
        {
            target.RefreshSprite();
        });
    }

    public void BlockFly(Brick start, Vector2 target, System.Action after)
    {
        GameObject block = GetFXObject(FXType.BLOCK_FLY);
        var fly = block.GetComponent<BlockFly>();
        fly.Set(start.Data.Color);
        fly.Move(start, target, ()=> {
            after();
        });
    }

    private GameObject GetFXObject(BlockColor color)
    {
        if (NormalFxPrefabs[(int)color] == null)
        {
            return null;
        }

        // Reuses the first idle child if there is one, and otherwise instantiates a new copy.
        // Either way the object ends up active under the WORKING folder for its colour.
        Transform fxSource = transform.Find("IDLE").Find("NORMAL").GetChild((int)color);

        if (fxSource.childCount > 0)
        {
            GameObject obj = fxSource.GetChild(0).gameObject;
            obj.SetActive(true);
            obj.transform.parent = transform.Find("WORKING").Find("NORMAL").GetChild((int)color);
            return obj;
        }

        GameObject create = GameObject.Instantiate(NormalFxPrefabs[(int)color]);
        create.SetActive(true);
        create.transform.parent = transform.Find("WORKING").Find("NORMAL").GetChild((int)color);
        return create;
    }

    private GameObject GetFXObject(FXType type)
    {
        if (FxPrefabs[(int)type] == null)
        {
            return null;
        }

        // Same pooling as the colour version, but folders are looked up by the FXType name.
        Transform fxSource = transform.Find("IDLE").Find(type.ToString());

        if (fxSource.childCount > 0)
        {
            GameObject obj = fxSource.GetChild(0).gameObject;
            obj.SetActive(true);
            obj.transform.parent = transform.Find("WORKING").Find(type.ToString());
            return obj;
        }

        GameObject create = GameObject.Instantiate(FxPrefabs[(int)type]);
        create.SetActive(true);
        create.transform.parent = transform.Find("WORKING").Find(type.ToString());
        return create;
    }

    private IEnumerator PlayAnimation(GameObject obj, BlockColor color, float waitTime)
    {
        Animator animator = obj.GetComponent<Animator>();

        if (animator != null)
        {
            animator.SetTrigger("Play");
        }

        yield return new WaitForSeconds(waitTime);

        // Moved far off screen before it is parked, so a pooled object never shows at its old
        // position.
        obj.transform.position = new Vector2(200, 200);

        Transform parent = transform.Find("IDLE").Find("NORMAL").GetChild((int)color);
        obj.gameObject.transform.parent = parent;

        obj.gameObject.SetActive(false);
    }

    private IEnumerator PlayAnimation(GameObject obj, FXType type, float waitTime)
    {
        Animator animator = obj.GetComponent<Animator>();

        if (animator != null)
        {
            animator.SetTrigger("Play");
        }

        // ALLRAINBOW shakes the camera for the first 1.4 seconds of its 3-second life, then waits
        // the remaining 1.6 seconds.
        if (type == FXType.ALLRAINBOW)
        {
            const float shakeTime = 1.4f;

            PuzzleCamera.GetComponent<Animator>().SetTrigger("shakeOn");

            yield return new WaitForSeconds(shakeTime);

            PuzzleCamera.GetComponent<Animator>().SetTrigger("shakeOff");

            yield return new WaitForSeconds(waitTime - shakeTime);
        }
        else
        {
            yield return new WaitForSeconds(waitTime);
        }

        obj.transform.position = new Vector2(200, 200);

        Transform parent = transform.Find("IDLE").Find(type.ToString());
        obj.gameObject.transform.parent = parent;

        obj.gameObject.SetActive(false);

    }

    private IEnumerator DeActiveGameObject(GameObject obj, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        obj.SetActive(false);
    }

    /// <summary>
    /// PLUS_ONE, GET_STAR and CAKE last 1 second, ALLRAINBOW lasts 3, and every other type lasts 2.
    /// </summary>
    private float GetAnimationTime(FXType type)
    {
        switch (type)
        {
            case FXType.PLUS_ONE:
            case FXType.GET_STAR:
            case FXType.CAKE:
                return 1;

            case FXType.ALLRAINBOW:
                return 3;
        }

        return 2;
    }
    private float GetAnimationTime(UIFxType type)
    {
        return 2.0f;
    }
}
