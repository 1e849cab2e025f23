/*
 * Keeps static timers for daily rewards, heart regeneration and limited offers. Assigning the
 * daily-reward or heart timer also keeps the local reminders in step, and reading the heart timer
 * credits hearts earned while away.
 */
using System;

public class TimeItemInfo
{
	public static DateTime DailyReward_Available_Timer
	{
		get
		{
			return TimeItemInfo.dailyreward_available_timer;
		}
		set
		{
			TimeItemInfo.dailyreward_available_timer = value;
			UnityEngine.Debug.Log("seconds to daily reward : " + (TimeItemInfo.dailyreward_available_timer - DateTime.Now));
			// The cast drops fractional seconds. A reward that is already due gives zero or less,
			// which clears the reminder.
			int num = (int)(TimeItemInfo.dailyreward_available_timer - DateTime.Now).TotalSeconds;
			UnityEngine.Debug.Log("seconds to daily reward : " + num);
			if (num > 0)
			{
				Utils.Notification.SetNotification_Daily(num);
				return;
			}
			Utils.Notification.ClearNotification_Daily();
		}
	}

	public static DateTime User_Heart_Generate_Timer
	{
		get
		{
			// Each elapsed restore period moves the timer forward one period and adds a heart
			// while below the cap, so the returned time is always in the future.
			while (TimeItemInfo.user_heart_generate_timer <= DateTime.Now)
			{
				TimeItemInfo.user_heart_generate_timer = TimeItemInfo.user_heart_generate_timer.AddSeconds((double)Const.Default_Heart_Restore_Sec);
				if (UserInfo.Consumer_Heart < Const.Default_Heart_MaxCount)
				{
					UserInfo.Consumer_Heart++;
				}
			}
			return TimeItemInfo.user_heart_generate_timer;
		}
		set
		{
			TimeItemInfo.user_heart_generate_timer = value;
			UnityEngine.Debug.Log("seconds to max heart : " + (TimeItemInfo.user_heart_generate_timer - DateTime.Now));
			if (UserInfo.Consumer_Heart < Const.Default_Heart_MaxCount)
			{
				int num = (int)(TimeItemInfo.user_heart_generate_timer - DateTime.Now).TotalSeconds;
				// Time until hearts are full is the wait for the next heart plus 1800 seconds for
				// each further heart. For example, 3 of 5 hearts with 600 s left gives 600 + 1800
				// = 2400.
				num += 1800 * (Const.Default_Heart_MaxCount - UserInfo.Consumer_Heart - 1);
				UnityEngine.Debug.Log("seconds to max heart : " + num);
				Utils.Notification.SetNotification_Heart(num);
				return;
			}
			Utils.Notification.ClearNotification_Heart();
		}
	}

	public static DateTime dailyreward_available_timer;

	public static DateTime Limitless_Heart_Expire_Timer;

	public static DateTime Reward_Heart_Available_Timer;

	private static DateTime user_heart_generate_timer;

	public static DateTime TimeLimit_Purchase_Timer;

	public static int TimeLimit_Purchase_Id;
}
