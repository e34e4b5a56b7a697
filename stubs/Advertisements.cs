// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad service, so no ad is shown; the result
// callback gets Result, ShowResult.Finished unless a run sets another.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>What the next shown ad reports.</summary>
        public static ShowResult Result = ShowResult.Finished;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Advertisement.Show " + placementId + ": " + Result);
            showOptions?.resultCallback?.Invoke(Result);
        }
    }
}
