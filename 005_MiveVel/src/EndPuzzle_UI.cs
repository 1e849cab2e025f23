/*
 * Popup shown at the end of a puzzle. On registration it moves its Canvas, when one is attached,
 * to screen-space-camera mode on the main camera and the UI_2 sorting layer, then opens the
 * window. Closing is left entirely to the base popup.
 */
using DG.Tweening;
using OwlLibForUnity.EventUtil;
using UnityEngine;
using UnityEngine.UI;
using static Petito_Share.Petito_Enum;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientServerPacket.ToClient;

public class EndPuzzle_UI : UI_Component_PopUp
{

    #region [1P] EventHandlers
    public override void Handle_Dispose(EventCommunicator communicator)
    {
    }

    public override void Handle_Regist(EventCommunicator communicator)
    {
        Canvas canvas = GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }

        Show_Window();
    }
    #endregion

    public override void OnClick_Close()
    {
        base.OnClick_Close();
    }
}
