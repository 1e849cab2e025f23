/*
 * Shows a coupon popup as soon as it is registered. On confirm, an empty field goes straight to
 * the invalid-number message. Otherwise a serial verification command is sent to the client
 * manager, and its boolean result chooses between a confirmation that closes the popup and a retry
 * prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using OwlLibForUnity.EventUtil;

public class Coupon_UI : UI_Component_PopUp
{
    public InputField Input_Coupon;

    public override void Handle_Regist(EventCommunicator communicator)
    {
        Show_Window();
    }

    public override void Handle_Dispose(EventCommunicator communicator) { }

    public void OnClick_Coupon_Confirm()
    {
        // Empty input never reaches verification and only plays the fail sound and message.
        if (string.IsNullOrEmpty(Input_Coupon.text))
        {
            InValid_CouponNumber();
            return;
        }

        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        LobbyManager_CL.Verification_Coupon_Serial com =
            new LobbyManager_CL.Verification_Coupon_Serial(Verification_Coupon_Result);
        ExecuteCommand_CL(com);
    }

    /// <summary>
    /// Callback handed to the verification command, so it runs whenever the client side reports
    /// back.
    /// </summary>
    void Verification_Coupon_Result(bool IsSuccess)
    {
        if (IsSuccess)
        {
            SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
            DataBox.Message_NoneTitle(DB.Get_DBText(68),
                                      () => { OnClick_Close(); });
        }
        else
        {
            SoundManager.instance.Effect_Play(SoundManager.SE_.Fail);
            DataBox.Message_TryAgain();
        }
    }

    public void InValid_CouponNumber()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Fail);
        // The message callback clears the field so the next entry starts empty.
        DataBox.Message_NoneTitle(DB.Get_DBText(67),
            () => { Input_Coupon.text = string.Empty; });
    }
}
