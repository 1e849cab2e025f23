// Stand-in for Unity Ads (UnityEngine.Advertisements). There is no ad service: no ad is ever
// ready, and Show answers ShowResult.Failed through the options' callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId)
        {
        }

        public static bool IsReady()
        {
            return false;
        }

        public static bool IsReady(string placementId)
        {
            return false;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(ShowResult.Failed);
            }
        }
    }
}
