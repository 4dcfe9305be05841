/*
 * Covers the level select handler, which Build leaves active with Mode2Btn not interactable and
 * scene 2 recorded as loaded. Build gives it ten level buttons, LevelButtons0 to LevelButtons9.
 * Buttons reads them as a row of T for interactable and F otherwise, e.g. TTTFFFFFFF for three
 * open levels.
 */
using Stores;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelsTests
{
    static string Buttons(Play play) =>
        string.Concat(Enumerable.Range(0, 10).Select(i => play.Get<Button>("LevelButtons" + i).interactable ? "T" : "F"));

    [Fact]
    public void OpeningOffersTheChaptersTwoSecondsLaterWhileChapterOneIsLocked()
    {
        var play = new Play("LevelsHandler");
        // Time is frozen before the first frame; the assertion after the waits shows that the
        // handler sets timeScale back to 1, without which no game time would pass.
        Time.timeScale = 0;
        play.Steps("unlockchapters unlockAllChapter", "wait 1.9 => on off", "wait 0.2 => on on");
        Assert.Equal(1, Time.timeScale);
        Assert.EndsWith("ads: hide big banner\nads: show banner\n", play.output.ToString());
        Assert.False(play.Get<Button>("Mode2Btn").interactable);

        play = new Play("LevelsHandler", data => (data.removeAds, data.chapters[1].isUnlock) = (true, true));
        play.Steps("unlockchapters unlockAllChapter", "wait 3 => off off");
        Assert.DoesNotContain("ads: show banner", play.output.ToString());
        Assert.True(play.Get<Button>("Mode2Btn").interactable);
    }

    [Fact]
    public void ChoosingAModeLocksTheLevelsPastThatChaptersUnlockedOnes()
    {
        // Chapter 0 opens 3 levels and chapter 1 all 10, so the button rows show which chapter
        // each mode reads.
        var play = new Play("LevelsHandler", data => (data.chapters[0].unlockLevels, data.chapters[1].unlockLevels) = (3, 10));
        play.Run("wait 0.1").Click("ModeSelection true");
        Assert.True(GameManager.Instance.isSimpleMode);
        Assert.Equal("TTTFFFFFFF", Buttons(play));
        Assert.Equal("on off", play.States("unlockLevels unlockLevelsDialogue"));
        play.Click("ModeSelection false");
        Assert.False(GameManager.Instance.isSimpleMode);
        Assert.Equal("TTTTTTTTTT", Buttons(play));
        Assert.Equal("off", play.States("unlockLevels"));
    }

    [Fact]
    public void PlayingALevelLoadsSceneThreeWhileTheBarFollowsTheProgress()
    {
        // Progress rises 0.1 a frame: the five frames after the click reach 0.5, and of the next
        // ten, the fourth reaches 0.9 and the fifth finishes and loads scene 3, leaving the bar at
        // 1.
        var play = new Play("LevelsHandler").Run("wait 0.1").Click("PlayLevel 4").Run("wait 0.1");
        Assert.Equal((4, 1), (GameManager.Instance.CurrentLevel, GameManager.Instance.SessionStatus));
        Assert.Contains("analytics: LevelSelected_4", play.output.ToString());
        Assert.Equal(0.5f, play.Get<Slider>("FillBar").value, 0.01f);
        play.Run("wait 0.2");
        Assert.Equal(1f, play.Get<Slider>("FillBar").value);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void StoreProductsChangeNothingUnpaidAndUnlockWhenPaid()
    {
        // A new temp folder has no save file, so matching a new GameData also holds if the unpaid
        // clicks wrote nothing.
        var play = new Play("LevelsHandler").Run("wait 2.1").Click("ModeSelection true", "btnUnlockLevels", "btnUnlockChapters");
        Assert.Equal(JsonUtility.ToJson(new GameData()), JsonUtility.ToJson(SaveLoadManager.LoadData()));
        Assert.Equal("on on", play.States("unlockLevelsDialogue unlockAllChapter"));

        PELDERIXInAppPurchases.paid = true;
        play.Click("btnUnlockLevels");
        Assert.Equal(10, SaveLoadManager.LoadData().chapters[0].unlockLevels);
        Assert.Equal("off off", play.States("unlockLevels unlockLevelsDialogue"));
        Assert.Equal("TTTTTTTTTT", Buttons(play));
        play.Click("ModeSelection false", "btnUnlockLevels", "btnUnlockChapters");
        var saved = SaveLoadManager.LoadData();
        Assert.Equal((10, true), (saved.chapters[1].unlockLevels, saved.chapters[1].isUnlock));
        Assert.True(play.Get<Button>("Mode2Btn").interactable);
        Assert.Equal("off off", play.States("unlockchapters unlockAllChapter"));
    }

    [Fact]
    public void LeavingGoesBackAndQuitting()
    {
        // Escape is held for one frame, and both ways of leaving end on scene 1; each Build clears
        // hasQuit first.
        new Play("LevelsHandler").Run("wait 0.1", "key Escape");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        new Play("LevelsHandler").Run("wait 0.1").Click("BackBtn", "GameQuit");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Application.hasQuit);
    }
}
