/*
 * The game's door to the platform services: sign-in (Google Play Games), the push-message token
 * (Firebase Cloud Messaging), leaderboards and achievements. Between a sign-in and the account
 * request that follows it, it holds the account kind, the token and the id that the request sends.
 * Created on demand by Instance and kept across scene loads.
 */
using System;
using Firebase.Messaging;
using GooglePlayGames;
using UnityEngine;
using static Petito_Share.Petito_Enum;

public class Firebase_Manager : MonoBehaviour
{
    public enum LEADERBOARD
    {
        Total_score,
        Puzzle_stage,
        Puzzle_gameover_count,
        Used_puzzle_item,
    }

    private static Firebase_Manager instance;

    public static Firebase_Manager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("Firebase_Manager");
                instance = go.AddComponent<Firebase_Manager>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    // The account kind, token and id that the next account request sends.
    public AcccountLinkBenderType BenderType;
    public string IdToken = string.Empty;
    public string UserId = string.Empty;

    // Hands the push-message token to the callback once the messaging service gives one.
    public void Initilzie_FCM(Action<bool, string> action)
    {
        FirebaseMessaging.TokenReceived += (sender, token) =>
        {
            action(!string.IsNullOrEmpty(token.Token), token.Token);
        };
    }

    // Signs in without asking the user (a returning player).
    public void Login(Action<bool> action)
    {
        PlayGamesPlatform.Instance.Authenticate(action, true);
    }

    // Signs in, asking the user if needed, and answers the sign-in's id token.
    public void Get_AuthToken(Action<bool, string> action)
    {
        PlayGamesPlatform.Instance.Authenticate((success) =>
        {
            Debug.Log("Firebase_Manager Get_AuthToken : " + success);
            action(success, success ? PlayGamesPlatform.Instance.GetIdToken() : string.Empty);
        }, false);
    }

    public void GameServices_PostLeaderBoard(LEADERBOARD board, long value)
    {
        PlayGamesPlatform.Instance.ReportScore(value, board.ToString(), (success) =>
        {
            Debug.Log(string.Format("GameServices_PostLeaderBoard {0} : {1} / {2}", board, value, success));
        });
    }

    public void GameServices_CompleteAchievements(string id)
    {
        PlayGamesPlatform.Instance.ReportProgress(id, 100.0, (success) =>
        {
            Debug.Log(string.Format("GameServices_CompleteAchievements {0} : {1}", id, success));
        });
    }

    public void GameServices_Show_LeaderBoardUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    public void GameServices_Show_AchievementsUI()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }
}
