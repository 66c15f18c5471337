/*
 * Level-select button: init reads the level's saved count from PlayerPrefs, shows the lock image
 * when the count is negative, and enables up to three starte or startd children to match it. A
 * click loads the scene "Level" plus the number, but only when the level is unlocked. The static
 * helpers read and write the same per-level keys, with -1 as the locked default.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonLevelControl : MonoBehaviour {
    public int mLevel;
    protected int mNumStart;
    public Text text;
    public Image imglock;
    
    public ButtonLevelControl() { }

    public void init(int level)
    {
        mLevel = level;
        text.text = level.ToString();
        mNumStart = getStart(level);
        // Level 1 counts as unlocked even with no saved record.
        if (level == 1 && mNumStart < 0)
            mNumStart = 0;
        if (mNumStart < 0)
        {
            imglock.gameObject.SetActive(true);
        } else
        {
            imglock.gameObject.SetActive(false);
        }
        for(int x=0;x<3;x++)
        {
            GameObject bte = gameObject.transform.FindChild("starte" + (x+1)).gameObject;
            GameObject btd = gameObject.transform.FindChild("startd" + (x+1)).gameObject;
            // A count of 2 shows starte1, starte2 and startd3; a count of 0 or less hides all six.
            if (mNumStart <= 0)
            {
                bte.SetActive(false);
                btd.SetActive(false);
            } else
            {
                bte.SetActive(x < mNumStart);
                btd.SetActive(x >= mNumStart);
            }
        }
    }

    public static void UnLockLevel(int level)
    {
        PlayerPrefs.SetInt("MapStage" + level, 0);
    }

    public static void SaveStart(int level, int start)
    {
        PlayerPrefs.SetInt("MapStage" + level, start);
    }

    public static int getStart(int level)
    {
        return PlayerPrefs.GetInt("MapStage" + level, -1);
    }

    public static void SavePoint(int level, int point)
    {
        PlayerPrefs.SetInt("MapStagePoint" + level, point);
    }

    public static int getPoint(int level)
    {
        return PlayerPrefs.GetInt("MapStagePoint" + level, 0);
    }

    /// <summary>
    /// Unlike init, this has no level 1 exception: with no record it returns false.
    /// </summary>
    public static bool IsUnLock(int level)
    {
        return PlayerPrefs.GetInt("MapStage" + level, -1) >= 0;
    }

    public void OnClickBt()
    {
        if (mNumStart >= 0)
        {
            Application.LoadLevel("Level" + mLevel);
        }
    }
}
