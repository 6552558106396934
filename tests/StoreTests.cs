/*
 * Tests Purchaser against a store that declines every purchase unless PayNextPurchase was called
 * first. Store builds a Purchaser with a no-ads button and runs one frame so startup can read
 * removeads.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : SceneTest
{
    Purchaser Store()
    {
        Purchaser purchaser = Make<Purchaser>(p => p.button_NoAds = new GameObject("noads"));
        Frames(1);
        return purchaser;
    }

    [Fact]
    public void PurchasesAreUnpaidUnlessTheTestPays()
    {
        Purchaser purchaser = Store();
        var log = CaptureLog();
        purchaser.BuyRemoveAds();
        purchaser.BuyNonConsumable();
        purchaser.BuySubscription();
        Application.platform = RuntimePlatform.IPhonePlayer;
        purchaser.RestorePurchases();
        // Four pieces means three " declined" messages, one for each purchase call.
        Assert.Equal(4, log.ToString().Split(" declined").Length);
        Assert.Contains("restore", log.ToString());
        Assert.True(purchaser.button_NoAds.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("removeads"));

        // The paid purchase hides the button and saves removeads as 1.
        UnityPurchasing.PayNextPurchase();
        purchaser.BuyRemoveAds();
        Assert.False(purchaser.button_NoAds.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("removeads"));
    }

    [Fact]
    public void SavedRemoveAdsHidesTheButtonAtStart()
    {
        PlayerPrefs.SetInt("removeads", 1);
        Assert.False(Store().button_NoAds.activeSelf);
    }
}
