/*
 * Drives the main menu: it restores the sound setting from PlayerPrefs and handles the menu
 * buttons. The sound choice is kept in three places that Start and onClickBtSetting keep in step:
 * the stored "setting_sound" integer, which of the two sound buttons is shown, and valueSound, the
 * volume other scripts pass when playing one-shot effects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuControl : MonoBehaviour
{

    private static MenuControl _instance = null;

    /// <summary>
    /// Null until this component's Start has run, since only Start assigns it.
    /// </summary>
    public static MenuControl Instance
    {
        get { return _instance; }
    }

    

   
    public Animator yourAnimator;
    public Button btSoundOn;
    public Button btSoundOff;
    protected bool isSoundOn =true;
    /// <summary>
    /// 1.0 when sound is on and 0.3 when off, so effects using it stay audible at a lower level.
    /// </summary>
    public float valueSound = 1.0f;


   


    protected MenuControl()
    {

    }

    public int[] arrPoint;
    public int[] arrStart;
    // Use this for initialization
    void Start()
    {
        _instance = this;
        yourAnimator = gameObject.GetComponent<Animator>();
        // A missing key defaults to 1, so sound starts on.
        isSoundOn = PlayerPrefs.GetInt("setting_sound", 1)==1;
        btSoundOn.gameObject.SetActive(isSoundOn);
        btSoundOff.gameObject.SetActive(!isSoundOn);
        arrPoint = new int[6];
        arrStart = new int[6];
        for (int i = 0; i < 6; i++)
        {
            arrPoint[i] = 0;
            arrStart[i] = 0;
        }
        // The background music object may be absent, so each call on it is guarded.
        if (isSoundOn)
        {
            valueSound = 1.0f;
            if(SoundBgControl.Instance!=null)
                SoundBgControl.Instance.playbg();
        }
        else
        {
            valueSound = 0.3f;
            if (SoundBgControl.Instance != null)
                SoundBgControl.Instance.stopbg();
        }
      
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// On the first press each Animator is only switched on and starts from its default state;
    /// later presses play "hideMenu" and "showSelectlevel" explicitly.
    /// </summary>
    public void onClickBtPlay()
    {
        if (!yourAnimator.enabled)
        {
            yourAnimator.enabled = true;
        }
        else
        {
            yourAnimator.Play("hideMenu");
        }

        if (!SelectLevelControl.Instance.yourAnimator.enabled)
        {
            SelectLevelControl.Instance.yourAnimator.enabled = true;
        }
        else
        {
            SelectLevelControl.Instance.yourAnimator.Play("showSelectlevel");
        }

    }
    public void onClickBtRank()
    {

        GameCenterHelper.Instance.ShowLeaderBoard();
    }
    public void onClickBtRate()
    {
        Application.OpenURL("market://details?id=com.12345678");
    }
    public void onClickBtSetting()
    {
       // Flip the flag first, then derive the stored integer and volume from it: on gives 1 and
       // 1.0, off gives 0 and 0.3.
       isSoundOn = !isSoundOn;
        int isSoundOnIntValue=1;
        valueSound = 1.0f;
        if (!isSoundOn)
        {
            isSoundOnIntValue = 0;
            valueSound = 0.3f;
        }
        PlayerPrefs.SetInt("setting_sound", isSoundOnIntValue);
        btSoundOn.gameObject.SetActive(isSoundOn);
        btSoundOff.gameObject.SetActive(!isSoundOn);

        if (isSoundOnIntValue == 1)
        {
            // As in Start, the background sound object may be absent.
            if (SoundBgControl.Instance != null)
                SoundBgControl.Instance.playbg();
        }
        else
        {
            if (SoundBgControl.Instance != null)
                SoundBgControl.Instance.stopbg();

        }
    }










}
