/*
 * Drives an on-screen joystick: pointer events move the knob object in control, keep it within 75
 * units of its parent's origin, and turn its offset into anglePlayer in degrees and
 * velocityPlayer, at most lengthV long. One persistent instance survives scene loads and is
 * reached through Instance. Releasing the pointer or leaving the area recentres the knob and
 * zeroes both outputs.
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour {

    private static ButtonControl _instance;

    private const float vAngle = 30; //deg, for ratio attack, not use
    private const float lengthV = 7; // for velocity

    public GameObject control;

    public Vector2 velocityPlayer;
    public float anglePlayer;
    public Vector2 loc;

    private bool flagTouch = false;
    private bool flagMouse = false;

    private Vector2 posT;

    // Constructs the object and protects from external instantiation
    protected ButtonControl() { }

    public static ButtonControl Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// A later ButtonControl that finds another already present destroys its own game object, so
    /// Instance keeps the existing one.
    /// </summary>
    void Awake()
    {
        var objs = FindObjectsOfType(typeof(ButtonControl));
        if (objs.Length > 1)
        {
            Destroy(this.gameObject);
            return;
        }
        _instance = this;

        DontDestroyOnLoad(this.gameObject);
    }

    public void OnDestroy()
    {
        // Only the registered instance clears the reference, so a destroyed duplicate leaves it
        // intact.
        if (_instance == this)
            _instance = null;
    }

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        loc = control.transform.localPosition;
    }

    public void onPointEnter()
    {
        if (!flagTouch)
        {
            Vector3 pos = Input.mousePosition;
            activeControl(new Vector2(pos.x, pos.y));
        }
    }

    public void onDrag()
    {
        Vector3 pos = Input.mousePosition;
        if (!flagTouch)
        {
            activeControl(new Vector2(pos.x, pos.y));
        } else
        {
            moveControl(new Vector2(pos.x, pos.y));
        }

    }

    public void onDrop()
    {
        deactiveControl();
    }

    public void onPointExit()
    {
        deactiveControl();
    }

    public void activeControl(Vector2 pos)
    {
        flagTouch = true;
        // The first move is measured from the knob's local position plus this object's position;
        // after that, each move uses the previous pointer position.
        posT = new Vector2(control.transform.localPosition.x + transform.position.x, control.transform.localPosition.y + transform.position.y);
        moveControl(pos);
    }

    public void moveControl(Vector2 pos)
    {
        
        if (flagTouch)
        {
            float vx = pos.x - posT.x;
            float vy = pos.y - posT.y;

            if (vx != 0 || vy != 0)
            {
                posT = pos;
                control.transform.Translate(new Vector3(vx, vy, 0));
                float lengthPos = control.transform.localPosition.magnitude;
                float max = 75;
                // Scales back along the same direction to radius 75: (90, 120), with length 150,
                // becomes (45, 60).
                if (lengthPos > max)
                {
                    float vxx = max * control.transform.localPosition.x / lengthPos;
                    float vyy = max * control.transform.localPosition.y / lengthPos;
                    lengthPos = max;
                    control.transform.localPosition = new Vector3(vxx, vyy, 0);
                }

                anglePlayer = 0;
                velocityPlayer = Vector2.zero;

                if (lengthPos != 0)
                {
                    // Asin yields -90 to 90 degrees, and mirroring for negative x covers the left
                    // half: (-75, 0) gives 180 and (-53, -53) gives 225.
                    anglePlayer = Mathf.Asin(control.transform.localPosition.y / lengthPos);
                    anglePlayer = (anglePlayer * 180) / Mathf.PI;
                    if (control.transform.localPosition.x < 0)
                    {
                        anglePlayer = 180 - anglePlayer;
                    }
                }

                // Full deflection gives speed lengthV: the clamped (45, 60) yields (4.2, 5.6).
                velocityPlayer.x = lengthV * control.transform.localPosition.x / max;
                velocityPlayer.y = lengthV * control.transform.localPosition.y / max;

            }
        } 
    }

    public void deactiveControl()
    {
        flagTouch = false;
        control.transform.localPosition = new Vector3(0, 0, 0);
        anglePlayer = 0;
        velocityPlayer = Vector2.zero;
    }
}
