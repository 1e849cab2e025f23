/*
 * Stands in for the Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform): only the calls
 * that Firebase_Manager makes. Nobody is signed in here: every sign-in answers false, the id token
 * is empty, and scores, achievements and their screens answer false or do nothing.
 */
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public void Authenticate(Action<bool> callback, bool silent) => callback?.Invoke(false);

        public string GetIdToken() => string.Empty;

        public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);

        public void ShowLeaderboardUI() { }

        public void ShowAchievementsUI() { }
    }
}
