/*
 * Runs a gun-selection screen that shows one gun model and its spec panel at a time, cycles
 * through them with left and right buttons, and lets the player buy the shown gun with coins or
 * buy a gun bundle as an in-app purchase. GunNumber is the 1-based number of the shown gun and
 * activeObjectIdx is its 0-based index. Every navigation step updates both, then SetLock refreshes
 * the buy and select buttons, price and coin text from saved data, and SetSpecsAndGUn shows the
 * matching objects. Purchases reload the save data, change coins or unlock flags, save, and call
 * SetLock again.
 */
using System.Collections;
using System.Collections.Generic;
using ConsoliDLL;
using DG.Tweening;
using Stores;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Implements the purchase-callback interface, so the store reports results through
/// PurchaseSuccessful and PurchaseFailed.
/// </summary>
public class GunSelectionHandler : MonoBehaviour, IGSSInAppPurchases
{
    /// <summary>
    /// buses, specs, prices and pricesSprite are parallel arrays indexed by GunNumber - 1.
    /// SetSpecsAndGUn loops over buses.Length and indexes specs too, so specs must be at least as
    /// long.
    /// </summary>
    public GameObject[] buses;
    public GameObject[] specs;
    public int[] prices;
    public Sprite[] pricesSprite;
    public Image price;
    public GameObject buyButton;
    public Text totalEarning;
    /// <summary>
    /// Must stay equal to GunNumber - 1. LeftFun and RightFun derive GunNumber from it.
    /// </summary>
    public int activeObjectIdx = 0;
    public Vector3 cameraOffset;
    public GameObject leftButton, RightButton;
    public Text EarnedCoins;
    public GameObject itemPurechesed;
    public GameObject lessCoins;
    public int GunNumber = 1;
    public GameObject BuyAllGuns;
    public GameObject BuyAllGunsDialogue;
    public GameObject btnSelect;
    public GameObject Loading;
    AsyncOperation async;

    void Update()
	{
	}

    void Start()
    {
        // Reloads save data before anything else, because SetLock and Init read coins and unlock
        // flags from it.
        DataHandler.Instance.Data = SaveLoadManager.LoadData();

        if (!DataHandler.Instance.Data.removeAds)
        {
            AdsUtility.showBanner();
        }
        
        GunNumber = 1;
        SetLock();
        SetSpecsAndGUn();
        Init();
    }
    private void Init()
    {
        // Offers the bundle when any of guns 1 to 4 (0-based) is still locked. Gun 0 is not part
        // of this check.
        if (!DataHandler.Instance.Data.Guns[1].isUnlock ||
            !DataHandler.Instance.Data.Guns[2].isUnlock ||
            !DataHandler.Instance.Data.Guns[3].isUnlock ||
            !DataHandler.Instance.Data.Guns[4].isUnlock)
        {
            BuyAllGunDialogue();
            PlayerPrefs.SetInt("UnlockAllDialogues", 1);
        }
    }
    void BuyAllGunDialogue()
    {
        BuyAllGunsDialogue.SetActive(true);
    }

    void SetLock()
    {
        // Converts the 1-based number to an index. For example, GunNumber 3 reads Guns[2] and
        // pricesSprite[2].
        if (DataHandler.Instance.Data.Guns[GunNumber - 1].isUnlock == true)
        {
            buyButton.SetActive(false);
            btnSelect.SetActive(true);
            price.enabled = false;
        }
        else
        {
            price.sprite = pricesSprite[GunNumber - 1];
            price.enabled = true;
            buyButton.SetActive(true);
            btnSelect.SetActive(false);
        }
        totalEarning.text = DataHandler.Instance.Data.coins.ToString();
        // Hides both the bundle button and the dialogue only once guns 1 to 4 are all unlocked.
        if (DataHandler.Instance.Data.Guns[1].isUnlock &&
            DataHandler.Instance.Data.Guns[2].isUnlock &&
            DataHandler.Instance.Data.Guns[3].isUnlock &&
            DataHandler.Instance.Data.Guns[4].isUnlock)
        {
            BuyAllGuns.SetActive(false);
            BuyAllGunsDialogue.SetActive(false);
        }
        else
        {
            BuyAllGuns.SetActive(true);
        }
	}

    public void btnBuyAllCharacter ()
    {
		SoundManager.Instance.PlayClickSound ();
        // Passes this object so the store's result comes back to PurchaseSuccessful on this
        // screen.
        PELDERIXInAppPurchases.PurchaseItem (PELDERIXInAppPurchases.instance.SKUS [2].ID, this);
    }

	void SetSpecsAndGUn()
	{
		// Hides every entry first, so exactly one gun and one spec panel stay visible.
		for (int i = 0; i < buses.Length; i++) 
		{
			specs [i].SetActive (false);
			buses [i].SetActive (false);
		}
		specs [GunNumber-1].SetActive (true);
		buses [GunNumber-1].SetActive (true);
	}

    public void BackButton ()
    {
        SoundManager.Instance.PlayClickSound();
        SceneManager.LoadScene (4);
	}

    public void BuyButton()
    {
		SoundManager.Instance.PlayClickSound ();
        // Reloads saved data so the check uses the persisted balance. With 500 coins and a price
        // of 300, 200 coins are saved and the gun is unlocked. With 200 coins, the lessCoins popup
        // appears and nothing changes.
        DataHandler.Instance.Data = SaveLoadManager.LoadData ();
        if (DataHandler.Instance.Data.coins >= prices[GunNumber - 1])
        {
            buyButton.SetActive(false);
            DataHandler.Instance.Data.coins -= (prices[GunNumber - 1]);
            DataHandler.Instance.Data.Guns[GunNumber - 1].isUnlock = true;
            SaveLoadManager.SaveDate(DataHandler.Instance.Data);
            itemPurechesed.SetActive(true);
            // SetLock swaps the buy button for the select button and rewrites the coin total.
            SetLock();
        }
        else
        {
            lessCoins.SetActive(true);
            print("yOU DON HAVE ENOUGH  CASH");
        }
    }

    public void SelectVehicle()
    {
        BuyAllGunsDialogue.SetActive(false);
        Loading.SetActive(true);
        SoundManager.Instance.PlayClickSound();
        // The large banner is hidden and shown again only when ads are neither removed nor
        // stopped.
        if (!DataHandler.Instance.Data.removeAds && !GameManager.Instance.isAdsStop)
        {
            AdsUtility.hideBigBanner();
            AdsUtility.showBigBanner(BigBannerPosition.Right);
        }
        // Loads scene 6 synchronously, so the loading object is only visible until the load
        // blocks.
        Application.LoadLevel(6);
    }

    IEnumerator LevelStart()
    {
        async = Application.LoadLevelAsync(6);
        yield return async;
    }

    public void LeftFun()
	{
        SoundManager.Instance.PlayClickSound();

		// Wraps around. From index 0 with 5 buses, it goes to index 4 and GunNumber becomes 5.
		activeObjectIdx-- ;
		if (activeObjectIdx == -1) {
			activeObjectIdx = buses.Length - 1;
		}
        GunNumber = activeObjectIdx + 1;
        SetLock();
        SetSpecsAndGUn();
	}

	public void RightFun()
	{
        SoundManager.Instance.PlayClickSound();

		activeObjectIdx ++ ;
		// Past the last index it wraps back to 0.
		if (activeObjectIdx == buses.Length) {
			activeObjectIdx = 0;
		}
        GunNumber = activeObjectIdx + 1;
        SetLock();
        SetSpecsAndGUn();

	}

    public void hideItemPurchesed ()
    {
        SoundManager.Instance.PlayClickSound();
        itemPurechesed.SetActive(false);
        lessCoins.SetActive(false);
    }

    public void PurchaseSuccessful (string id)
    {
        switch (id)
        {
            case "com.pelderix.police.bike.extreme.gangster.chase.allguns":
            // Reloads saved data first, so unlocking indices 1 to 5 keeps the persisted coins and
            // other fields.
            DataHandler.Instance.Data = SaveLoadManager.LoadData();
                DataHandler.Instance.Data.Guns[1].isUnlock = true;
				DataHandler.Instance.Data.Guns[2].isUnlock = true;
				DataHandler.Instance.Data.Guns[3].isUnlock = true;
				DataHandler.Instance.Data.Guns[4].isUnlock = true;
				DataHandler.Instance.Data.Guns[5].isUnlock = true;
                SaveLoadManager.SaveDate (DataHandler.Instance.Data);
                itemPurechesed.SetActive(true);
                SetLock ();
                break;
        }
    }

    /// <summary>
    /// Failure leaves all data and UI unchanged.
    /// </summary>
    public void PurchaseFailed(string sku)
    {
    }
}
