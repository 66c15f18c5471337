using UnityEngine;

/// <summary>
/// Persistent singleton for the leaderboard service. Only the first instance survives, so the copy
/// that arrives when the menu loads again destroys itself.
/// </summary>
public class GameCenterHelper : MonoBehaviour
{
    private static GameCenterHelper _instance;

    public static GameCenterHelper Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        var objs = FindObjectsOfType(typeof(GameCenterHelper));
        if (objs.Length > 1)
        {
            Destroy(this.gameObject);
            return;
        }
        _instance = this;

        DontDestroyOnLoad(this.gameObject);
    }

    public void ShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }
}
