// Stands in for Unity Ads: rewarded videos that are ready once initialised and report their
// result synchronously, without any network.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished,
        Skipped,
        Failed
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// Test setting: the result Show reports once initialised.
        /// </summary>
        public static ShowResult ResultToReport = ShowResult.Finished;

        private static bool initialized;

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized;
        }

        /// <summary>
        /// Reports ResultToReport, or Failed when not initialised, to options.resultCallback.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = initialized ? ResultToReport : ShowResult.Failed;
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }
    }
}
