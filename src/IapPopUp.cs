/// <summary>
/// The shop pop-up ("IapPopUp", and "IapMiniPopUp" over a locked scene): a VideoAlert that can also
/// buy the product of its shopType. A paid product is recorded by UnlockManager and the pop-up
/// closes; an unpaid one changes nothing.
/// </summary>
public class IapPopUp : VideoAlert
{
    public enum IapShopType
    {
        /// <summary>
        /// The full version: it opens every level and all the content.
        /// </summary>
        Full_Level
    }

    public IapShopType shopType;

    private string m_productId;

    public void OnClickBuy()
    {
        if (!enabled)
        {
            return;
        }
        AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1, 0);
        switch (shopType)
        {
            case IapShopType.Full_Level:
                m_productId = UnlockManager.full_version;
                break;
        }
        // Subscribed only while a purchase is asked for; the answer may come after the pop-up is
        // gone, in which case it is still recorded.
        RemovePurchaseListeners();
        PluginManager.Instance.OnPurchaseSuccess += OnPurchaseSuccess;
        PluginManager.Instance.OnPurchaseFailed += OnPurchaseFailed;
        PluginManager.Instance.Purchase(m_productId);
    }

    void OnPurchaseSuccess(string productId)
    {
        if (productId != m_productId)
        {
            return;
        }
        RemovePurchaseListeners();
        UnlockManager.instance.OnPurchased(productId);
        if (this)
        {
            OnClickClose();
        }
    }

    void OnPurchaseFailed(string productId)
    {
        if (productId == m_productId)
        {
            RemovePurchaseListeners();
        }
    }

    void RemovePurchaseListeners()
    {
        PluginManager.Instance.OnPurchaseSuccess -= OnPurchaseSuccess;
        PluginManager.Instance.OnPurchaseFailed -= OnPurchaseFailed;
    }
}
