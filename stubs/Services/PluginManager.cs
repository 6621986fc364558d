// Stand-in for the game's native plug-in bridge (ads, store, share, gallery, rating, permission,
// native alerts). Nothing is shown or bought: every request is recorded in public fields a test can
// read, and the answers are the plain ones — a purchase is unpaid and no rewarded video is available
// unless a test sets paidProducts or videoAvailable; a permission is granted unless a test sets
// permissionGranted = false. Events are raised at once, inside the call that asked.
using System;
using System.Collections.Generic;
using ShareSpace;

public class PluginManager
{
    private static PluginManager s_instance;

    public static PluginManager Instance
    {
        get
        {
            if (s_instance == null) s_instance = new PluginManager();
            return s_instance;
        }
    }

    public static void ResetInstance() { s_instance = null; }

    public Action<bool> OnPermissionAction;
    // A save or share always succeeds here: the failure events are never raised.
    public event Action OnImageSaveFailed { add { } remove { } }
    public event Action OnImageSaveSuccessed;
    public event Action OnShareDidFailed { add { } remove { } }
    public event Action OnShareDidSuccessed;
    public event Action<AdType> OnAdsFailedHandler;
    public event Action<AdType> OnAdsRemoveHandler;
    public event Action<AdType> OnAdsShowHandler;
    public event Action<string, int, bool> OnAdsRewardHandler;
    public event Action<string> OnPurchaseSuccess;
    public event Action<string> OnPurchaseFailed;

    public readonly InternalSDK internalSDk = new InternalSDK();
    public readonly SharePlugin sharePlugin;

    // Set by a test.
    public bool videoAvailable;
    public readonly HashSet<string> paidProducts = new HashSet<string>();
    public bool permissionGranted = true;

    // Recorded requests.
    public readonly List<string> purchases = new List<string>();
    public readonly List<string> videoRequests = new List<string>();
    public int rateUsCount;

    private PluginManager() { sharePlugin = new SharePlugin(this); }

    public void RateUs() { rateUsCount++; }

    public void RequestPermission()
    {
        if (OnPermissionAction != null) OnPermissionAction(permissionGranted);
    }

    public void Purchase(string productId)
    {
        purchases.Add(productId);
        if (paidProducts.Contains(productId))
        {
            if (OnPurchaseSuccess != null) OnPurchaseSuccess(productId);
        }
        else if (OnPurchaseFailed != null) OnPurchaseFailed(productId);
    }

    // The rewarded video's events carry AdType.Unknow, the type VideoAlert listens for.
    public void ShowRewardedVideo(string placement)
    {
        videoRequests.Add(placement);
        if (!videoAvailable)
        {
            if (OnAdsFailedHandler != null) OnAdsFailedHandler(AdType.Unknow);
            return;
        }
        if (OnAdsShowHandler != null) OnAdsShowHandler(AdType.Unknow);
        if (OnAdsRewardHandler != null) OnAdsRewardHandler(placement, 1, false);
        if (OnAdsRemoveHandler != null) OnAdsRemoveHandler(AdType.Unknow);
    }

    public void ShowInterstitial()
    {
        if (OnAdsShowHandler != null) OnAdsShowHandler(AdType.Interstitial);
    }

    // A test's call: the player closes the interstitial.
    public void CloseInterstitial()
    {
        if (OnAdsRemoveHandler != null) OnAdsRemoveHandler(AdType.Interstitial);
    }

    public class InternalSDK
    {
        public readonly List<string> alerts = new List<string>();

        public void popAlertDialog(string message) { alerts.Add(message); }
    }

    internal void ImageSaved()
    {
        if (OnImageSaveSuccessed != null) OnImageSaveSuccessed();
    }

    internal void Shared()
    {
        if (OnShareDidSuccessed != null) OnShareDidSuccessed();
    }
}
