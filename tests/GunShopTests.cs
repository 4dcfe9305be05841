using Stores;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GunShopTests
{
    [Fact]
    public void OpeningShowsGunOneTheCoinsAndTheOfferWhileGunsAreLocked()
    {
        var play = new Play("GunSelectionHandler", data => data.coins = 700).Run("wait 0.1");
        Assert.Contains("ads: show banner", play.output.ToString());
        Assert.Equal("on off off off off on off", play.States("buses0 buses1 buses2 buses3 buses4 specs0 specs1"));
        Assert.Equal("on off on on", play.States("btnSelect buyButton BuyAllGuns BuyAllGunsDialogue"));
        Assert.False(play.Get<Image>("price").enabled);
        Assert.Equal("700", play.Get<Text>("totalEarning").text);

        play = new Play("GunSelectionHandler", data =>
        {
            data.removeAds = true;
            foreach (var gun in data.Guns) gun.isUnlock = true;
        }).Run("wait 0.1");
        Assert.DoesNotContain("banner", play.output.ToString());
        Assert.Equal("off off", play.States("BuyAllGuns BuyAllGunsDialogue"));
    }

    [Fact]
    public void BrowsingWrapsAtBothEndsWithEachGunsLockAndPrice()
    {
        var play = new Play("GunSelectionHandler").Run("wait 0.1", "click GunSelectionHandler LeftFun");
        Assert.Equal("off on on off", play.States("buses0 buses4 buyButton btnSelect"));
        Assert.Equal("pricesSprite4", play.Get<Image>("price").sprite.name);
        Assert.True(play.Get<Image>("price").enabled);
        play.Run("click GunSelectionHandler RightFun");
        Assert.Equal("on off off on", play.States("buses0 buses4 buyButton btnSelect"));
        Assert.False(play.Get<Image>("price").enabled);
    }

    [Fact]
    public void BuyingAGunTakesItsPriceOffTheSavedCoinsOrSaysThereAreTooFew()
    {
        var play = new Play("GunSelectionHandler", data => data.coins = 700).Run("wait 0.1", "click GunSelectionHandler RightFun");
        var saved = SaveLoadManager.LoadData();
        saved.coins = 900;
        SaveLoadManager.SaveDate(saved);
        play.Run("click GunSelectionHandler BuyButton");
        saved = SaveLoadManager.LoadData();
        Assert.Equal(400, saved.coins);
        Assert.True(saved.Guns[1].isUnlock);
        Assert.Equal("on off on off", play.States("itemPurechesed buyButton btnSelect lessCoins"));
        Assert.Equal("400", play.Get<Text>("totalEarning").text);

        play.Run("click GunSelectionHandler hideItemPurchesed", "click GunSelectionHandler RightFun", "click GunSelectionHandler RightFun", "click GunSelectionHandler BuyButton");
        Assert.Equal("off on on", play.States("itemPurechesed lessCoins buyButton"));
        Assert.Equal(saved.coins, SaveLoadManager.LoadData().coins);
        Assert.False(SaveLoadManager.LoadData().Guns[3].isUnlock);
        play.Run("click GunSelectionHandler hideItemPurchesed");
        Assert.Equal("off off", play.States("itemPurechesed lessCoins"));
    }

    [Fact]
    public void BuyingAllGunsChangesNothingUnpaidAndUnlocksAllFiveWhenPaid()
    {
        var play = new Play("GunSelectionHandler").Run("wait 0.1", "click GunSelectionHandler btnBuyAllCharacter");
        Assert.False(SaveLoadManager.LoadData().Guns[1].isUnlock);
        Assert.Equal("off on on", play.States("itemPurechesed BuyAllGuns BuyAllGunsDialogue"));

        PELDERIXInAppPurchases.paid = true;
        play.Run("click GunSelectionHandler btnBuyAllCharacter");
        Assert.All(SaveLoadManager.LoadData().Guns, gun => Assert.True(gun.isUnlock));
        Assert.Equal("on off off", play.States("itemPurechesed BuyAllGuns BuyAllGunsDialogue"));
    }

    [Fact]
    public void LeavingLoadsTheGameWithTheBigBannerUnlessAdsStopOrGoesBack()
    {
        var play = new Play("GunSelectionHandler").Run("wait 0.1", "click GunSelectionHandler SelectVehicle");
        Assert.Equal("off on", play.States("BuyAllGunsDialogue Loading"));
        Assert.EndsWith("sound: SoundManager\nads: hide big banner\nads: show big banner Right\nscene 6 loaded\n", play.output.ToString());
        play.Run("click GunSelectionHandler BackButton");
        Assert.EndsWith("sound: SoundManager\nscene 4 loaded\n", play.output.ToString());

        play = new Play("GunSelectionHandler").Run("wait 0.1");
        GameManager.Instance.isAdsStop = true;
        play.Run("click GunSelectionHandler SelectVehicle");
        Assert.DoesNotContain("big banner", play.output.ToString());
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
    }
}
