/*
 * Spins a UI element while IsInfinite is true, and restarts its coroutine whenever the object is
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rotation : MonoBehaviour 
{
    RectTransform target;
	public bool IsInfinite;
	public Vector3 Rotation_ValuePerSecond;
	public bool ByConstantValue;
	public float Constant_time = 0.2f;
    public bool Enable_InitRotations;

    void Awake()
    {
        target = GetComponent<RectTransform>();

        if (target == null)
        {
            Debug.LogError(string.Format("Rotation ({0}) : This Object not contains target(RectTransform).", name));
        }

        StartCoroutine("Anim");
    }

    void OnEnable()
    {
        if (Enable_InitRotations)
            target.localEulerAngles = Vector3.zero;
        
        StopCoroutine("Anim");
        StartCoroutine("Anim");
    }

    /// <summary>
    /// With ByConstantValue set, the full vector is applied every Constant_time seconds: (0,0,90)
    /// at 0.2 gives 90° steps, about 450° per second. Otherwise the vector is a per-second rate
    /// scaled by deltaTime. IsInfinite is read on each pass, so clearing it ends the coroutine.
    /// </summary>
    IEnumerator Anim()
    {
        if (ByConstantValue)
        {
            while (IsInfinite)
            {
                target.Rotate(Rotation_ValuePerSecond);
                yield return new WaitForSeconds(Constant_time);
            }
        }
        else
        {
            while (IsInfinite)
            {
                target.Rotate(Rotation_ValuePerSecond * Time.deltaTime);
                yield return null;
            }
        }
    }
}
