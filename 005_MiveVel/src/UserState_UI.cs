/*
 * Top status bar showing keys, stars and hearts, the heart refill or infinite heart timer, the max
 * and infinite heart marks, and a time-limited package button. Registration subscribes
 * RefreshHeart and ObserverManager's PropertyChanged, fills the labels and runs one heart refresh.
 * Menus_ValueChanged then redraws a label whenever its matching UserInfo value changes.
 * RefreshHeart turns on Heart_Timer_Updater when a timer is needed, and Print_Heart_Timer turns it
 * off at 5 or more hearts. UserStateDown and UserStateUp slide the bar through the Animator and
 * set the flag that lets timer printing run in the scene at build index 5.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using OwlLibForUnity.EventUtil;
using static Petito_Share.Petito_Enum;
using Petito_Share.ClientServerPacket.ShareFormat;

using MiveVel.Observer;

public class UserState_UI : UI_Component_Base
{
	public Transform HeartParent;

	// heart min sec : Heart_Timer_Updater.cs, Print_Heart_Timer()
	public Text Label_HeartTimer;
	public Custom_BitmapNumber Label_Heart;
	public Text Label_Key;
	public Text Label_Cash;

	public Image Heart_Limit; // 최대치 도달.
	public Image Heart_Limitless; // 무한하트 보유중.

	public GameObject Btn_TimePackage;
	public GameObject Text_TimePackage;

    /// <summary>
    /// True while the bar is in its down state. In the scene at build index 5, the heart timer is
    /// printed only while this is true.
    /// </summary>
    private bool ani;

	public override void Handle_Regist (EventCommunicator communicator)
    {
        Debug.Log("Handle_Regist");

        communicator.Regist<RefreshHeart> (Handle);
        // userinfo.cs 의 property 에 xml 으로 변화를 체크할 속성 값을 등록후에 사용할 수 있다.
        ObserverManager.instance.PropertyChanged += Menus_ValueChanged;

        Label_Key.text = UserInfo.Consumer_Key.ToString();
        Label_Cash.text = UserInfo.Consumer_Star.ToString();
        Label_Heart.Set_Number (UserInfo.Consumer_Heart);

        Print_Heart_Timer ();
        // Runs the heart refresh once at start, so the timer and marks match the current hearts.
        Handle (new RefreshHeart ());

		RefreshTimePackage ();
    }
	public override void Handle_Dispose (EventCommunicator communicator)
	{
		communicator.UnRegist<RefreshHeart> (Handle);
		// userinfo.cs 의 property 에 xml 으로 변화를 체크할 속성 값을 등록후에 사용할 수 있다.
		ObserverManager.instance.PropertyChanged -= Menus_ValueChanged;
	}

    #region Command ---
    private void Handle(RefreshHeart command) {
        // start coroutine
        if (UserInfo.Consumer_Heart < 5 
			|| TimeItemInfo.Limitless_Heart_Expire_Timer > DateTime.Now)
        {
            // The timer component is turned on below 5 hearts or while infinite hearts last (for
            // example, 3 hearts). It is never turned off here; Print_Heart_Timer does that.
            this.GetComponent<Heart_Timer_Updater>().enabled = true;
            Debug.Log ("StartCoroutine(\"Reset_Heart_Timer\")");
        }
		// activate/dactivate
		Heart_Limit.gameObject.SetActive (TimeItemInfo.Limitless_Heart_Expire_Timer <= System.DateTime.Now && UserInfo.Consumer_Heart >= 5);
		Heart_Limitless.gameObject.SetActive (TimeItemInfo.Limitless_Heart_Expire_Timer > System.DateTime.Now);
    }

    public void Menus_ValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // The property name must match a StaticID member exactly, or Enum.Parse throws; ids not
        // listed in the switch are ignored.
        StaticID changedID = (StaticID)Enum.Parse(typeof(StaticID), e.PropertyName);
        switch (changedID)
        {
            // 표현할 값이 변했다면 표현해야함
            case StaticID.CONSUMER_STAR://"Consumer_Star":
                {
                    Label_Cash.text = UserInfo.Consumer_Star.ToString();
                    break;
                }
            case StaticID.CONSUMER_KEY://"Consumer_Key":
                {
                    Label_Key.text = UserInfo.Consumer_Key.ToString();
                    break;
                }
            case StaticID.CONSUMER_HEART://CONSUMER_HEART:
                {
                    Label_Heart.Set_Number (UserInfo.Consumer_Heart);
                    break;
                }
        }
    }
    #endregion

    public void Print_Heart_Timer()
    {
		if (SceneManager.GetActiveScene().buildIndex == 5 && !ani) return;

		if (TimeItemInfo.Limitless_Heart_Expire_Timer > DateTime.Now)
        {
			Heart_Limit.gameObject.SetActive (false);
			Heart_Limitless.gameObject.SetActive (true);

			TimeSpan t_time = TimeSpan.FromSeconds((TimeItemInfo.Limitless_Heart_Expire_Timer - System.DateTime.Now).TotalSeconds);
			// Total hours are cast to int, so 26 hours left shows as 26:00:00 rather than
			// wrapping.
			string str_time = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)t_time.TotalHours, t_time.Minutes, t_time.Seconds);
			Label_HeartTimer.text = str_time;
			// 타이머 멈추고, 무한 이미지가 시간이 뜨고
			// 하트 는 최대치 도달이 무한하트로
            return;
        }
        if (UserInfo.Consumer_Heart >= 5)
        {
			// SetActive true , false
			Heart_Limit.gameObject.SetActive (true);
			Heart_Limitless.gameObject.SetActive (false);

            // At 5 or more hearts, the label shows DB text 89 and the timer component is turned
            // off.
            Label_HeartTimer.GetComponent<StringPrint_Component>().Reset_uid(89);

            this.GetComponent<Heart_Timer_Updater>().enabled = false;
            Debug.Log ("StopCoroutine(\"Reset_Heart_Timer\")");
            return;
        }
        else
        {
			// Only the Minutes and Seconds parts fill the DB 90 format string, which suits a
			// refill time under an hour.
			TimeSpan t_time = TimeSpan.FromSeconds((TimeItemInfo.User_Heart_Generate_Timer - System.DateTime.Now).TotalSeconds);
            string str_time = string.Format(DB.Get_DBText(90), t_time.Minutes, t_time.Seconds);
			// 00:00
			Label_HeartTimer.text = str_time;
            return;
        }
    }

    public override void OnClick_Close ()
    {
    }

	private void RefreshTimePackage() {
		// The package button is optional in this prefab.
		if (Btn_TimePackage == null)
			return;

		Btn_TimePackage.SetActive (TimeItemInfo.TimeLimit_Purchase_Timer > System.DateTime.Now);

		if (TimeItemInfo.TimeLimit_Purchase_Timer > System.DateTime.Now) {
			// 50_환영 100원 90_x10배 
			var type = DBManager.Instance.GET_data (string.Format (
				"select * from Shop_TimeLimit where shop_uid = {0}", TimeItemInfo.TimeLimit_Purchase_Id));
				// The query result needs Step before GetString, and Release once the sprites are
				// set.
				type.Step ();
			var str_type = type.GetString ("type");
			string lang = PlayerPrefs.GetString (Const.User_Key.Language.GetDescription ());
			// Sprite names are built from the shop type and the saved language; for example, type
			// A and language en give icon_timepackage_A_text_en.
			Text_TimePackage.GetComponent<Image>().sprite = 
				Utils.SpriteAtlas.GetSprite ("Icon", string.Format ("icon_timepackage_{0}_text_{1}", str_type, lang));
			Btn_TimePackage.GetComponent<Image>().sprite = 
				Utils.SpriteAtlas.GetSprite ("Icon", string.Format ("icon_timepackage_{0}", str_type));
			type.Release ();
		}
	}

	#region 플레이중 팝업 위치 조절()  ---------
	public void UserStateDown(){
		// The guard makes repeated calls do nothing; hearts are refreshed before the bar moves
		// down.
		if (!ani) {
			Debug.Log("UserState down");
			RefreshHeart refreshHeart = new RefreshHeart ();
			this.ExecuteCommand_UI (refreshHeart);
			ani = true;
			this.gameObject.GetComponent<Animator>().SetTrigger("down");
		}
	}

	public void UserStateUp(){
		if (ani) {
			Debug.Log("UserState up");
			ani = false;
			this.gameObject.GetComponent<Animator>().SetTrigger("up");
		}
	}
	IEnumerator Co_Hide()
	{
		yield return new WaitForSeconds(0.3f);
		this.gameObject.SetActive (false);
	}
	#endregion

	public void Onclick_Heart(){
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);

		bool noHeart = false;
		// The no-heart popup opens only at 0 hearts, with an ad ready and the HEART ad count below
		// the configured maximum. Otherwise the heart shop opens, and UserInfo.UnityAD must hold a
		// HEART entry.
		if (UserInfo.Consumer_Heart == 0) {
			UnityReward unityReward = UserInfo.UnityAD.Find (x => x.UnityRewardType == UnityRewardTypes.HEART);
			int maxNum = int.Parse(DB.Get_DBSetting(Const.GameSetting_Key.unity_ad_reward_heart_max.GetDescription()));
			if (UnityEngine.Advertisements.Advertisement.IsReady() 
				&& unityReward.Count < maxNum) {
				noHeart = true;
			}
		}
		if (noHeart)
		{
            Const.Prefabs.NoHeart.InstantiateFromResources();
		} else {
            // The shop type is set before the shop prefab is created from Resources.
            Shop_UI.Set_ShopType(Const.ShopType.Heart);
            Const.Prefabs.Shop.InstantiateFromResources();
		}
	}

	public void Onclick_Star(){
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
		Shop_UI.Set_ShopType(Const.ShopType.Star);
        Const.Prefabs.Shop.InstantiateFromResources();

    }

	public class RefreshHeart : EventCommandObject<RefreshHeart> { }
}
