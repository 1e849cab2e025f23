/*
 * Shows the puzzle's continue prompt when a View command arrives and offers two ways to go on:
 * spending stars on a server-confirmed continue, or watching a rewarded Unity ad that the server
 * records against a per-user limit. Handle must run first, because it reads the ad count from
 * UserInfo, stores the cost, blocks board touches and decides whether the ad button can be used. A
 * star purchase goes from OnClick_BuyChance through a confirmation dialog, a GameContinueRequest
 * and HandleAction_Addmove to Item_AddChance, which puts the board back to IDLE. An ad goes from
 * OnClick_ShowAD through HandleShowResult and Send_OwlServer to HandleAction_UnityAD. The
 * isOnceAdd and owlServer flags guard each path's request.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Petito_Share;
using Petito_Share.ClientServerPacket.ShareFormat;
using Petito_Share.ClientServerPacket;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using static Petito_Share.Petito_Enum;

using UnityEngine.Advertisements;
using OwlLibForUnity.EventUtil;

public class Puzzle_AddChance : UI_Component_Base
{
	public Custom_BitmapNumber BitmapNumber_StarCost;
	public Image AD;
	public GameObject Turn;
	public Text AD_Desc;


	/// <summary>
	/// Set true on each View and cleared when the ad conditions fail; while false, OnClick_ShowAD
	/// shows AD_State_Desc instead of playing an ad.
	/// </summary>
	bool AD_possible;
	string AD_State_Desc = string.Empty;
	/// <summary>
	/// Set when a continue request is sent and cleared by Handle or by any non-SUCCESS
	/// GameContinueResponse, so clicks while a request is pending or after a success return at
	/// once.
	/// </summary>
	bool isOnceAdd = false;

	int Cost = 0;

	/// <summary>
	/// Number of LAST_BOOM ad rewards already taken, read in Handle and compared with
	/// Lastboom_Limit from Awake; with a limit of 3 and a count of 1, Check_Condition shows 2
	/// remaining.
	/// </summary>
	int LastBoom_Count = 0;
	int Lastboom_Limit = 0;

	// unity ads
	const string rewarded_video_id = "rewardedVideo";

	// server check
	bool owlServer = false;

	// 상속함수들 ------------------------------------------------ //

	public override void Handle_Regist (EventCommunicator communicator) {
		// Handle runs whenever a View command comes through the communicator, until Handle_Dispose
		// removes it.
		communicator.Regist<View> (Handle);
	}

	public override void Handle_Dispose (EventCommunicator communicator) {
		Debug.Log("Puzzle_AddChance.Handle_Dispose()");
		communicator.UnRegist<View> (Handle);
	}

	// 핸들함수들 ------------------------------------------------ //

	public class View : EventCommandObject<View>
	{
		public int cost = 0;
		public View(int _cost)
		{
			cost = _cost;
		}
	}

	public void Handle(View command)
	{
        // user unity ad data에서 boom count를 가지고 옴.
        if (UserInfo.UnityAD != null)
        {
            // Only the first LAST_BOOM entry is read; if none matches, LastBoom_Count keeps its
            // value from an earlier View.
            for (int i = 0; i < UserInfo.UnityAD.Count; i++)
            {
                if (UserInfo.UnityAD[i].UnityRewardType == UnityRewardTypes.LAST_BOOM)
                {
                    LastBoom_Count = UserInfo.UnityAD[i].Count;
                    break;
                }
            }
        }
        else
            Debug.Log("UserInfo.UnityAD is null");

        // The board stays in the UI state while the prompt is up; Item_AddChance sets it back to
        // IDLE.
        BoardData.State = BoardState.UI;

		// Reset on every showing so an earlier prompt's ad state, purchase flag or server flag
		// doesn't carry over.
		AD_possible = true;
		isOnceAdd = false;
		owlServer = false;

		Cost = command.cost;

		// A cost of exactly 5000 hides Turn, and OnClick_BuyChance ignores clicks at that cost.
		if( Cost == 5000 )
			Turn.SetActive(false);

		ExecuteCommand_UI(new PuzzleBoard_UI.OnTouchBlock(true));

		GetComponent<Image>().enabled = true;

		transform.parent.GetComponent<Animator>().SetBool("AddChance", true);

		SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Last_chance);

		BitmapNumber_StarCost.Set_Number(Cost);
		// The ad option is only checked when CheckSpecialBlock returns true; otherwise the ad
		// button is set inactive with its own message and AD_possible is false.
		if (BlockBoard.Instance.CheckSpecialBlock())
			Check_Condition();
        else
        {
            AD_Desc.text = DB.Get_DBText(13);
            AD_State_Desc = DB.Get_DBText(257);
            AD.sprite = Utils.SpriteAtlas.GetSprite("Icon", "icon_AD_inactive");
            AD_possible = false;
        }

		GameObject go = GameObject.Find("Canvas_PuzzleUI");
		go.GetComponentInChildren<UserState_UI>().UserStateDown();
	}

    private void Awake()
    {
        // The limit is a DB setting string parsed with int.Parse, which throws if the setting is
        // not an integer.
        Lastboom_Limit = int.Parse(DB.Get_DBSetting(Const.GameSetting_Key.unity_ad_reward_last_boom_max.GetDescription()));
    }

    public void OnClick_BuyChance()
	{
		if(isOnceAdd) 
			return;

		if (Cost == 5000)
			return;

		// 스타가 없을 경우
		if (!UserInfo.Check_Cash_Enough(Cost)) { // 스타가 없을때
			SoundManager.instance.Effect_Play(SoundManager.SE_.Fail);
			DataBox.Message_NoneTitle(string.Format("{0}\n{1}", DB.Get_DBText(46), DB.Get_DBText(69)), delegate(){

				Shop_UI.Set_ShopType(Const.ShopType.Star);
				Const.Prefabs.Shop.InstantiateFromResources();


			}, delegate() { });
		}else{
			string contents = DB.Get_DBText(265);
			DataBox.Message_NoneTitle(contents, delegate(){
				SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

				GameContinueRequest request = new GameContinueRequest();
				request.ContinueCount = 5;
				// The local star count is sent with the cost, but it is only lowered after a
				// SUCCESS reply, by the response's UseStar.
				request.Star = UserInfo.Consumer_Star;
				request.UseStar = Cost;

				Debug.Log("request.Star : " + request.Star + " / request.UseStar : " + request.UseStar);

				// Set before the request so a second confirmation can't send another continue.
				isOnceAdd = true;
				HttpManager.Instance.RunRequest_User<GameContinueRequest, GameContinueResponse>(request, HandleAction_Addmove);

			}, delegate(){

			});
		}
	}

    // 광고 보고 구매함
    void Send_OwlServer()
    {
        Debug.Log("### Send_OwlServer");

        UserUnityRewardItemUpdateRequest request = new UserUnityRewardItemUpdateRequest();

        // 아이템 타입.
        request.ItemType = 0;

        // item
        UnityReward unityReward = new UnityReward();

        // State ad type
        unityReward.UnityRewardType = UnityRewardTypes.LAST_BOOM;
        
        unityReward.Count = 1;
        request.UnityReward = unityReward;
        
        Debug.Log("temp.Count : "+ unityReward.Count);

        // 메시지 전송
        HttpManager.Instance.RunRequest_User<UserUnityRewardItemUpdateRequest, UserUnityRewardItemUpdateResponse>(request, HandleAction_UnityAD);

    }

    void HandleAction_UnityAD(UserUnityRewardItemUpdateResponse response, UserUnityRewardItemUpdateRequest request)
    {
        Debug.Log(string.Format("HandleResponse_UserUnityRewardItemUpdateResponse2 : result({0:D})", (UserUnityRewardItemUpdateResponse.Results)response.ResultNumber));
        // Only SUCCESS stores the server's limit list in UserInfo.UnityAD, hides the prompt and
        // calls ScanBonus; the duplicate-reward error goes to the update scene, and other results
        // show a message and leave the prompt open.
        switch (response.ResultNumber)
        {
            //중복 보상 에러
            case (int)TalraDor.ErrorNumbers.INVALID_AD_REWARD_ACUIRE_FAILED:
                DataBox.Message_Error_Goto_UpdateScene(43);
                break;

            case (int)UserUnityRewardItemUpdateResponse.Results.SUCCESS:
				UserInfo.UnityAD = response.UnityRewardLimitList;

				SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());
				transform.parent.GetComponent<Animator>().SetBool("AddChance", false);
				GetComponent<Image>().enabled = false;

				BlockBoard.Instance.ScanBonus();
                break;

            case (int)UserUnityRewardItemUpdateResponse.Results.INVALID_AD_REWARD :
                DataBox.Message_NoneTitle(DB.Get_DBText(196));
                break;
            default:
				DataBox.Message_Error_Server(response.ResultNumber);
                break;
        }
    }
    
    void HandleAction_Addmove(GameContinueResponse response, GameContinueRequest request)
	{
		Debug.Log(string.Format("HandleResponse_GameContinueResponse : result({0:D})", (GameContinueResponse.Results)response.ResultNumber));
		// Any result other than SUCCESS clears isOnceAdd so the player can try buying again.
		if ((GameContinueResponse.Results)response.ResultNumber != GameContinueResponse.Results.SUCCESS)
			isOnceAdd = false;
		switch ((GameContinueResponse.Results)response.ResultNumber)
		{
			case GameContinueResponse.Results.UNKOWN_FAILED:
				DataBox.Message_Error_Server(response.ResultNumber);
				break;
				
			case GameContinueResponse.Results.SUCCESS:
				transform.parent.GetComponent<Animator>().SetBool("AddChance", false);
				GetComponent<Image>().enabled = false;

				UserInfo.Consumer_Star -= response.UseStar;
				SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());

                GameObject.Find("Canvas_PuzzleUI").GetComponentInChildren<UserState_UI>().UserStateUp();

                Item_AddChance();
				// The continue count is kept in BoardData and also saved to PlayerPrefs under
				// SaveContinueCount.
				BoardData.AddChanceCount++;

				PlayerPrefs.SetInt(Const.User_Key.SaveContinueCount.GetDescription(), BoardData.AddChanceCount );

				break;

			case GameContinueResponse.Results.NOT_SUPPORT_SHARE_LOGIC_VERSION:
				DataBox.Message_Error_Goto_UpdateScene(43);
				break;

			case GameContinueResponse.Results.INVALID_GAME_CONTINUE_STAR:
				DataBox.Message_NoneTitle( DB.Get_DBText(46) );
				break;

			case GameContinueResponse.Results.INVALID_HAVE_STAR:
				DataBox.Message_Error_Server(response.ResultNumber);
				break;
				
			default :
				DataBox.Message_Error_Server(response.ResultNumber);
				break;
		}
	}
	

	public void OnClick_GiveUp()
	{
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
		DataBox.Message_NoneTitle( DB.Get_DBText(193), delegate(){
		transform.parent.GetComponent<Animator>().SetBool("AddChance", false);
		GetComponent<Image>().enabled = false;
		// Giving up ends the stage with a failed PuzzleEnd and passes BlockBoard's Game_StageExit
		// as the callback.
		DataBox.Excute_ExternalEventCommand_CL(new Bridge_PuzzleData.PuzzleEnd(BlockBoard.Instance.Game_StageExit, false, 0, 0));
		},delegate() { });
	}

	public void OnClick_ShowAD()
	{
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

		if (!AD_possible)
		{
			DataBox.Message_NoneTitle(AD_State_Desc);

			return;
		}

        Debug.Log("LastBoom_Count : "+LastBoom_Count);
        // At or past the limit the click does nothing more.
        if (LastBoom_Count >= Lastboom_Limit)
            return;

        // Cleared before each ad so HandleShowResult sends one server update for this showing,
        // even if Finished is reported again.
        owlServer = false;
        ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show(rewarded_video_id, options);
	}

	//광고 보여주기.
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			// Only Finished sends the reward; Skipped only logs and leaves the prompt as it is.
			case ShowResult.Finished:
				{
					Debug.Log("### AD Finished");
                    // 서버 1회 했는지 체크
                    if (!owlServer)
                    {
                        owlServer = true;
                        Send_OwlServer();
					}

					break;
				}
			case ShowResult.Skipped:
				{
					Debug.Log("AD Skipped");
					break;
				}
			case ShowResult.Failed:
				{
					Debug.Log("AD Failed");
					// After the failure message is dismissed, the prompt is shown again and the ad
					// button is checked again.
					DataBox.Message_NoneTitle(DB.Get_DBText(180), delegate()
                    {
						transform.parent.GetComponent<Animator>().SetBool("AddChance", true);
						GetComponent<Image>().enabled = true;
						Check_Condition();
					});
					break;
				}
		}
	}

	public void Check_Condition()
	{
		// The ad is unavailable when Unity Ads has no rewarded video ready or no uses are left;
		// for example, a limit of 3 and a count of 3 leaves 0 and disables it.
		if (!Advertisement.IsReady(rewarded_video_id) || Lastboom_Limit - LastBoom_Count <= 0)
		{
			AD_Desc.text = DB.Get_DBText(177);
			AD_State_Desc = DB.Get_DBText(258);
			AD.sprite = Utils.SpriteAtlas.GetSprite("Icon", "icon_AD_inactive");
            AD_possible = false;
			return;
		}

		// The remaining uses go into the DB text; a limit of 5 and a count of 2 shows 3.
		AD_Desc.text = string.Format(DB.Get_DBText(195), Lastboom_Limit - LastBoom_Count);
		AD.sprite = Utils.SpriteAtlas.GetSprite("Icon", "icon_AD");
	}
	public override void OnClick_Close()
	{
		// Closing plays the fail sound and raises the user state panel that Handle lowered.
		SoundManager.instance.Effect_Play(SoundManager.SE_.Fail);

		GameObject go = GameObject.Find("Canvas_PuzzleUI");
		go.GetComponentInChildren<UserState_UI>().UserStateUp();
	}

	/// <summary>
	/// Puts the board back to IDLE, unblocks touches and sends Item_AddChance(5) to the puzzle
	/// manager; in this class it is called only after a successful star purchase.
	/// </summary>
	public void Item_AddChance()
	{
		Debug.Log("Exit_complete");
		BoardData.State = BoardState.IDLE;
		
		ExecuteCommand_UI(new PuzzleBoard_UI.OnTouchBlock(false));

		PuzzleManager_CL.Item_AddChance command = new PuzzleManager_CL.Item_AddChance(5);

		ExecuteCommand_CL(command);
	} 
}
