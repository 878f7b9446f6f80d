// Stand-ins for the outside ad packages: the Unity ads service (UnityEngine.Advertisements), which
// plays nothing, prints which ad was shown and reports it finished, and the mobile ads types that
// src/GoogleMobileAds names, as types only. An ad service is not rebuilt here.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            Console.WriteLine("Ad shown: " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}

namespace Holoville.HOTween
{
    /// <summary>The tween library's namespace, which MainMenuManager imports and doesn't call.</summary>
    internal static class HOTween { }
}
