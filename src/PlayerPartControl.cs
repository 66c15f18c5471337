/*
 * Resolves hits between one player body part and enemy parts while the match is Playing. A clash,
 * where a player hand_2 or leg_2 meets an enemy hand_2 or leg_2, only bounces both fighters apart
 * and marks them Collison. Every other enemy contact pushes both apart hard, deducts health from
 * whoever was struck, can end the match, and finishes with doSlowmotion. Both cases find the
 * enemy's EnemyControl by climbing one or two parents to a name containing "Enemy", and read and
 * write shared state on the Playercontrol singleton.
 */
using UnityEngine;


public class PlayerPartControl : MonoBehaviour
{
    GameObject heart;

    protected Rigidbody2D myRigidbody;

    // Use this for initialization
    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (Playercontrol.Instance.stateMatch != MatchState.Playing)
        {
            return;
        }
       
        // Only enemy-tagged objects hitting player-tagged parts count; the first contact point
        // places the spawned effects.
        if (collision.gameObject.tag == "enemy" && gameObject.tag == "player")
        {
            ContactPoint2D contact = collision.contacts[0];
            // Clash case, e.g. player hand_2 against enemy leg_2: a spark effect is spawned at the
            // contact and tracked in listEffect, and no health changes.
            if (gameObject.name == "hand_2" || gameObject.name == "leg_2")
            {
                if (collision.gameObject.name == "hand_2" || collision.gameObject.name == "leg_2")
                {
                    ParticleSystem fx = Instantiate(Playercontrol.Instance.EffectColisson);
                    fx.transform.position = new Vector3(contact.point.x, contact.point.y, 0);
                    Playercontrol.Instance.listEffect.Add(fx);

                    // The enemy root is the parent of the hit part, or its grandparent when the
                    // parent's name lacks "Enemy".
                    GameObject enemyRoot = collision.gameObject.transform.parent.gameObject;
                    if(enemyRoot.name.Contains("Enemy")==false)
                    {
                        enemyRoot = enemyRoot.transform.parent.gameObject;
                    }
                    EnemyControl ec = enemyRoot.GetComponent<EnemyControl>();

                    if (Playercontrol.Instance.playerStateFight == PlayState.Free
                        && ec.enemyStateFight == PlayState.Free)
                    {
                       
                        // With both sides Free, the head-minus-enemy-body direction is scaled to
                        // length 8 and applied as opposite velocities: an offset of (0, 2) gives
                        // (0, 8) for the player head and (0, -8) for the enemy body.
                        Vector3 vector = Playercontrol.Instance.head.transform.position - ec.bodyControl.transform.position;
                        vector.z = 0;
                        float magnitude = vector.magnitude;
                        vector.x = (vector.x * 8) / magnitude;
                        vector.y = (vector.y * 8) / magnitude;

                        Playercontrol.Instance.onFighting();
                        Playercontrol.Instance.getHeadRigidbody().AddForce(Vector2.zero);
                        Playercontrol.Instance.getHeadRigidbody().velocity = vector;

                 
                        ec.onFighting();
                        ec.getbodyControlRigidbody().AddForce(Vector2.zero);
                        ec.getbodyControlRigidbody().velocity = -vector;
                    }
                    // These checks read the states left after the onFighting calls above; each
                    // side still Free becomes Collison and count4Collision is set to 24.
                    if (ec.enemyStateFight == PlayState.Free)
                    {
                        ec.enemyStateFight = PlayState.Collison;
                        Playercontrol.Instance.count4Collision = 24;
                    }
                    if (Playercontrol.Instance.playerStateFight == PlayState.Free)
                    {
                        Playercontrol.Instance.playerStateFight = PlayState.Collison;
                        Playercontrol.Instance.count4Collision = 24;
                    }

                    // The return keeps a clash from also dealing damage below.
                    Playercontrol.Instance.audiosource.PlayOneShot(Playercontrol.Instance.soundCollision,MenuControl.Instance.valueSound);
                    return;
                }
            }
            // Damage case: the enemy root is found the same way as in the clash case.
            GameObject enemyObject = collision.gameObject.transform.parent.gameObject;
            if (enemyObject.name.Contains("Enemy") == false)
            {
                enemyObject = enemyObject.transform.parent.gameObject;
            }
            
            EnemyControl enemy = enemyObject.GetComponent<EnemyControl>();
            // When both sides are already Fight or Die, nothing happens here beyond the slow
            // motion at the end.
            if ((enemy.enemyStateFight == PlayState.Die || enemy.enemyStateFight == PlayState.Fight)
                &&(Playercontrol.Instance.playerStateFight== PlayState.Die|| Playercontrol.Instance.playerStateFight == PlayState.Fight))
            {
            }
            else
            {

                
                // Same separation as a clash but with length 120: an offset of (3, 4) becomes (72,
                // 96) for the player head and (-72, -96) for the enemy body.
                Vector3 vector = Playercontrol.Instance.head.transform.position - enemy.bodyControl.transform.position;
                vector.z = 0;
                float magnitude = vector.magnitude;
                vector.x = (vector.x * 120) / magnitude;
                vector.y = (vector.y * 120) / magnitude;

                Playercontrol.Instance.onFighting();
                Playercontrol.Instance.getHeadRigidbody().AddForce(Vector2.zero);
                Playercontrol.Instance.getHeadRigidbody().velocity = vector;

                
                enemy.onFighting();
                enemy.getbodyControlRigidbody().AddForce(Vector2.zero);
                enemy.getbodyControlRigidbody().velocity = -vector;
                // If the enemy can still strike, the player part hit sets the player's loss:
                // hand_1 or leg_1 costs 5, body_1 or body_2 costs 10, head costs 20, and other
                // names cost nothing. The enemy then goes to Fight, which blocks it from dealing
                // damage again until its state changes.
                if (enemy.enemyStateFight != PlayState.Die && enemy.enemyStateFight != PlayState.Fight)
                {
                    if (gameObject.name == "hand_1" || gameObject.name == "leg_1")
                    {
                        Playercontrol.Instance.myBlood -= 5;
                        Playercontrol.Instance.updateBlood();
                        enemy.enemyStateFight = PlayState.Fight;
                        Debug.Log("P5");

                    }
                    else if (gameObject.name == "body_1" || gameObject.name == "body_2")
                    {
                        Playercontrol.Instance.myBlood -= 10;
                        Playercontrol.Instance.updateBlood();
                        enemy.enemyStateFight = PlayState.Fight;
                        Debug.Log("P10");
                    }
                    else if (gameObject.name == "head")
                    {
                        Playercontrol.Instance.myBlood -= 20;
                        Playercontrol.Instance.updateBlood();
                        enemy.enemyStateFight = PlayState.Fight;
                        Debug.Log("P20");
                    }


                }

                // Mirror rule: the enemy part hit sets the enemy's loss, and the player goes to
                // Fight.
                if (Playercontrol.Instance.playerStateFight != PlayState.Die && Playercontrol.Instance.playerStateFight != PlayState.Fight)
                {
                    if (collision.gameObject.name == "hand_1" || collision.gameObject.name == "leg_1")
                    {
                        enemy.myBlood -= 5;
                        enemy.updateBlood();
                        Playercontrol.Instance.playerStateFight = PlayState.Fight;
                        Debug.Log("e5");
                    }
                    else if (collision.gameObject.name == "body_1" || collision.gameObject.name == "body_2")
                    {
                        enemy.myBlood -= 10;
                        enemy.updateBlood();
                        Playercontrol.Instance.playerStateFight = PlayState.Fight;
                        Debug.Log("e10");
                    }
                    else if (collision.gameObject.name == "head")
                    {
                        enemy.myBlood -= 20;
                        enemy.updateBlood();
                        Playercontrol.Instance.playerStateFight = PlayState.Fight;
                        Debug.Log("e20");
                    }

                }


                {
                    // Player defeat is checked first, so if both reach zero on the same hit the
                    // match is lost and the enemy's death is not processed.
                    if (Playercontrol.Instance.myBlood <= 0)
                    {
                        Playercontrol.Instance.stateMatch = MatchState.Lose;

                        Playercontrol.Instance.die();
                       
                        Playercontrol.Instance.flagEndGame = 2;
                        Playercontrol.Instance.slowdownlenght = 5.0f;
                        // The defeated head keeps a tenth of the push, e.g. (72, 96) becomes (7.2,
                        // 9.6).
                        Playercontrol.Instance.getHeadRigidbody().velocity = (vector/10);
                        Playercontrol.Instance.aniengame("Lose");

                    }
                    else if (enemy.myBlood <= 0)
                    {
                        enemy.die();
                        enemy.getbodyControlRigidbody().velocity = (-vector/10);
                        // countEnemy drops by one per enemy death; at zero or below the match is
                        // won, a rank is computed and level number level+2 is unlocked.
                        Playercontrol.Instance.countEnemy--;
                        if(Playercontrol.Instance.countEnemy<=0)
                        {
                            Playercontrol.Instance.stateMatch = MatchState.Win;
                            Playercontrol.Instance.flagEndGame = 1;
                            Playercontrol.Instance.slowdownlenght = 5.0f;
                            Playercontrol.Instance.calculateRank();
                            ButtonLevelControl.UnLockLevel(Playercontrol.Instance.level+2);
                            Playercontrol.Instance.aniengame("Win");


                        }

                    }

                    // The fight effect sits at z -1, unlike the clash effect at 0, and is also
                    // tracked in listEffect.
                    ParticleSystem fx = Instantiate(Playercontrol.Instance.EffectFight);
                    fx.transform.position = new Vector3(contact.point.x, contact.point.y, -1);
                    Playercontrol.Instance.listEffect.Add(fx);

                    Playercontrol.Instance.audiosource.PlayOneShot(Playercontrol.Instance.soundFighting, MenuControl.Instance.valueSound);
                }
            }



            // Runs for every enemy contact that is not a clash, including ones that changed
            // nothing else.
            Playercontrol.Instance.doSlowmotion();

        }
    }
}
