/*
 * Fetches the server clock. Reset stores a callback and sends a ServerTimeRequest through
 * HttpManager; the response or failure handler then stores a time and reports success or failure
 * to that callback. Only the latest callback is kept, since each Reset overwrites Action_return.
 */
using ShareLib.Network.Http;
using System;
using UnityEngine;

public class Server_Timer : MonoBehaviour
{
    public DateTime Server_Time;
    public TimeSpan Server_TimeZone;

    public Action<bool> Action_return;

    public void Start()
    {
        Debug.Log("Server_Timer : Start()");
    }

    public void Reset(Action<bool> action)
    {
        Action_return = action;
        Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest packet = new Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest();

        // Value from 0 to 9999, as the int Random.Range excludes 10000.
        packet.RandomValue = UnityEngine.Random.Range(0, 10000);

        HttpManager.Instance.RunRequest_Normal<Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest, Petito_Share.ClientServerPacket.ToClient.ServerTimeResponse>(packet,
            Succ_Connection, Fail_Connection);
    }

    void Succ_Connection(Petito_Share.ClientServerPacket.ToClient.ServerTimeResponse response, Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest request)
    {
        // Only SUCCESS updates both fields and reports true. The listed error numbers fall into
        // default together with every other result, which hands the number to ErrorSupport and
        // reports false.
        switch (response.ResultNumber)
        {
            case (int)TalraDor.ErrorNumbers.SUCCESS:
                Server_Time = response.ServerUtcDatetime;
                Server_TimeZone = response.TimezoneAdjustInMins;

                Debug.Log("Server_Timer.Server_Time : " + Server_Time.ToString());
                Debug.Log("Server_Timer.Server_TimeZone : " + Server_TimeZone.ToString());
                if (Action_return != null)
                {
                    Action_return(true);
                }
                break;
            case (int)TalraDor.ErrorNumbers.NOT_SUPPORT_CONTENT_VERSION:
            case (int)TalraDor.ErrorNumbers.NOT_SUPPORT_SHARE_LOGIC_VERSION:
            case (int)TalraDor.ErrorNumbers.OTHER_DEVICE_LOGGED_IN:
            case (int)TalraDor.ErrorNumbers.UNKOWN_EXCEPTION:
            case (int)TalraDor.ErrorNumbers.SQL_UNKNOWN_FAILED:
            default:
                HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                if (Action_return != null)
                {
                    Action_return(false);
                }
                break;
        }
    }

    void Fail_Connection(HttpRequesterBase.ResponseState state, string message)
    {
        Debug.Log("Fail_Connection : " + message);
        // On a transport failure, Server_Time falls back to the device's local DateTime.Now rather
        // than a UTC value, and Server_TimeZone keeps its previous value.
        Server_Time = DateTime.Now;

        if (Action_return != null)
        {
            Action_return(false);
        }
    }
}
