/*
 * Supplies callers with the list of enabled character uids and a flag saying the voice list is
 * ready, answering at once when no loading is in progress. WorkLoop is a per-frame state machine
 * that requests the user voice list and then the user character list. It moves on only when each
 * reply reports success. When it reaches Done, it answers any callbacks stored in the meantime.
 * Current_job is the shared state, and Work means a request is pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using OwlLibForUnity.EventUtil;
using static Bridge_UserData;
using UnityEngine;

using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class MandManager_CL : CL_Component_Base {
    public class IsUsing_VoiceList : EventCommandObject<IsUsing_VoiceList> {
        public Action<bool> action_result;
        public IsUsing_VoiceList(Action<bool> _action) {
            action_result = _action;
        }
    }
    public class Get_MandList : EventCommandObject<Get_MandList> {
        public Action<List<int>> action;
        public Get_MandList(Action<List<int>> _action) {
            action = _action;
        }
    }

    private Action<List<int>> action_mandList;
    private Action<bool> action_voiceList;

    public override void Handle_Regist(EventCommunicator communicator) {
        communicator.Regist<Get_MandList>(Handle);
        communicator.Regist<IsUsing_VoiceList>(Handle);
    }
    public override void Handle_Dispose(EventCommunicator communicator) {
        communicator.UnRegist<Get_MandList>(Handle);
        communicator.UnRegist<IsUsing_VoiceList>(Handle);
    }



    private void Handle(IsUsing_VoiceList command) {
        action_voiceList = command.action_result;
        // While loading is in progress, the callback is only stored, and SendMessageDatasReady
        // answers it later.
        if (Current_job == Work_Proccess.Done) {
            command.action_result(true);
        }
    }
    private void Handle(Get_MandList command) {
        Debug.Log("Get_MandList " + Current_job);
        action_mandList = command.action;
        if (Current_job == Work_Proccess.Done) {
            SendMandList();
        }
    }

    /// <summary>
    /// Starts at Done, so commands are answered immediately until WorkLoop runs.
    /// </summary>
    private Work_Proccess Current_job = Work_Proccess.Done;
    private IEnumerator WorkLoop() {
        Current_job = Work_Proccess.Voice;
        while (Current_job != Work_Proccess.Done) {
            switch (Current_job) {
                case Work_Proccess.Voice:
                    // Set to Work before sending, so later frames wait instead of resending; the
                    // success callback then moves the state on.
                    Current_job = Work_Proccess.Work;
                    ExecuteCommand_CL(new GetUserVoiceList(GetUserVoiceList_HandleAction));
                    break;
                case Work_Proccess.Mands:
                    Current_job = Work_Proccess.Work;
                    ExecuteCommand_CL(new GetUserCharacterList(GetUserMandList_HandleAction));
                    break;
            }
            yield return null;
        }
        // Callbacks stored by earlier commands are invoked here too, because neither field is
        // cleared after use.
        SendMessageDatasReady();
    }
    private void SendMessageDatasReady() {
        Debug.Log("SendMessageDatasReady");
        if (action_voiceList != null)
            action_voiceList(true);
        if (action_mandList != null)
            SendMandList();
    }
    private void SendMandList() {
        Debug.Log("SendMandList");
        List<int> mand_list = new List<int>();
        // Collects the uid of each character_list row whose character_enable is above 0, in the
        // order the query returns them.
        var q = DBManager.Instance.GET_data("select * from character_list where character_enable > 0");
        while (q.Step()) {
            mand_list.Add(q.GetInteger("uid"));
        }
        q.Release();
        action_mandList(mand_list);
    }

    private enum Work_Proccess {
        Work, Voice, Mands, Done
    }
    /// <summary>
    /// Only a successful reply advances the state; otherwise it stays at Work.
    /// </summary>
    private void GetUserVoiceList_HandleAction(bool IsSuccess, int resultNumber) {
        Debug.Log("GetUserVoiceList_HandleAction 1");
        if (IsSuccess) {
            Current_job = Work_Proccess.Mands;
        }
    }
    private void GetUserMandList_HandleAction(bool IsSuccess, int resultNumber) {
        Debug.Log("GetUserMandList_HandleAction 1");
        if (IsSuccess) {
            Current_job = Work_Proccess.Done;
        }
    }
}
