/*
 * Reacts to 2D physics contacts on one body part of an enemy figure while the match is Playing,
 * acting only through the owning EnemyControl, which both handlers first resolve and cache with
 * getEnemyController. Trigger contacts with the player request a new direction, wall hits turn the
 * enemy away, and hits between two different enemies push them apart. The owner's
 * flagchangeVelocity works as a shared cooldown: the wall and enemy reactions set it to 24 and are
 * skipped while it is above zero.
 */
using UnityEngine;

public class EnemyPartControl : MonoBehaviour
{
    GameObject heart;

    protected Rigidbody2D myRigidbody;
    protected EnemyControl enemy;

    // Use this for initialization
    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Playercontrol.Instance.stateMatch == MatchState.Playing)
        {
            getEnemyController();
            if (enemy != null)
            {
                if (collision.gameObject.tag == "player")
                {
                    Debug.Log("OnTriggerEnter2D");
                    // The head reacts to any player part, while body parts react only to player
                    // parts whose names contain "hand" or "leg".
                    if (gameObject.name == "head")
                    {
                        enemy.findDirectionMove(2);
                    }
                    else if (gameObject.name.Contains("body"))
                    {
                        if (collision.gameObject.name.Contains("hand")
                            || collision.gameObject.name.Contains("leg"))
                        {
                            enemy.findDirectionMove(2);
                        }
                    }
                }
            }
        }

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (Playercontrol.Instance.stateMatch == MatchState.Playing)
        {
            getEnemyController();
            if (enemy != null)
            {
                // Only a wall other than the last one remembered counts, so sliding along one wall
                // does not retrigger the turn.
                if (collision.gameObject.tag == "wall"
                       && enemy.memnamewall != collision.gameObject.name
                       && enemy.enemyStateFight == PlayState.Free
                       && enemy.flagchangeVelocity <= 0)
                {
                    enemy.memnamewall = collision.gameObject.name;
                    enemy.myVelocity = Vector3.zero;
                    enemy.findDirectionMove(3);
                    // Setting the cooldown here also skips the enemy push below within this same
                    // call.
                    enemy.flagchangeVelocity = 24;


                }

                // Climb to the first ancestor, or the hit object itself, whose name contains
                // "Enemy"; null means the hit object is not part of an enemy figure.
                Transform enemyRoot = collision.gameObject.transform;
                while (enemyRoot != null && enemyRoot.gameObject.name.Contains("Enemy") == false)
                {
                    enemyRoot = enemyRoot.parent;
                }
                if (enemy.flagchangeVelocity <= 0)
                {
                    if (enemyRoot != null)
                    {
                        // The name comparison excludes contacts between two parts of the same
                        // enemy.
                        if (collision.gameObject.tag == "enemy"
                            && enemyRoot.gameObject.name != enemy.gameObject.name)
                        {
                            enemy.myVelocity = Vector3.zero;

                            Vector3 target = enemyRoot.FindChild("leg_r").FindChild("leg_2").position;
                            Vector3 source = enemy.gameObject.transform.FindChild("leg_r").FindChild("leg_2").position;
                            // Leg positions give the push direction, scaled to length 6: an offset
                            // of (3, 4) has magnitude 5 and becomes (3.6, 4.8). This enemy takes
                            // the negation and the other takes the vector, so they move apart.
                            Vector3 vector = target - source;
                            float magnitude = vector.magnitude;
                            if (magnitude != 0)
                            {
                                vector.z = 0;
                                vector.x = (vector.x * 6) / magnitude;
                                vector.y = (vector.y * 6) / magnitude;
                                enemy.myVelocity = -vector;

                                enemyRoot.gameObject.GetComponent<EnemyControl>().myVelocity = vector;

                            }
                            else
                            {
                                // Coincident legs give no direction to push along, so mode 5 is
                                // requested instead.
                                enemy.findDirectionMove(5);
                            }
                            enemy.flagchangeVelocity = 24;
                            Debug.Log("ttt=" + collision.gameObject.tag);
                        }
                    }


                }

            }
        }

    }


    /// <summary>
    /// Caches the EnemyControl found on the parent, or on the grandparent when the parent's name
    /// lacks "Enemy". The lookup only runs while the cache is still null.
    /// </summary>
    public void getEnemyController()
    {
        if (enemy == null)
        {
            Transform parent = transform.parent;
            if (parent.gameObject.name.Contains("Enemy") == false)
            {
                parent = parent.parent;
            }
            if (parent != null)
            {
                enemy = parent.gameObject.GetComponent<EnemyControl>();
            }
        }
    }
}
