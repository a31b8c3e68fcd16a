// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), an ad service that isn't rebuilt:
// what the viewer does with the ads is set by the host's "ad" command. An ad is ready and watched
// to the end unless the viewer is set to skip it, to fail, or to none (no ad ready).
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
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // What the viewer does with the next ads; null: no ad is ready.
        public static ShowResult? Viewer = ShowResult.Finished;

        public static bool IsReady()
        {
            return Viewer.HasValue;
        }

        public static bool IsReady(string placementId)
        {
            return IsReady();
        }

        public static void Show()
        {
            Show("video", null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = Viewer ?? ShowResult.Failed;
            Console.WriteLine("Ad " + placementId + ": " + result);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }
    }
}
