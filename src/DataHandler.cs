using System;

/// <summary>
/// Holds the save in Data. A new save has only gun 0 and chapter 0 unlocked.
/// </summary>
public class DataHandler
{
    public static DataHandler Instance = new DataHandler();
    public GameData Data = new GameData();
}

[Serializable]
public class GameData
{
    public int coins;
    public bool removeAds;
    public GunData[] Guns = { new GunData { isUnlock = true }, new GunData(), new GunData(), new GunData(), new GunData(), new GunData() };
    public ChapterData[] chapters = { new ChapterData { isUnlock = true, unlockLevels = 1 }, new ChapterData { unlockLevels = 1 } };
}

[Serializable]
public class GunData
{
    public bool isUnlock;
}

[Serializable]
public class ChapterData
{
    public bool isUnlock;
    public int unlockLevels;
}
