/*
 * Drives the gun shop handler through Play: Build gives its arrays five objects each and prices 0,
 * 500, 1000, 1500 and 2000, and a save callback writes the save file before the handler opens.
 * Clicks call the handler's methods by name, and purchases are read back from the saved file, so
 * each test checks both the objects shown and what was written. The store fails every purchase
 * until paid is set.
 */
using Stores;
using UnityEngine.UI;
using Xunit;

public class GunShopTests
{
    [Fact]
    public void OpeningShowsGunOneTheCoinsAndTheOfferWhileGunsAreLocked()
    {
        // The 0.1-second wait runs five frames, so the handler's first frame calls have happened
        // before anything is read.
        var play = new Play("GunSelectionHandler", data => data.coins = 700).Run("wait 0.1");
        Assert.Contains("ads: show banner", play.output.ToString());
        Assert.Equal("on off off off off on off", play.States("buses0 buses1 buses2 buses3 buses4 specs0 specs1"));
        // BuyAllGunsDialogue starts off in Build's startOff list, so its being on shows that the
        // handler opened it.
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
        // LeftFun from gun 0 wraps to the last of the five, buses4, whose lock shows the buy
        // button and its sprite pricesSprite4.
        var play = new Play("GunSelectionHandler").Run("wait 0.1").Click("LeftFun");
        Assert.Equal("off on on off", play.States("buses0 buses4 buyButton btnSelect"));
        Assert.Equal("pricesSprite4", play.Get<Image>("price").sprite.name);
        Assert.True(play.Get<Image>("price").enabled);
        play.Click("RightFun");
        Assert.Equal("on off off on", play.States("buses0 buses4 buyButton btnSelect"));
    }

    [Fact]
    public void BuyingAGunTakesItsPriceOffTheSavedCoinsOrSaysThereAreTooFew()
    {
        // Gun 1 is priced 500, so 700 coins leave 200 in the saved file.
        var play = new Play("GunSelectionHandler", data => data.coins = 700).Run("wait 0.1").Click("RightFun", "BuyButton");
        var saved = SaveLoadManager.LoadData();
        Assert.Equal((200, true), (saved.coins, saved.Guns[1].isUnlock));
        Assert.Equal("on off on off", play.States("itemPurechesed buyButton btnSelect lessCoins"));

        // Gun 2 costs 1000, more than the 200 left, so the too-few-coins panel shows and nothing
        // is saved.
        play.Click("hideItemPurchesed", "RightFun", "BuyButton");
        Assert.Equal("off on on", play.States("itemPurechesed lessCoins buyButton"));
        saved = SaveLoadManager.LoadData();
        Assert.Equal((200, false), (saved.coins, saved.Guns[2].isUnlock));
        play.Click("hideItemPurchesed");
        Assert.Equal("off off", play.States("itemPurechesed lessCoins"));
    }

    [Fact]
    public void BuyingAllGunsChangesNothingUnpaidAndUnlocksAllFiveWhenPaid()
    {
        var play = new Play("GunSelectionHandler").Run("wait 0.1").Click("btnBuyAllCharacter");
        Assert.False(SaveLoadManager.LoadData().Guns[1].isUnlock);
        Assert.Equal("off on on", play.States("itemPurechesed BuyAllGuns BuyAllGunsDialogue"));

        // paid is static and each Play resets it, so setting it here affects only the later clicks
        // in this test.
        PELDERIXInAppPurchases.paid = true;
        play.Click("btnBuyAllCharacter");
        Assert.All(SaveLoadManager.LoadData().Guns, gun => Assert.True(gun.isUnlock));
        Assert.Equal("on off off", play.States("itemPurechesed BuyAllGuns BuyAllGunsDialogue"));
    }

    [Fact]
    public void LeavingLoadsTheGameWithTheBigBannerOrGoesBack()
    {
        var play = new Play("GunSelectionHandler").Run("wait 0.1").Click("SelectVehicle");
        Assert.Equal("off on", play.States("BuyAllGunsDialogue Loading"));
        Assert.EndsWith("sound: SoundManager\nads: hide big banner\nads: show big banner Right\nscene 6 loaded\n", play.output.ToString());
        play.Click("BackButton");
        Assert.EndsWith("sound: SoundManager\nscene 4 loaded\n", play.output.ToString());
    }
}
