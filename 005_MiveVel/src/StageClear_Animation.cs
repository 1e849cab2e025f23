/*
 * Reveals the star and key of the stage-clear animation. When Bridge_PuzzleData.ReGame is set,
 * neither appears; Show_Star instead moves the SD to the horizontal centre and hides both effects.
 */
using UnityEngine;

using Petito_Share;

public class StageClear_Animation : MonoBehaviour
{
    public GameObject Star;
    public GameObject Key;

    public GameObject FX_Star;
    public GameObject FX_Key;

    public Transform SD;

    public void Show_Star()
    {
        Debug.Log("@@ Show_Star");
        if (!Bridge_PuzzleData.ReGame)
        {
            Star.SetActive(true);
        }
        else
        {
            SD.localPosition = new Vector3(0, SD.localPosition.y, 0);

            FX_Star.SetActive(false);
            FX_Key.SetActive(false);
        }
    }

    public void Show_Key()
    {
        Debug.Log("@@ Show_Key");
        if (!Bridge_PuzzleData.ReGame)
        {
            Key.SetActive(true);
        }
    }
}
