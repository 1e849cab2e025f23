/*
 * When RandomRotation is set, Start turns this object's RectTransform to a random Z angle from 0
 * to 359 degrees, since the int Random.Range excludes 360.
 */
using UnityEngine;

public class MaterialChanger : MonoBehaviour
{
    public Material Mat;
    public bool RandomRotation = false;


    void Start()
    {
        if (RandomRotation == true)
        {
            this.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));
        }
    }

}
