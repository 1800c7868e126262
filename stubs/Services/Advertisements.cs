// Stand-in for video ads (UnityEngine.Advertisements): a video plays to its end at once, prints that it played and reports ShowResult.Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions)
        {
            System.Console.WriteLine("[Video ad " + placementId + "] played to its end");
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
