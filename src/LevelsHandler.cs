/*
 * Runs a level-select screen with two chapters treated as modes. Start reloads save data and
 * either enables the second-mode button or schedules an unlock-chapter popup after two seconds.
 * ModeSelection stores the chosen mode on GameManager, and LevelStatus enables buttons up to that
 * chapter's saved unlock count. PlayLevel records the level and starts an asynchronous load of
 * scene 3, whose progress Update mirrors into FillBar. In-app purchase results come back through
 * PurchaseSuccessful, which edits chapter data, saves and refreshes the buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SceneManagement;
using Stores;

public class LevelsHandler : MonoBehaviour, IGSSInAppPurchases {



	[Header("Level Buttons")]
	public List<Button> LevelButtons = new List<Button>();

	public GameObject Load_Screen;
	/// <summary>
	/// When false, LevelStatus enables every level button whatever the saved progress.
	/// </summary>
	public bool Locked;
	/// <summary>
	/// Set by LevelStart. While non-null, Update copies its progress into the bar.
	/// </summary>
	AsyncOperation async;
	public  Slider FillBar;
	/// <summary>
	/// Hidden by LevelStatus once ten levels are unlocked. Locals of the same name shadow it, hence
	/// this.unlockLevels there.
	/// </summary>
	public GameObject unlockLevels;
    public GameObject unlockchapters;
	public GameObject unlockLevelsDialogue;
    public GameObject unlockAllChapter;
    public Button Mode2Btn;
    void Awake()
    {
        AdsUtility.hideBigBanner();
    }
	void Start ()
	{
		// Resets time scale because Invoke delays use scaled time. At zero, the popup below would
		// never appear.
		Time.timeScale = 1.0f;
		FillBar.value = 0;

        DataHandler.Instance.Data = SaveLoadManager.LoadData();

        if (!DataHandler.Instance.Data.removeAds && !GameManager.Instance.isAdsStop)
        {
            AdsUtility.showBanner();;
        }
        if (DataHandler.Instance.Data.chapters[1].isUnlock)
        {
            Mode2Btn.interactable = true;
            unlockchapters.SetActive(false);
        }
        if (!DataHandler.Instance.Data.chapters[1].isUnlock )
        {
            // Invoke calls by method name, so renaming showUnlockChapterPop breaks this without a
            // compile error.
            Invoke("showUnlockChapterPop", 2f);
        }


	}
    void showUnlockChapterPop()
    {
        unlockAllChapter.SetActive(true);
    }
	void Init()
	{
		int unlockLevels = 1;
		if (GameManager.Instance.isSimpleMode)
		{
            unlockLevels = DataHandler.Instance.Data.chapters[0].unlockLevels;
		}
		else
		{
            unlockLevels = DataHandler.Instance.Data.chapters[1].unlockLevels;
		}

        // Shows the unlock offer only when both chapters are below ten unlocked levels.
        if (DataHandler.Instance.Data.chapters[0].unlockLevels < 10 &&
            DataHandler.Instance.Data.chapters[1].unlockLevels< 10)
		{
            unlockLevelsDialogue.SetActive(true);
		}
	}
	public void btnUnlockLevels ()
	{
		SoundManager.Instance.PlayClickSound ();
		// Simple mode buys SKUS[3]; the other mode buys SKUS[10].
		if (GameManager.Instance.isSimpleMode) {
			PELDERIXInAppPurchases.PurchaseItem (PELDERIXInAppPurchases.instance.SKUS [3].ID, this);
		} else {
			PELDERIXInAppPurchases.PurchaseItem (PELDERIXInAppPurchases.instance.SKUS [10].ID, this);
		}
	}

    public void btnUnlockChapters()
    {
        SoundManager.Instance.PlayClickSound();

       PELDERIXInAppPurchases.PurchaseItem(PELDERIXInAppPurchases.instance.SKUS[11].ID, this);

    }

	void Update ()
	{
		// GetKey is true on every frame the key is held, so the load may be requested repeatedly.
		if (Application.platform == RuntimePlatform.Android && Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel (1);
		}
		if (async != null) {
			FillBar.value = async.progress;
			// Unity reports load progress only up to 0.9 before scene activation, so the bar is
			// snapped to full at that point.
			if (async.progress >= 0.9f) {
				FillBar.value = 1.0f;
			}
		}


	}

	void LevelStatus ()
	{
		DataHandler.Instance.Data = SaveLoadManager.LoadData ();
		int unlockLevels = 1;
		if (GameManager.Instance.isSimpleMode)
		{
            unlockLevels = DataHandler.Instance.Data.chapters[0].unlockLevels;
		}
		else
		{
            unlockLevels = DataHandler.Instance.Data.chapters[1].unlockLevels;
		}
		for (int i = 0; i < LevelButtons.Count; i++) 
		{
			// With 3 unlocked levels and Locked set, buttons 0 to 2 are enabled and the rest
			// disabled.
			if (i >= unlockLevels && Locked) {
                LevelButtons[i].interactable = false;
			} else {
				LevelButtons [i].interactable = true;
			}
		}
		// Ten counts as all levels, the same value the level purchases write.
		if (unlockLevels >= 10) 
		{
			this.unlockLevels.SetActive (false);
		}
	}

	public void PlayLevel (int level)
	{
		SoundManager.Instance.PlayClickSound ();
		GameManager.Instance.CurrentLevel = level;
		GameManager.Instance.SessionStatus = 1;

        // For level 4, the logged event is "LevelSelected_4".
        string eventMessage = "LevelSelected" + "_"+ GameManager.Instance.CurrentLevel.ToString();
        CustomAnalytics.logDesignEvent(eventMessage);

		StartCoroutine (LevelStart ());
	}

	IEnumerator LevelStart ()
	{
		async = Application.LoadLevelAsync (3);
		yield return async;
	}

	public void ModeSelection (bool issimplemode)
	{
		GameManager.Instance.isSimpleMode = issimplemode;
		LevelStatus ();
		Init ();
	}

	public void BackBtn ()
	{
		SoundManager.Instance.PlayClickSound ();
		// Returns to the scene one build index below the current one.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
	}

	public void GameQuit ()
	{
		Application.Quit ();
	}

    public void PurchaseSuccessful (string id)
    {
        Debug.LogError ("====================="+id);
        // Reloads saved data before applying the purchase, so the save keeps the other persisted
        // fields.
        DataHandler.Instance.Data = SaveLoadManager.LoadData ();
        switch (id)
        {
            case "com.pelderix.police.bike.extreme.gangster.chase.alllevels":
                DataHandler.Instance.Data.chapters [0].unlockLevels = 10;
                    SaveLoadManager.SaveDate (DataHandler.Instance.Data);
                    unlockLevelsDialogue.SetActive (false);
                    LevelStatus ();
                break;

            case "com.pelderix.police.bike.extreme.gangster.chase.levels2":
                    DataHandler.Instance.Data.chapters [1].unlockLevels = 10;
                    SaveLoadManager.SaveDate (DataHandler.Instance.Data);
                    unlockLevelsDialogue.SetActive (false);
                    LevelStatus ();
                break;

                // Unlocks the second chapter but leaves its level count untouched.
                case "com.pelderix.police.bike.extreme.gangster.chase.chapters":
                    DataHandler.Instance.Data.chapters[1].isUnlock = true;
                    unlockchapters.SetActive(false);
                    unlockAllChapter.SetActive(false);
                    Mode2Btn.interactable = true;
                    SaveLoadManager.SaveDate(DataHandler.Instance.Data);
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
