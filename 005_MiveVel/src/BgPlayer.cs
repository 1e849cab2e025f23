/*
 * Shows a story background sprite loaded by name from an asset bundle, and shows a frame object
 * while the component is enabled. The image turns black during a load. The load callback applies
 * the sprite only if no newer name arrived meanwhile. The name "-" just leaves the image black.
 */
using UnityEngine;
using UnityEngine.UI;

public class BgPlayer : MonoBehaviour
{
    public Image bg;
    public GameObject frame;
    string currentBg;
    bool loading;
    
    void OnEnable()
    {
        frame.SetActive(true);
    }

    void OnDisable()
    {
        frame.SetActive(false);
    }

    public void SetBackground(string bg)
    {
        Debug.Log("BgPlayer SetBackground : " + bg);


        // A repeated name is skipped, so reloading the same background needs a different name in
        // between.
        if (currentBg != bg)
        {
            currentBg = bg;

            if (bg.Equals("-"))
            {
                LoadedBackground(false);
            }
            else
            {
                string bgName = string.Format("storybg_{0}.unity3d", currentBg);

                this.bg.color = Color.black;

                // Because the callback compares against currentBg, a slow load for an older name
                // cannot replace a newer choice.
                AssetBundle_Manager.instance.LoadAssetBundle_OfName(ok => { if (currentBg == bg) LoadedBackground(ok); }, true, bgName);
            }
        }
        else Debug.Log("BgPlayer SetBackground : SAME");
    }

    void LoadedBackground(bool IsSuccess)
    {
        Debug.Log("BgPlayer LoadedBackground " + IsSuccess);

        if (IsSuccess)
        {
            this.bg.color = Color.white;
            string bgName = string.Format("storybg_{0}.unity3d", currentBg);
            bg.sprite = AssetBundle_Manager.instance.LoadAsset_Sprite(bgName, currentBg);
        }
        else
        {
            this.bg.color = Color.black;
        }
    }
}
