/*
 * Turns a server error number from TalraDor.ErrorNumbers into the matching popup. Version and
 * login conflicts lead to update-scene or store prompts, the generic failures offer a retry, and
 * any other number shows a plain server error.
 */
using ShareLib.Network.Http;
using static Petito_Share.Petito_Enum;
using UnityEngine;
using ER = TalraDor.ErrorNumbers;

public class HttpManager_ErrorSupport : MonoBehaviour
{
    //Server Error 처리
    public void ExceptionProccess(int errorNo)
    {
        switch ((ER)errorNo)
        {
            case ER.NOT_SUPPORT_CONTENT_VERSION:
                DataBox.Message_Error_Goto_UpdateScene(27);
                break;
            case ER.NOT_SUPPORT_SHARE_LOGIC_VERSION:
                // Dismissing the DB text 18 message opens the store page for the current device.
                // Device types other than Android and iOS get no page.
                DataBox.Message_NoneTitle(DB.Get_DBText(18), () =>
                {
                    DeviceTypes type = DataBox.Get_DeviceCode();
                    if (type == DeviceTypes.ANDROID)
                    {
                        Application.OpenURL(DB.Get_DBSetting(Const.GameSetting_Key.Store_aos_product_page.GetDescription()));
                    }
                    else if (type == DeviceTypes.IOS)
                    {
                        Application.OpenURL(DB.Get_DBSetting(Const.GameSetting_Key.Store_ios_product_page.GetDescription()));
                    }
                });
                break;
            case ER.OTHER_DEVICE_LOGGED_IN:
                DataBox.Message_Error_Goto_UpdateScene(91);
                break;
            // The three generic failures share the retry prompt, which receives the raw error
            // number.
            case ER.UNKOWN_FAILED:
            case ER.UNKOWN_EXCEPTION:
            case ER.SQL_UNKNOWN_FAILED:
                DataBox.Message_ReTry(errorNo);
                break;
            default:
                DataBox.Message_Error_Server(errorNo);
                break;
        }
    }
}
