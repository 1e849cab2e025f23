/*
 * Lowers its RectTransform by 40 units at start on screens whose width-to-height ratio is below
 * 0.463; 1080 by 2340 gives about 0.4615 and is shifted.
 */
using UnityEngine;
using UnityEngine.UI;


public class NotchRocator : MonoBehaviour {

    // Use this for initialization
    void Start () {

        float ratio = (float)Screen.width / (float)Screen.height;

        //G20 ratio 0.4530820311t
        //S9  ratio 0.4627659574

        if (ratio < 0.463f)
        {
            Vector2 tempV = Vector2.zero ;
            tempV = this.GetComponent<RectTransform>().anchoredPosition;
            tempV.y -= 40;
            this.GetComponent<RectTransform>().anchoredPosition = tempV;
        }
    }
}
