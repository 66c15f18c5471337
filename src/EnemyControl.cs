/*
 * Runs one ragdoll enemy. It adds itself to Playercontrol.listEnemy; while it is free and the
 * match is playing, it sets its leg_2 rigidbody's velocity to myVelocity every frame and watches
 * for being stuck. findDirectionMove chooses each new velocity from a flag: 1 for the entry sweep,
 * 2 to reverse, 3 to head at or beside the player, 4 to back away after onFighting. A charging
 * enemy has stateMove 1 and is counted in the shared countEnemyMoveFight, which every direction
 * change releases and may take again. die frees the limbs and deactivates the enemy after five
 * seconds of play.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyControl : MonoBehaviour {

    public GameObject bodyControl;
    Rigidbody2D bodyControl_rb;
    public Vector2 myVelocity = Vector2.zero;
    
    /// <summary>
    /// While this is positive, onFighting keeps the current direction instead of reversing it;
    /// Update lowers it by one per frame.
    /// </summary>
    public int flagchangeVelocity;
    
    public float myBlood;

    public int stateEnemy;

    public SpriteRenderer blood1;
    public SpriteRenderer blood2;

    public PhysicsMaterial2D myMaterial;
    public string memnamewall = string.Empty;
    
    /// <summary>
    /// Seconds the head has stayed near posCheckMove; reaching 1 picks a new direction.
    /// </summary>
    float tCheckMove = 0;

    Vector3 posCheckMove = new Vector3(0, 0, 0);

    /// <summary>
    /// 1 while this enemy is charging and counted in countEnemyMoveFight, otherwise 0.
    /// </summary>
    public int stateMove;

    /// <summary>
    /// Seconds left before a dead enemy is deactivated; die sets it to 5.
    /// </summary>
    float tDie;

    public PlayState enemyStateFight;
    // Use this for initialization

    void Start () {
        // The shared list is what findDirectionMove scans and what caps countEnemyMoveFight.
        Playercontrol.listEnemy.Add(this);
        GameObject body_r = transform.FindChild("leg_r").gameObject;
        bodyControl = body_r.transform.FindChild("leg_2").gameObject;
        bodyControl_rb = bodyControl.GetComponent<Rigidbody2D>();

        // Both blood overlays start fully transparent; updateBlood raises their alpha as blood is
        // lost.
        Color change = blood1.color;
        change.a = 0;
        memnamewall = string.Empty;

        blood1.color = change;
        blood2.color = change;
        stateMove = 0;
        tDie = 0;

        enemyStateFight = PlayState.Free;
    }

    // Update is called once per frame
    void Update()
    {
        if (enemyStateFight == PlayState.Free && Playercontrol.Instance.stateMatch == MatchState.Playing)
        {
            enemyMove();
            checkMoveE();

        }

        if(flagchangeVelocity > 0)
        {
            flagchangeVelocity--;
        }

        // The death countdown runs only while the match is Playing, so it pauses otherwise.
        if (gameObject.activeSelf && enemyStateFight == PlayState.Die && Playercontrol.Instance.stateMatch == MatchState.Playing)
        {
            tDie -= Time.deltaTime;
            if (tDie <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public Rigidbody2D getbodyControlRigidbody()
    {
        return bodyControl_rb;
    }

    /// <summary>
    /// Turns the enemy into a loose ragdoll and schedules its removal. Parts are looked up by child
    /// name, so a missing child makes FindChild return null and the access throw.
    /// </summary>
    public void die()
    {
        List<GameObject> listbd = new List<GameObject>();
        GameObject head = transform.FindChild("head").gameObject;
        GameObject body1 = transform.FindChild("body_1").gameObject;
        GameObject body2 = transform.FindChild("body_2").gameObject;
        GameObject rhand = transform.FindChild("hand_r").gameObject;
        GameObject rhand1 = rhand.transform.FindChild("hand_1").gameObject;
        GameObject rhand2 = rhand.transform.FindChild("hand_2").gameObject;
        GameObject lhand = transform.FindChild("hand_l").gameObject;
        GameObject lhand1 = lhand.transform.FindChild("hand_1").gameObject;
        GameObject lhand2 = lhand.transform.FindChild("hand_2").gameObject;
        GameObject rleg = transform.FindChild("leg_r").gameObject;
        GameObject r1leg = rleg.transform.FindChild("leg_1").gameObject;
        GameObject r2leg = rleg.transform.FindChild("leg_2").gameObject;
        GameObject lleg = transform.FindChild("leg_l").gameObject;
        GameObject l1leg = lleg.transform.FindChild("leg_1").gameObject;
        GameObject l2leg = lleg.transform.FindChild("leg_2").gameObject;
        listbd.Add(head);
        listbd.Add(body1);
        listbd.Add(body2);
        listbd.Add(lhand1);
        listbd.Add(lhand2);
        listbd.Add(rhand1);
        listbd.Add(rhand2);
        listbd.Add(l1leg);
        listbd.Add(l2leg);
        listbd.Add(r1leg);
        listbd.Add(r2leg);
        // Destroying the hinge and spring joints lets the limbs fall as separate bodies.
        HingeJoint2D hj = head.GetComponent<HingeJoint2D>();
        Destroy(hj);
        SpringJoint2D sj = body1.GetComponent<SpringJoint2D>();
        Destroy(sj);
        hj = body2.GetComponent<HingeJoint2D>();
        Destroy(hj);
        hj = lhand1.GetComponent<HingeJoint2D>();
        Destroy(hj);
        sj = lhand1.GetComponent<SpringJoint2D>();
        Destroy(sj);
        hj = lhand2.GetComponent<HingeJoint2D>();
        Destroy(hj);
        hj = rhand1.GetComponent<HingeJoint2D>();
        Destroy(hj);
        sj = rhand1.GetComponent<SpringJoint2D>();
        Destroy(sj);
        hj = rhand2.GetComponent<HingeJoint2D>();
        Destroy(hj);
        hj = r1leg.GetComponent<HingeJoint2D>();
        Destroy(hj);
        sj = r1leg.GetComponent<SpringJoint2D>();
        Destroy(sj);
        sj = r1leg.GetComponent<SpringJoint2D>();
        Destroy(sj);
        hj = r2leg.GetComponent<HingeJoint2D>();
        Destroy(hj);
        hj = l1leg.GetComponent<HingeJoint2D>();
        Destroy(hj);
        sj = l1leg.GetComponent<SpringJoint2D>();
        Destroy(sj);
        hj = l2leg.GetComponent<HingeJoint2D>();
        Destroy(hj);
        // Every part gets the tag die and the myMaterial physics material on its collider.
        for (int x = 0; x < listbd.Count; x++)
        {
            listbd[x].tag = "die";
            listbd[x].GetComponent<Collider2D>().sharedMaterial = myMaterial;
        }

        // A charge ends with the enemy, so it no longer counts toward countEnemyMoveFight.
        if (stateMove == 1 && Playercontrol.Instance.countEnemyMoveFight > 0)
        {
            Playercontrol.Instance.countEnemyMoveFight--;
        }
        // With state Die, Update stops calling the movement code, and the 5-second countdown
        // begins.
        stateMove = 0;
        enemyStateFight = PlayState.Die;
        tDie = 5f;

    }

    /// <summary>
    /// Reaction to a hit: stops the body, then sends it away from the player.
    /// </summary>
    public void onFighting()
    {
        // findDirectionMove(4) below overwrites this velocity unless the enemy is exactly at the
        // player's head.
        if (flagchangeVelocity <= 0)
            myVelocity = -myVelocity;
        GameObject head = transform.FindChild("head").gameObject;
        GameObject body1 = transform.FindChild("body_1").gameObject;
        GameObject body2 = transform.FindChild("body_2").gameObject;
        GameObject rhand = transform.FindChild("hand_r").gameObject;
        GameObject rhand1 = rhand.transform.FindChild("hand_1").gameObject;
        GameObject rhand2 = rhand.transform.FindChild("hand_2").gameObject;
        GameObject lhand = transform.FindChild("hand_l").gameObject;
        GameObject lhand1 = lhand.transform.FindChild("hand_1").gameObject;
        GameObject lhand2 = lhand.transform.FindChild("hand_2").gameObject;
        GameObject rleg = transform.FindChild("leg_r").gameObject;
        GameObject r1leg = rleg.transform.FindChild("leg_1").gameObject;
        GameObject r2leg = rleg.transform.FindChild("leg_2").gameObject;
        GameObject lleg = transform.FindChild("leg_l").gameObject;
        GameObject l1leg = lleg.transform.FindChild("leg_1").gameObject;
        GameObject l2leg = lleg.transform.FindChild("leg_2").gameObject;
        // Dividing by 10000 all but stops every limb's linear and angular motion before the push
        // away.
        float ratio = 10000;
        Rigidbody2D rh = head.GetComponent<Rigidbody2D>();
        rh.velocity = rh.velocity / ratio;
        rh.angularVelocity = rh.angularVelocity / ratio;
        rh.AddForce(Vector2.zero);
        rh = body1.GetComponent<Rigidbody2D>();
        rh.velocity = rh.velocity / ratio;
        rh.angularVelocity = rh.angularVelocity / ratio;
        rh.AddForce(Vector2.zero);
        rh = body2.GetComponent<Rigidbody2D>();
        rh.velocity = rh.velocity / ratio;
        rh.angularVelocity = rh.angularVelocity / ratio;
        rh.AddForce(Vector2.zero);
        rh = rhand1.GetComponent<Rigidbody2D>();
        rh.velocity = rh.velocity / ratio;
        rh.angularVelocity = rh.angularVelocity / ratio;
        rh.AddForce(Vector2.zero);
        rh = rhand2.GetComponent<Rigidbody2D>();
        rh.velocity = rh.velocity / ratio;
        rh.angularVelocity = rh.angularVelocity / ratio;
        rh.AddForce(Vector2.zero);
        rh = lhand1.GetComponent<Rigidbody2D>();
        rh.velocity = rh.velocity / ratio;
        rh.angularVelocity = rh.angularVelocity / ratio;
        rh.AddForce(Vector2.zero);
        rh = lhand2.GetComponent<Rigidbody2D>();
        rh.velocity = rh.velocity / ratio;
        rh.angularVelocity = rh.angularVelocity / ratio;
        rh.AddForce(Vector2.zero);
        rh = r1leg.GetComponent<Rigidbody2D>();
        rh.velocity = rh.velocity / ratio;
        rh.angularVelocity = rh.angularVelocity / ratio;
        rh.AddForce(Vector2.zero);
        rh = r2leg.GetComponent<Rigidbody2D>();
        rh.velocity = rh.velocity / ratio;
        rh.angularVelocity = rh.angularVelocity / ratio;
        rh.AddForce(Vector2.zero);
        rh = l1leg.GetComponent<Rigidbody2D>();
        rh.velocity = rh.velocity / ratio;
        rh.angularVelocity = rh.angularVelocity / ratio;
        rh.AddForce(Vector2.zero);
        rh = l2leg.GetComponent<Rigidbody2D>();
        rh.velocity = rh.velocity / ratio;
        rh.angularVelocity = rh.angularVelocity / ratio;
        rh.AddForce(Vector2.zero);
        findDirectionMove(4);

    }

    void enemyMove()
    {
        // Only the leg_2 rigidbody is driven directly.
        bodyControl_rb.velocity = myVelocity;
        // stateEnemy starts at 0 and findDirectionMove sets it to 1, so the entry sweep is chosen
        // on the first free frame only; since the velocity was already applied above, the sweep
        // takes effect on the next frame.
        if(stateEnemy == 0)
        {
            findDirectionMove(1);
        }
    }

    void checkMoveE()
    {
        Vector3 headPos = transform.FindChild("head").position;
        // Counts as stuck while the head stays within 0.25 units of the last recorded spot on both
        // axes; any larger move records a new spot and restarts the timer.
        if(Mathf.Abs(headPos.x - posCheckMove.x) < 0.25f && Mathf.Abs(headPos.y - posCheckMove.y) < 0.25f)
        {
            tCheckMove += Time.deltaTime;
            if (tCheckMove >= 1)
            {
                tCheckMove = 0;
                // After a full second stuck, the timer resets and flag 3 picks a new course.
                findDirectionMove(3);
            }
        }
        else
        {
            tCheckMove = 0;
            posCheckMove = headPos;
        }
    }

    /// <summary>
    /// Quadrant around the world origin: 0 upper-left, 1 upper-right, 2 lower-left, 3 lower-right,
    /// with y = 0 counted as upper and x = 0 as left.
    /// </summary>
    int inpart(Vector3 pos)
    {
        if (pos.y >= 0)
        {
            if (pos.x <= 0)
                return 0;
            else
                return 1;
        }
        else
        {
            if (pos.x <= 0)
                return 2;
            else
                return 3;
        }
    }

    /// <summary>
    /// Every call sets stateEnemy to 1 and clears stateMove before the flag's own branch, so a flag
    /// with no branch below just ends the current move and keeps the velocity.
    /// </summary>
    public void findDirectionMove(int flag)
    {
        // The running move ends here, so a charging enemy first leaves the count, clamped at 0; a
        // new charge below adds it back.
        if(stateMove == 1)
        {
            Playercontrol.Instance.countEnemyMoveFight--;
            if (Playercontrol.Instance.countEnemyMoveFight < 0)
            {
                Playercontrol.Instance.countEnemyMoveFight = 0;
            }
        }
        if(flag == 2 || flag == 3 || flag == 5)
        {
            if(Playercontrol.listEnemy.Count > 1)
            {
                int[] mapQuadrant = new int[] { 5, 5, 5, 5 };// 5: empty quadrant
                int[] pointQuadrant = new int[] { -5, 3, 5, 3, 5, -3, -5, -3 };
                int playerQuadrant = inpart(Playercontrol.Instance.head.transform.position);
                mapQuadrant[playerQuadrant] = playerQuadrant;
                bool check = false;
                for(int x=0;x<Playercontrol.listEnemy.Count;x++)
                {
                    // not me
                    if (Playercontrol.listEnemy[x].gameObject != gameObject)
                    {
                        if (Playercontrol.listEnemy[x].stateMove == 1 || flag == 5)
                        {
                            int enemyQuadrant = inpart(Playercontrol.listEnemy[x].transform.FindChild("head").position);
                            mapQuadrant[enemyQuadrant] = enemyQuadrant;
                        }
                        
                    } 
                }
                if (check)
                {
                    for(int x=0;x<4;x++)
                    {
                        if(mapQuadrant[x] == 5)
                        {
                            Vector3 vv = new Vector3(pointQuadrant[2 * x], pointQuadrant[2 * x + 1], 0) - transform.position;
                            if(vv.magnitude != 0)
                            {
                                stateMove = 0;
                                myVelocity = 8 * vv / vv.magnitude;
                                return;
                            }
                        }
                    }
                }
                
            }
        }

        // stateMove is cleared so that only branches starting a charge set it to 1 again; flag 2
        // thus ends a charge.
        stateEnemy = 1;
        stateMove = 0;
        if (flag == 1)
        {
            // Flag 1 sweeps across the middle at horizontal speed 5. From the left it goes right,
            // drifting up when at or below y = 0 and down when above; from the right it goes left
            // and up.
            if (transform.position.x < 0)
            {
                if (transform.position.y <= 0)
                {
                    myVelocity = new Vector2(5f, 1f);
                }
                else
                {
                    myVelocity = new Vector2(5f, -1f);
                }
            }
            else
            {
                myVelocity = new Vector2(-5f, 1f);
            }
            stateMove = 1;
            // The entry sweep counts as a charge.
            Playercontrol.Instance.countEnemyMoveFight += 1;
        }
        else if (flag == 2)
        {
            myVelocity = -myVelocity;
        }
        else if (flag == 3)
        {
            int chance = 90;
            // A charge has chance 90 at high blood and 40 once myBlood drops below 80% of the full
            // value, for example 70 of 100.
            if (myBlood / Playercontrol.Instance.TotalBloodEnemy < 0.8f)
            {
                chance = 40;
            }
            // Integer Random.Range excludes its maximum, so roll is 1 to 99 and chance 90 passes
            // for 89 values; a charge also needs fewer than two enemies already charging.
            int roll = Random.Range(1, 100);
            if (roll < chance && Playercontrol.Instance.countEnemyMoveFight < 2)
            {
                if (Playercontrol.Instance != null)
                {
                    Vector3 pos = Playercontrol.Instance.head.transform.position;
                    Vector3 vv = pos - bodyControl.transform.position;
                    if (vv.magnitude != 0)
                    {
                        // Unit direction to the player's head times 8; an enemy exactly on the
                        // head reverses instead.
                        myVelocity = 8 * vv / vv.magnitude;
                        stateMove = 1;
                        Playercontrol.Instance.countEnemyMoveFight += 1;
                    }
                    else
                    {
                        myVelocity = -myVelocity;
                    }
                }
                else
                {
                    myVelocity = -myVelocity;
                }
            }
            else
            {
                //aim slightly beside the player
                if (Playercontrol.Instance != null)
                {
                    Vector3 pos = Playercontrol.Instance.head.transform.position;
                    // Aiming at the head plus (1, 1) sends the enemy past the player at speed 8
                    // without taking a charge slot.
                    Vector3 plus = new Vector3(1, 1, 0);
                    pos += plus;
                    Vector3 vv = pos - bodyControl.transform.position;
                    if (vv.magnitude != 0)
                    {
                        myVelocity = 8 * vv / vv.magnitude;
                    }
                    else
                    {
                        myVelocity = -myVelocity;
                    }
                }
                else
                {
                    myVelocity = -myVelocity;
                }
            }
        }
        else if(flag == 4)
        {
            Vector3 pos = Playercontrol.Instance.head.transform.position;
            // The vector runs from the player to the enemy, so flag 4 moves away at speed 8 yet
            // still counts as a charge.
            Vector3 vv = bodyControl.transform.position - pos;
            if (vv.magnitude != 0)
            {
                myVelocity = 8 * vv / vv.magnitude;
                stateMove = 1;
                Playercontrol.Instance.countEnemyMoveFight += 1;
            }
            else
            {
                myVelocity = -myVelocity;
            }
        }

        // Caps the counter at the number of registered enemies.
        if(Playercontrol.Instance.countEnemyMoveFight > Playercontrol.listEnemy.Count)
        {
            Playercontrol.Instance.countEnemyMoveFight = Playercontrol.listEnemy.Count;
        }

    }

    public void init()
    {
        // Resets to full blood, which makes the overlays transparent.
        myBlood = Playercontrol.Instance.TotalBloodEnemy;
        updateBlood();
    }

    public void updateBlood()
    {
        // Opacity is the fraction of blood lost: TotalBloodEnemy 100 and myBlood 25 give 0.75.
        float opacity = (Playercontrol.Instance.TotalBloodEnemy - myBlood) / Playercontrol.Instance.TotalBloodEnemy;
        Color change = blood1.color;
        change.a = opacity;
        blood1.color = change;
        blood2.color = change;
    }
}
