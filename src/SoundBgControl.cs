/*
 * Starts or stops the looping background music at scene start from the saved setting_sound flag,
 * where a missing key counts as on; Instance is cleared when the object is destroyed.
 */
using UnityEngine;

public class SoundBgControl : MonoBehaviour {

    public AudioSource soundbg;    
    private static SoundBgControl _instance = null;

    public static SoundBgControl Instance
    {
        get { return _instance; }
    }

    void Start() {
        _instance = this;        
        bool flag = PlayerPrefs.GetInt("setting_sound", 1) == 1;
        if (flag)
        {
            playbg();
        }
        else
        {
            stopbg();
        }
    }

    void OnDestroy()
    {
        _instance = null;
    }

    public void playbg()
    {
        soundbg.loop = true;
        soundbg.Play();    
    }

    public void stopbg()
    {
        soundbg.Stop();
    }
}
