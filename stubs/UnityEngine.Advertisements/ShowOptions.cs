// Stand-in for UnityEngine.Advertisements.ShowOptions and ShowResult (Unity Ads): the callback that hears how a video ended.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }
}
