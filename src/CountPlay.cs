/*
 * Plays the start countdown while the match state is Startng: the text grows and fades, resets for
 * each following number, and at the end of the third cycle hides itself, calls initLevel and only
 * then sets the match to Playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountPlay : MonoBehaviour {
    public Animator ani;
    public AnimationClip aniclip;
    public Text text;
    int count = 0;
    protected float scale = 1;
    protected float colorAlpha = 1;

    public CountPlay() { }

	// Use this for initialization
	void Start () {
        scale = 1;
        colorAlpha = 1;
	}

    void FixedUpdate() {
        if (Playercontrol.Instance.stateMatch == MatchState.Startng)
        {
            if (scale < 6)
            {
                float vv = 1 / Time.fixedDeltaTime;
                // Adds 5 × fixedDeltaTime per step, so scale goes from 1 to 6 and alpha falls to 0
                // in about a second, for example 50 steps of 0.1 at 0.02 s.
                scale += 5 / vv;
                colorAlpha -= 1 / vv;
                gameObject.transform.localScale = new Vector3(scale, scale, 1);
                text.color = new Color(1, 1, 1, colorAlpha);
            } else
            {
                count++;
                if (count < 3)
                {
                    text.text = "" + (3 - count);
                    scale = 1;
                    colorAlpha = 1;
                } else
                {
                    gameObject.transform.localScale = new Vector3(1, 1, 1);
                    gameObject.SetActive(false);
                    Playercontrol.Instance.initLevel();
                    Playercontrol.Instance.stateMatch = MatchState.Playing;
                }
            }
        }
    }
}
