/// <summary>
/// Shares the chosen mode, level and session status through one static Instance.
/// </summary>
public class GameManager
{
    public static GameManager Instance = new GameManager();
    public bool isAdsStop;
    public bool isSimpleMode;
    public int CurrentLevel;
    public int SessionStatus;
}
