/*
 * Drives one fight level for the player's ragdoll: each frame it steers the head from
 * ButtonControl's velocity, runs the play clock and fits the camera around the player and the
 * enemies in the static listEnemy. doSlowmotion drops Time.timeScale and Update ramps it back to
 * 1, moving fight states from Fight to Fighting at 0.2 and back to Free at 0.9. A positive
 * flagEndGame plus aniengame grows an end text, then at full speed opens the win or lose panel and
 * tries an ad. initLevel, updateBlood and calculateRank keep health, the damage tint and saved
 * stars and points.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Playercontrol : MonoBehaviour {

    /// <summary>
    /// Set in Start, so Instance is null until this object's Start has run, and afterwards it
    /// points at the latest Playercontrol to start.
    /// </summary>
    private static Playercontrol _instance;

    public GameObject head;
    private Rigidbody2D head_rb;
    public AudioSource audiosource;        
    public ParticleSystem EffectColisson;
    public ParticleSystem EffectFight;
    public List<ParticleSystem> listEffect = new List<ParticleSystem>();
    /// <summary>
    /// Captured in Start before any slow motion; scaling it by timeScale keeps one physics step per
    /// original interval of real time while time runs slow.
    /// </summary>
    protected float originfixedDeltaTime;
    public PlayState playerStateFight;
    public float TotalBloodPlayer;
    public float TotalBloodEnemy;
    public float myBlood;    
    public int count4Collision;
    public int level;
    /// <summary>
    /// Static, so it outlives scene loads; every scene-change handler below clears it first. Its
    /// enemies drive the camera fit, the fight-state resets and initLevel.
    /// </summary>
    public static List<EnemyControl> listEnemy = new List<EnemyControl>();
    public int countEnemy;
    public float countTimePlaying;
    public int countEnemyMoveFight;
    public PhysicsMaterial2D myMaterial;
    public Text clockTimePlay;
    public MatchState stateMatch = MatchState.Playing;
    //Camera
    public Camera myCamera;
    /// <summary>
    /// Target orthographic size that updateCamera eases toward; 7 is the win or lose view and the
    /// most that updateCamera lets the size grow to.
    /// </summary>
    protected float sizeCamera = 7;
    /// <summary>
    /// Target camera centre for updateCamera; the shown code sets it only to 0, on win, on lose or
    /// when the zoom reaches 7.
    /// </summary>
    protected float xCamera;
    protected float yCamera;
    //Pannel EndGame
    public GameObject PannelWin;
    public GameObject PannelLose;
    /// <summary>
    /// 0 means no end sequence; 1 means win and any other positive value lose, read by Update once
    /// time is back to full speed.
    /// </summary>
    public int flagEndGame;
    //Blood
    public SpriteRenderer blood1;
    public SpriteRenderer blood2;
    public Text textEndGame;
    public AudioClip soundCollision;
    public AudioClip soundFighting;

    /// <summary>
    /// Unity creates the component itself, so the protected constructor keeps other code from
    /// creating it with new.
    /// </summary>
    protected Playercontrol()
    {
    }

	/// <summary>
	/// Makes both blood overlays fully transparent so updateBlood starts from no damage tint, and
	/// caches the physics step before any slow motion changes it.
	/// </summary>
	void Start () {
        _instance = this;        
        playerStateFight = PlayState.Free;
        originfixedDeltaTime = Time.fixedDeltaTime;
        head_rb = head.GetComponent<Rigidbody2D>();
        audiosource = GetComponent<AudioSource>();
        Color color = blood1.color;
        color.a = 0f;
        blood1.color = color;
        blood2.color = color;
        flagEndGame = 0;
        countEnemyMoveFight = 0;
    }

    public static Playercontrol Instance
    {
        get { return _instance; }
    }

    public Rigidbody2D getHeadRigidbody()
    {
        return head_rb;
    }
	
	// Update is called once per frame
	void Update () {
        // Input moves the head only while playing and Free, so in Fight, Fighting, Collison or Die
        // physics keeps control; a zero input vector is skipped, so the head keeps its current
        // velocity instead of stopping.
        if (stateMatch == MatchState.Playing && ButtonControl.Instance.velocityPlayer.magnitude != 0 && playerStateFight == PlayState.Free)
        {            
            head_rb.velocity = ButtonControl.Instance.velocityPlayer;            
        }
        if (stateMatch == MatchState.Playing)
        {
            // Unscaled time keeps the clock at real speed during slow motion; for example 125.7
            // seconds gives minute 2 and second 5, shown as "02:05".
            countTimePlaying += Time.unscaledDeltaTime;
            int minute = (int)countTimePlaying / 60;
            int second = (int)countTimePlaying % 60;

            clockTimePlay.text = string.Format("{0:00}:{1:00}", minute, second);
            // detectZoomCamera places the camera and picks a zoom target, and updateCamera below
            // then eases the size toward that target.
            detectZoomCamera();
        }
        else if (stateMatch == MatchState.Lose || stateMatch == MatchState.Win )
        {
            sizeCamera = 7f;
            xCamera = 0f;
            yCamera = 0f;
        }        
        updateCamera();
        // Time scale recovers linearly: with slowdownlenght 3 each real second adds 1/3, so from
        // 0.025 it reaches 1 after about 2.9 real seconds. The clamp stops it at exactly 1, and
        // fixedDeltaTime follows it.
        Time.timeScale += (1.0f / slowdownlenght) * Time.unscaledDeltaTime;
        Time.timeScale = Mathf.Clamp(Time.timeScale, 0f, 1f);                
        Time.fixedDeltaTime = Time.timeScale * originfixedDeltaTime;
        if (Time.timeScale >= 0.2f)
        {
            // Once the ramp passes 0.2, a pending Fight turns into Fighting for the player and for
            // each enemy in listEnemy.
            if (playerStateFight == PlayState.Fight)
            {
                playerStateFight = PlayState.Fighting;
                head_rb.AddForce(Vector2.zero);
            }
            for (int i=0; i<listEnemy.Count; i++)
            {
                if (listEnemy[i].enemyStateFight == PlayState.Fight)
                {
                    listEnemy[i].enemyStateFight = PlayState.Fighting;
                }
            }
        }

        // At 0.9 every state except Free and Die, Collison included, goes back to Free, so input
        // can steer the head again; Die is kept.
        if (Time.timeScale >= 0.9f)
        {
            if (playerStateFight != PlayState.Free && playerStateFight != PlayState.Die)
            {
                playerStateFight = PlayState.Free;
            }
            for (int i = 0; i < listEnemy.Count; i++)
            {
                if (listEnemy[i].enemyStateFight != PlayState.Free && listEnemy[i].enemyStateFight != PlayState.Die)
                {
                    listEnemy[i].enemyStateFight = PlayState.Free;
                }
            }
        }        
        
        // The end text grows 0.005 per frame from aniengame's 0.2, so it reaches the 1.2 cap after
        // 200 frames.
        if (flagEndGame > 0)
        {
            textEndGame.transform.localScale += new Vector3(0.005f, 0.005f, 0);
            if (textEndGame.transform.localScale.x >= 1.2f)
            {
                textEndGame.transform.localScale = new Vector3(1.2f, 1.2f, 1);
            }

            // timeScale is clamped to 1, so this waits for the slow-motion ramp to finish;
            // clearing flagEndGame makes the panel, the ad attempt and the hiding of the text
            // happen once.
            if (Time.timeScale >= 1f)
            {
                if (flagEndGame == 1)
                {
                    //Finish Level: Win 
                    PannelWin.SetActive(true);
                }
                else
                { //Lose 
                    PannelLose.SetActive(true);
                }
                showAds();
                slowdownlenght = 3;
                flagEndGame = 0;
                textEndGame.gameObject.SetActive(false);
            }
        }        
    }

    //Caculate new position Camera
    public void detectZoomCamera()
    {        
        // The player and each enemy need children named body_2 and head; FindChild returns null
        // otherwise, and reading position then throws.
        Vector3 bodyPlayer = transform.FindChild("body_2").position;
        Vector3 headPlayer = transform.FindChild("head").position;

        Vector3 centerPos = bodyPlayer;        
        float max = 0;        

        // An enemy's spread is the larger of its body-to-body and head-to-head distance from the
        // player, and the largest spread over all enemies sets the zoom; enemy bodies are also
        // summed for the centre.
        for (int i=0; i<listEnemy.Count; i++)
        {
            Vector3 bodyEnemy = listEnemy[i].gameObject.transform.FindChild("body_2").position;
            Vector3 headEnemy = listEnemy[i].gameObject.transform.FindChild("head").position;
            Vector3 vt1 = bodyEnemy - bodyPlayer;
            Vector3 vt2 = headEnemy - headPlayer;
            centerPos += bodyEnemy;
            float d1 = vt1.magnitude;
            float d2 = vt2.magnitude;
            if (d2 > d1)
            {
                d1 = d2;
            }            
            if (d1 > max)
            {                
                max = d1;
            }
        }
        
        // The spread is clamped to 3..20 and mapped linearly to a size of 3.5..7.5: a spread of
        // 11.5 gives 4*8.5/17 + 3.5 = 5.5. With no enemies max stays 0, becomes 3 and gives 3.5,
        // though updateCamera caps growth at 7.
        if (max > 20) max = 20;
        else if (max < 3) max = 3;
        // Records the smallest and largest clamped spread seen so far.
        if (minSpread > max) minSpread = max;
        if (max > maxSpread) maxSpread = max;
        sizeCamera = 4*(max-3)/17f +3.5f;
        // Averages the player's body with each enemy body, so the divisor counts the player as
        // well; the camera's depth stays fixed at -10.
        centerPos /= (1 + listEnemy.Count);
        myCamera.transform.position = new Vector3(centerPos.x, centerPos.y, -10);
    }
    private float maxSpread;
    /// <summary>
    /// Starts above the clamp's upper bound of 20, so the first spread replaces it.
    /// </summary>
    private float minSpread = 100f;
    //Do update Camera
    public void updateCamera()
    {
        float deltaX = 0.2f;
        float deltaY = 0.1f;

        float offsetX = 0;
        float offsetY = 0;
        float offsetZ = 0;

        if (myCamera.transform.position.x != xCamera)
        {            
            offsetX = deltaX;
            if (xCamera < myCamera.transform.position.x) offsetX = -offsetX;            
            if (Mathf.Abs(myCamera.transform.position.x - xCamera) < Mathf.Abs(offsetX))
            {
                offsetX = xCamera - myCamera.transform.position.x;
            }
        }
 
        if (myCamera.transform.position.y != yCamera)
        {
            // The vertical step also uses deltaX, 0.2.
            offsetY = deltaX;
            if (xCamera < myCamera.transform.position.y) offsetY = -offsetY;
            if (Mathf.Abs(myCamera.transform.position.y - yCamera) < Mathf.Abs(offsetY))
            {
                offsetY = yCamera - myCamera.transform.position.y;
            }
        }
        if (myCamera.orthographicSize != sizeCamera)
        {
            offsetZ = deltaY;
            if (sizeCamera < myCamera.orthographicSize) offsetZ = -offsetZ;            
            if (Mathf.Abs(myCamera.orthographicSize - sizeCamera) < Mathf.Abs(offsetZ))
            {
                offsetZ = sizeCamera - myCamera.orthographicSize;
            }
            else if (myCamera.orthographicSize + offsetZ > 7f)
            {
                offsetZ = 7f - myCamera.orthographicSize;
                sizeCamera = 7f;                                
                yCamera = 0;
                xCamera = 0;
            }
        }
        // Translate moves along the camera's own axes by default.
        if (offsetX != 0 || offsetY != 0)
            myCamera.transform.Translate(new Vector3(offsetX, offsetY, 0));
        if (offsetZ != 0f)
            myCamera.orthographicSize += offsetZ;
    }
    /// <summary>
    /// Time scale set by doSlowmotion; Update then ramps it back by 1/slowdownlenght per real
    /// second.
    /// </summary>
    public float slowdownfactor = 0.025f;
    public float slowdownlenght = 3;
    /// <summary>
    /// Sets timeScale and the physics step together so they stay in proportion; calling again
    /// restarts the ramp from 0.025.
    /// </summary>
    public void doSlowmotion()
    {
        Time.timeScale = slowdownfactor;
        Time.fixedDeltaTime = slowdownfactor * originfixedDeltaTime;
    }

    /// <summary>
    /// Destroying the joints lets head, torso and limbs come apart. Each of the 11 parts then gets
    /// the tag "die" and myMaterial on its Collider2D, which must be present, or the assignment
    /// throws.
    /// </summary>
    public void die()
    {
        List<GameObject> listObject = new List<GameObject>();
        GameObject body1 = transform.FindChild("body_1").gameObject;
        GameObject body2 = transform.FindChild("body_2").gameObject;
        GameObject hand_r = transform.FindChild("hand_r").gameObject;
        GameObject hand_r1 = hand_r.transform.FindChild("hand_1").gameObject;
        GameObject hand_r2 = hand_r.transform.FindChild("hand_2").gameObject;
        GameObject hand_l = transform.FindChild("hand_l").gameObject;
        GameObject hand_l1 = hand_l.transform.FindChild("hand_1").gameObject;
        GameObject hand_l2 = hand_l.transform.FindChild("hand_2").gameObject;

        GameObject leg_r = transform.FindChild("leg_r").gameObject;
        GameObject leg_r1 = leg_r.transform.FindChild("leg_1").gameObject;
        GameObject leg_r2 = leg_r.transform.FindChild("leg_2").gameObject;
        GameObject leg_l = transform.FindChild("leg_l").gameObject;
        GameObject leg_l1 = leg_l.transform.FindChild("leg_1").gameObject;
        GameObject leg_l2 = leg_l.transform.FindChild("leg_2").gameObject;

        listObject.Add(head);        
        listObject.Add(body1);
        listObject.Add(body2);
        listObject.Add(hand_l1);
        listObject.Add(hand_l2);
        listObject.Add(hand_r1);
        listObject.Add(hand_r2);
        listObject.Add(leg_l1);
        listObject.Add(leg_l2);
        listObject.Add(leg_r1);
        listObject.Add(leg_r2);

        HingeJoint2D hingeJoint = head.GetComponent<HingeJoint2D>();
        Destroy(hingeJoint);
        SpringJoint2D springJoint = body1.GetComponent<SpringJoint2D>();
        Destroy(springJoint);
        hingeJoint = body2.GetComponent<HingeJoint2D>();
        Destroy(hingeJoint);
        hingeJoint = hand_l1.GetComponent<HingeJoint2D>();
        Destroy(hingeJoint);
        springJoint = hand_l1.GetComponent<SpringJoint2D>();
        Destroy(springJoint);
        hingeJoint = hand_l2.GetComponent<HingeJoint2D>();
        Destroy(hingeJoint);

        hingeJoint = hand_r1.GetComponent<HingeJoint2D>();
        Destroy(hingeJoint);
        springJoint = hand_r1.GetComponent<SpringJoint2D>();
        Destroy(springJoint);
        hingeJoint = hand_r2.GetComponent<HingeJoint2D>();
        Destroy(hingeJoint);

        hingeJoint = leg_r1.GetComponent<HingeJoint2D>();
        Destroy(hingeJoint);
        springJoint = leg_r1.GetComponent<SpringJoint2D>();
        Destroy(springJoint);
        springJoint = leg_r1.GetComponent<SpringJoint2D>();
        Destroy(springJoint);
        hingeJoint = leg_r2.GetComponent<HingeJoint2D>();
        Destroy(hingeJoint);

        hingeJoint = leg_l1.GetComponent<HingeJoint2D>();
        Destroy(hingeJoint);
        springJoint = leg_l1.GetComponent<SpringJoint2D>();
        Destroy(springJoint);
        hingeJoint = leg_l2.GetComponent<HingeJoint2D>();
        Destroy(hingeJoint);

        for (int i = 0; i < listObject.Count; i++)
        {
            listObject[i].tag = "die";
            listObject[i].GetComponent<Collider2D>().sharedMaterial = myMaterial;
        }    

    }
   
    /// <summary>
    /// Divides the linear and angular velocity of the head and ten other parts by 10000, which
    /// nearly freezes the ragdoll: 5 units per second becomes 0.0005.
    /// </summary>
    public void onFighting()
    {
        GameObject body1 = transform.FindChild("body_1").gameObject;
        GameObject body2 = transform.FindChild("body_2").gameObject;
        GameObject hand_r = transform.FindChild("hand_r").gameObject;
        GameObject hand_r1 = hand_r.transform.FindChild("hand_1").gameObject;
        GameObject hand_r2 = hand_r.transform.FindChild("hand_2").gameObject;
        GameObject hand_l = transform.FindChild("hand_l").gameObject;
        GameObject hand_l1 = hand_l.transform.FindChild("hand_1").gameObject;
        GameObject hand_l2 = hand_l.transform.FindChild("hand_2").gameObject;

        GameObject leg_r = transform.FindChild("leg_r").gameObject;
        GameObject leg_r1 = leg_r.transform.FindChild("leg_1").gameObject;
        GameObject leg_r2 = leg_r.transform.FindChild("leg_2").gameObject;
        GameObject leg_l = transform.FindChild("leg_l").gameObject;
        GameObject leg_l1 = leg_l.transform.FindChild("leg_1").gameObject;
        GameObject leg_l2 = leg_l.transform.FindChild("leg_2").gameObject;

        float ratio = 10000;
        head_rb.velocity = head_rb.velocity / ratio;
        head_rb.angularVelocity = head_rb.angularVelocity / ratio;
        head_rb.AddForce(Vector2.zero);

        Rigidbody2D part_rb = body1.GetComponent<Rigidbody2D>();
        part_rb.velocity = part_rb.velocity / ratio;
        part_rb.angularVelocity = part_rb.angularVelocity / ratio;
        part_rb.AddForce(Vector2.zero);

        part_rb = body2.GetComponent<Rigidbody2D>();
        part_rb.velocity = part_rb.velocity / ratio;
        part_rb.angularVelocity = part_rb.angularVelocity / ratio;
        part_rb.AddForce(Vector2.zero);

        part_rb = hand_r1.GetComponent<Rigidbody2D>();
        part_rb.velocity = part_rb.velocity / ratio;
        part_rb.angularVelocity = part_rb.angularVelocity / ratio;
        part_rb.AddForce(Vector2.zero);

        part_rb = hand_r2.GetComponent<Rigidbody2D>();
        part_rb.velocity = part_rb.velocity / ratio;
        part_rb.angularVelocity = part_rb.angularVelocity / ratio;
        part_rb.AddForce(Vector2.zero);

        part_rb = hand_l1.GetComponent<Rigidbody2D>();
        part_rb.velocity = part_rb.velocity / ratio;
        part_rb.angularVelocity = part_rb.angularVelocity / ratio;
        part_rb.AddForce(Vector2.zero);

        part_rb = hand_l2.GetComponent<Rigidbody2D>();
        part_rb.velocity = part_rb.velocity / ratio;
        part_rb.angularVelocity = part_rb.angularVelocity / ratio;
        part_rb.AddForce(Vector2.zero);

        part_rb = leg_r1.GetComponent<Rigidbody2D>();
        part_rb.velocity = part_rb.velocity / ratio;
        part_rb.angularVelocity = part_rb.angularVelocity / ratio;
        part_rb.AddForce(Vector2.zero);

        part_rb = leg_r2.GetComponent<Rigidbody2D>();
        part_rb.velocity = part_rb.velocity / ratio;
        part_rb.angularVelocity = part_rb.angularVelocity / ratio;
        part_rb.AddForce(Vector2.zero);

        part_rb = leg_l1.GetComponent<Rigidbody2D>();
        part_rb.velocity = part_rb.velocity / ratio;
        part_rb.angularVelocity = part_rb.angularVelocity / ratio;
        part_rb.AddForce(Vector2.zero);

        part_rb = leg_l2.GetComponent<Rigidbody2D>();
        part_rb.velocity = part_rb.velocity / ratio;
        part_rb.angularVelocity = part_rb.angularVelocity / ratio;
        part_rb.AddForce(Vector2.zero);
        
    }

    /// <summary>
    /// Must run after the enemies are in listEnemy: only those get init, and countEnemy counts them
    /// at this moment.
    /// </summary>
    public void initLevel()
    {
        countTimePlaying = 0;              
        TotalBloodPlayer = 140;
        myBlood = TotalBloodPlayer;
        float[] arrBloodEnemy = { 140, 140, 160, 160, 180, 200 };
        // level is a 0-based index into this table, so 0..5 are valid and any other value throws
        // IndexOutOfRangeException.
        TotalBloodEnemy = arrBloodEnemy[level];
        for (int i=0; i<listEnemy.Count; i++)
        {
            listEnemy[i].init();
        }
        countEnemy = listEnemy.Count;
        countTimePlaying = 0;
        clockTimePlay.gameObject.SetActive(true);
    }

    public void updateBlood()
    {
        // Opacity is the fraction of health lost, shared by both overlays: 105 left of 140 gives
        // 35/140 = 0.25.
        float opacity = (TotalBloodPlayer - myBlood) / TotalBloodPlayer;
        Color color = blood1.color;
        color.a = opacity;
        blood1.color = color;
        blood2.color = color;
    }

    //Caculate Rank of Level
    public void calculateRank()
    {
        // The +0.1 keeps the division defined when the total is 0; full health of 140 gives 99.93,
        // still three stars. 79 and up gives three stars, 45 and up two, anything else one.
        float per = 100*myBlood/(TotalBloodPlayer + 0.1f);
        int start = 1;
        if (per >= 79f) start = 3;
        else if (per >= 45f) start = 2;

        // Score is stars times 1000 plus the seconds left under 600, floored at 0: two stars in
        // 130.4 seconds gives 2000 + 470 = 2470.
        currPoint = start*1000;
        int saveTime = 600 - (int)countTimePlaying;
        if (saveTime < 0) saveTime = 0;
        currPoint += saveTime;        

        bool flagchange = false;
        //Save pref_start: 
        if (start > MenuControl.Instance.arrStart[level])
        {
            MenuControl.Instance.arrStart[level] = start;
            ButtonLevelControl.SaveStart(level+1, start);
            flagchange = true;
        }
        //Save Point: 
        if (currPoint > MenuControl.Instance.arrPoint[level])
        {
            MenuControl.Instance.arrPoint[level] = currPoint;
            ButtonLevelControl.SavePoint(level + 1, currPoint);
            flagchange = true;
        }
        if (flagchange)
        {
            int total = 0;
            for (int i=0; i < 6; i++)
            {
                total += MenuControl.Instance.arrPoint[i];
            }
            
        }
    }    

    //Event handle Button in Pannel:
    public void onSelectlevel()
    {
        // Clears the static list before the scene loads so the finished scene's enemies don't stay
        // in it.
        listEnemy.Clear();
        Application.LoadLevel("Menu");        
    }

    public void onReplay()
    {
        listEnemy.Clear();
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// level is 0-based and scene names are 1-based, so the next scene is level+2: level 2 loads
    /// "Level4". On level 5 nothing loads, but the list is still cleared.
    /// </summary>
    public void onNextLevel()
    {
        listEnemy.Clear();
        if (level < 5)
        {
            Application.LoadLevel("Level" + (level+2));
        }
    }

    private int currPoint;

    protected void FixedUpdate()
    {
        //Update effect delete Effect on Time         
        for (int i=0; i<listEffect.Count; i++)
        {
            // Removes finished particle systems and destroys their objects; the i-- after RemoveAt
            // keeps the element that shifted into slot i from being skipped.
            if (listEffect[i].IsAlive() == false)
            {
                ParticleSystem p = listEffect[i];
                listEffect.RemoveAt(i);
                i--;
                Destroy(p.gameObject);
            }
        }
    }

    /// <summary>
    /// Static, so the gap holds across scene reloads; starting at 0 lets the first call show an ad.
    /// </summary>
    protected static long timeShowAds = 0;

    public void showAds()
    {
        // Whole seconds since 1 January 1970.
        long now = (System.DateTime.Now.Ticks - 621355968000000000L) / System.TimeSpan.TicksPerSecond;
        // Allows at most one full-screen ad per 60 seconds, measured on the local clock from
        // DateTime.Now.
        if (now - timeShowAds >= 60)
        {
            HeperManager.Instance.showAdsFull();
            timeShowAds = now;
        }
    }

    //Animatiton in Game:
    public void aniengame(string text)
    {
        // Shows the text at 0.2 scale; Update grows it only while flagEndGame is positive.
        textEndGame.gameObject.SetActive(true);
        textEndGame.text = text;
        textEndGame.transform.localScale = new Vector3(0.2f, 0.2f, 1);
    }
}
