/*
 * Shows the daily reward button once the daily reward timer runs out, and lets other code
 * reschedule or toggle that button through two event commands. Registration subscribes both
 * commands and starts the countdown from the seconds left on
 * TimeItemInfo.DailyReward_Available_Timer. A ReserveDailyRewardIcon command restarts the same
 * countdown from the current timer value. SetActiveDailyRewardIcon shows or hides the button at
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OwlLibForUnity.EventUtil;

public class Menues_UI : UI_Component_Base
{ 
	public GameObject btn_DailyReard;

	public override void Handle_Regist (EventCommunicator communicator)
	{
		communicator.Regist<ReserveDailyRewardIcon> (Handle);
		communicator.Regist<SetActiveDailyRewardIcon> (Handle);

		// Any pending countdown is stopped by name first, so only one is waiting; a timer already
		// in the past gives a negative wait and the button shows almost at once.
		StopCoroutine ("co_ShowDailyRewardIcon");
		double t = (TimeItemInfo.DailyReward_Available_Timer - System.DateTime.Now).TotalSeconds;
		StartCoroutine ("co_ShowDailyRewardIcon", t);
	}

	public override void Handle_Dispose (EventCommunicator communicator)
	{
		communicator.UnRegist<ReserveDailyRewardIcon> (Handle);
		communicator.UnRegist<SetActiveDailyRewardIcon> (Handle);
	}

    public override void OnClick_Close ()
    {
    }

    #region Comand ----------
    public void Handle(ReserveDailyRewardIcon command) {
		// Same stop-then-restart as at registration, so a changed timer takes over from the old
		// countdown.
		StopCoroutine ("co_ShowDailyRewardIcon");
		double t = (TimeItemInfo.DailyReward_Available_Timer - System.DateTime.Now).TotalSeconds;
		StartCoroutine ("co_ShowDailyRewardIcon", t);
	}
	public void Handle(SetActiveDailyRewardIcon command) {
		btn_DailyReard.SetActive (command.active);
	}
    #endregion
    #region Coroutine ----------
    /// <summary>
    /// The double is cast to float for WaitForSeconds; nothing here hides the button again.
    /// </summary>
    IEnumerator co_ShowDailyRewardIcon(double seconds) {
		yield return new WaitForSeconds ((float)seconds);
		btn_DailyReard.SetActive (true);
	}

	#endregion

	public class ReserveDailyRewardIcon : EventCommandObject<ReserveDailyRewardIcon> {
	
	}
	public class SetActiveDailyRewardIcon : EventCommandObject<SetActiveDailyRewardIcon> {
		public bool active;
		public SetActiveDailyRewardIcon(bool active) {
			this.active = active;
		}
	}

}
