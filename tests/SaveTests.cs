/*
 * A fresh temp folder has no save file, so LoadData returns defaults; comparing the JSON
 * afterwards checks that each changed field survives a save and a load.
 */
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void NoFileGivesANewSaveAndWhatIsSavedComesBack()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        var data = SaveLoadManager.LoadData();
        Assert.Equal(0, data.coins);
        Assert.False(data.removeAds);
        Assert.Equal(new[] { true, false, false, false, false, false }, data.Guns.Select(gun => gun.isUnlock));
        Assert.Equal(new[] { (true, 1), (false, 1) }, data.chapters.Select(chapter => (chapter.isUnlock, chapter.unlockLevels)));

        data.coins = 250;
        data.removeAds = true;
        data.Guns[3].isUnlock = true;
        data.chapters[1].unlockLevels = 7;
        SaveLoadManager.SaveDate(data);
        Assert.Equal(JsonUtility.ToJson(data), JsonUtility.ToJson(SaveLoadManager.LoadData()));
    }
}
