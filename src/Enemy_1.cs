/*
 * Drives one enemy that patrols waypoints, spots the player with six raycasts, chases through a
 * NavMeshAgent and freezes in light. It may also find a hiding player who presses F nearby. Update
 * is the hub: it refreshes distance and hiding state, places movePoint over the current waypoint
 * and runs CheckPlayer. It then branches on whether a Flashlight is assigned, choosing between
 * Move, GoToPlayer and the timed patrol chase, and finally sets facing and view direction.
 * Position is saved and loaded through PlayerPrefs keys suffixed with id.
 */
using System.Collections;
using UnityEngine;

public class Enemy_1 : MonoBehaviour
{
    public GameObject Flashlight;
    /// <summary>
    /// When false, this class never starts GoToPlayer or VarietyOfAttack, and Move runs unless
    /// patrol is set.
    /// </summary>
    public bool Danger;
    /// <summary>
    /// Copied from the transform at the start of each Update. Save writes these, not the live
    /// position.
    /// </summary>
    private float posX;
    private float posY;
    public float speed;
    /// <summary>
    /// Value that speed returns to after light, Stopped and Patrol.
    /// </summary>
    public float defSpeed;
    public int id;
    public float default_x;
    public float default_y;
    private Transform EnemyTransform;
    public bool randomWay;
    public int randWay;
    /// <summary>
    /// GoToPlayer is started only while the player is farther away than this.
    /// </summary>
    public float stoppingDistance;
    public GameObject effect;
    public bool PlayerEnter;
    /// <summary>
    /// Memory of a sighting: CheckPlayer sets it, and GoToPlayer clears it after 2.5 s without
    /// sight. While true it blocks VarietyOfAttack.
    /// </summary>
    public bool PlayerWasEntered;
    public GameObject Player;
    public bool EnterLight;
    public bool EnterLampLight;
    public GameObject[] waypoints;
    public AudioSource cry;
    private Animator anim;
    /// <summary>
    /// Index into waypoints; Move wraps it to 0 when it reaches waypoints.Length.
    /// </summary>
    public int waypointIndex;
    /// <summary>
    /// True: Move slides the transform directly. False: the agent paths to movePoint, and heading
    /// and flashlight aim follow movement.
    /// </summary>
    public bool goToWaypoints;
    Transform target;
    Transform Light;
    /// <summary>
    /// Light exposure that is never raised in this class. Update lowers it by 0.2 per frame and
    /// clamps it at 0, and any positive value keeps EnterLight true.
    /// </summary>
    public float LightEnter;
    public bool hiding;
    /// <summary>
    /// Value 1 swaps which Y rotation, 0 or 180, Update uses for each side.
    /// </summary>
    public int DirectionOfView;
    /// <summary>
    /// Set by VarietyOfAttack. When true it overrides hiding, both in Update and in CheckPlayer's
    /// ray tests.
    /// </summary>
    public bool Found;
    public int randomFound;
    public float Distance;
    public GameObject hitZone;
    public float viewDistance = 2f;
    private bool EnterShkaf;
    /// <summary>
    /// True for 10 s after VarietyOfAttack. During that time it blocks Move and sends the agent
    /// toward the player each frame.
    /// </summary>
    private bool patrol;
    /// <summary>
    /// True during Stopped's pause, so the light branch in Update does not restore speed early.
    /// </summary>
    private bool stopped;
    [Space]
    [Header("SearchPlayer")]
    public GameObject mainPoint;
    public GameObject firstPoint;
    public GameObject secondPoint;
    public GameObject thirdPoint;
    public GameObject fourthPoint;
    public GameObject fivethPoint;
    public GameObject sixthPoint;

    public Transform movePoint;

    private UnityEngine.AI.NavMeshAgent agent;
    /// <summary>
    /// Position at the end of the previous agent-mode Update, used to derive heading.
    /// </summary>
    Vector2 last;

    // Start is called before the first frame update
    void Start()
    {
        // A random start index must be chosen before movePoint is placed below.
        if (randomWay)
        {
            randWay = Random.Range(0, waypoints.Length);
            waypointIndex = randWay;
        }

        anim = GetComponent<Animator>();
        Player = GameObject.FindGameObjectWithTag("Player");
        target = Player.GetComponent<Transform>();
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        if (agent != null)
        {
            // Stops the agent from rotating the transform or tilting it to its own up axis; Update
            // sets facing instead.
            agent.updateRotation = false;
            agent.updateUpAxis = false;
        }
        EnemyTransform = GetComponent<Transform>();
        // Reads waypoints[waypointIndex] directly, so waypoints must not be empty.
        movePoint.transform.position = new Vector2(waypoints[waypointIndex].transform.position.x, waypoints[waypointIndex].transform.position.y + 0.5f);
        // Runs after EnemyTransform is assigned, because Load writes the saved or default position
        // through it.
        Load();
    }
    /// <summary>
    /// Runs on every physics step inside a Light trigger, keeping the enemy frozen and hitZone off.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.gameObject.tag== "Light")
        {
            hitZone.SetActive(false);
            EnterLampLight = true;
            speed = 0;
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Light")
        {
            EnterLampLight = true;
            speed = 0;
            hitZone.SetActive(false);
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Light")
        {
            EnterLampLight = false;
            StartCoroutine(backSpeed());
        }
    }
    /// <summary>
    /// Checks once a second, twice, whether the enemy is lit again. If i reaches 3 it stayed dark
    /// at both checks, and two seconds later hitZone returns and speed is reset, 4 s after leaving.
    /// Re-entering light breaks the loop with i below 3 and changes neither.
    /// </summary>
    IEnumerator backSpeed()
    {
        int i = 1;
        for(; i < 3; i++)
        {
            yield return new WaitForSeconds(1);
            if(EnterLampLight)
            {
                break;
            }
        }
        if (i == 3)
        {
            yield return new WaitForSeconds(2);
            hitZone.SetActive(true);
            speed = defSpeed;
        }
    }

    /// <summary>
    /// While farther than 0.5 units from movePoint, steps toward it. On arrival, picks the next
    /// waypoint: a random one with a Stopped pause, or the next in order.
    /// </summary>
    public void Move()
    {
        if (Vector2.Distance(transform.position, movePoint.position) > 0.5f)
        {
            if (goToWaypoints)
            {
                // In waypoint mode the transform moves straight toward movePoint, without using
                // the agent.
                transform.position = Vector2.MoveTowards(transform.position, movePoint.position, speed * Time.deltaTime);
            }
            else
            {
                // The agent moves at the speed that Update copies into it each frame.
                agent.SetDestination(movePoint.position);            
            }
        }
        else
        {
            if (randomWay)
            {
                randWay = Random.Range(0, waypoints.Length);
                waypointIndex = randWay;
                StartCoroutine(Stopped());
            }
            else
            {
                waypointIndex += 1;
            }
            // With 3 waypoints in order, index 2 becomes 3 and wraps to 0.
            if (waypointIndex == waypoints.Length)
            {
                waypointIndex = 0;
            }            
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The agent mirrors speed each frame, so setting speed to 0 also halts path following.
        if(agent != null)
        {
            agent.speed = speed;
        }
        
        Distance = Vector2.Distance(transform.position, target.position);
        posX = EnemyTransform.position.x;
        posY = EnemyTransform.position.y;
        // EnterShkaf keeps the raw hiding value for the F check at the end, because hiding may be
        // cleared below when Found is set.
        hiding = Player.GetComponent<Player>().EnterInShkaf;
        EnterShkaf = hiding;
        // movePoint sits 0.5 units above the current waypoint, so Move's arrival test measures
        // against that raised point.
        movePoint.transform.position = new Vector2(waypoints[waypointIndex].transform.position.x, waypoints[waypointIndex].transform.position.y + 0.5f);
        // Without mainPoint, CheckPlayer never runs, so this class changes PlayerEnter only
        // through hiding and Found.
        if(mainPoint != null)
        {
            CheckPlayer();
        }
        if(hiding)
        {
            PlayerEnter = false;
        }
        if(Found)
        {
            hiding = false;
            PlayerEnter = true;
        }
        // hitZone is only switched on here. Light and backSpeed handle turning it off and back on.
        if(hitZone != null && PlayerEnter)
        {
            hitZone.SetActive(PlayerEnter);
        }
        if (Flashlight == null)
        {
            // EnterLight still holds last frame's value, so speed changes lag one frame behind the
            // light state computed below.
            if (EnterLight)
            {
                speed = 0;
            }
            else if (!stopped)
            {
                speed = defSpeed;
            }
            if (LightEnter > 0f || EnterLampLight)
            {
                EnterLight = true;
            }
            else
            {
                EnterLight = false;
            }
            effect.SetActive(EnterLight);

            // Patrols when neither seeing the player nor lit, or at any time when not Danger. A
            // patrol chase suspends this.
            if ((!PlayerEnter && LightEnter == 0f && !EnterLight && !EnterLampLight) || !Danger)
            {
                if (!patrol)
                {
                    Move();
                }
            }
            // Starts a GoToPlayer coroutine in every frame where this holds. See GoToPlayer for
            // how long it follows.
            if (Vector2.Distance(transform.position, target.position) > stoppingDistance && Danger && LightEnter == 0 && !EnterLampLight)
            {
                StartCoroutine(GoToPlayer());
            }
            if (LightEnter > 0)
            {
                LightEnter -= 0.2f;
            }
            if (LightEnter < 0)
            {
                LightEnter = 0;
            }
            // While the player is seen, the cry replays as a one-shot each time it finishes;
            // losing sight stops it.
            if (PlayerEnter)
            {
                if (!cry.isPlaying)
                {
                    cry.PlayOneShot(cry.clip);
                }
            }
            else
            {
                cry.Stop();
            }
        }
        // Flashlight enemies ignore light here. They chase when dangerous and out of range, and
        // patrol when not seeing the player or not dangerous.
        if (Flashlight != null)
        {
            if (Vector2.Distance(transform.position, target.position) > stoppingDistance && Danger)
            {
                StartCoroutine(GoToPlayer());
            }
            if (!PlayerEnter || !Danger)
            {
                if (!patrol)
                {
                    Move();
                }
            }
        }
        if(patrol)
        {
            // Aims 2 units below the player. This line needs an agent.
            agent.SetDestination(new Vector2(target.position.x, target.position.y - 2f));
        }
        // && binds tighter than ||, so movePoint to the left turns the enemy regardless of the
        // player; only the player clause needs !hiding and PlayerEnter. If movePoint is left and
        // the player is right, both blocks run and the second one wins.
        if (movePoint.position.x < gameObject.transform.position.x || target.position.x < gameObject.transform.position.x && !hiding && PlayerEnter)
        {
            if (DirectionOfView == 1)
            {
                transform.localRotation = Quaternion.Euler(0, 180, 0);
            }
            else
            {
                transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }
        if (movePoint.position.x > gameObject.transform.position.x || target.position.x > gameObject.transform.position.x && !hiding && PlayerEnter)
        {
            if (DirectionOfView == 1)
            {
                transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
            else
            {
                transform.localRotation = Quaternion.Euler(0, 180, 0);
            }
        }
        // In waypoint mode neither heading nor last is updated.
        if (!goToWaypoints)
        {
            if (transform.position.x != last.x || transform.position.y != last.y)
            {
                // This vector points from the new position back to the old one. When moving right,
                // angle is 180 and flashlightAngle is 0, so the flashlight faces the
                // direction of travel. When standing still, the last heading is kept.
                var x = last.x - transform.position.x;
                var y = last.y - transform.position.y;
                var angle = Mathf.Atan2(y, x) * Mathf.Rad2Deg;
                if (mainPoint != null)
                {
                    // mainPoint takes the raw angle, 180 when moving right, which is 180 degrees
                    // from the flashlight.
                    mainPoint.transform.rotation = Quaternion.Euler(0, 0, angle);
                }
                if (Flashlight != null)
                {
                    var flashlightAngle = Mathf.Atan2(y, x) * Mathf.Rad2Deg - 180;
                    Flashlight.transform.rotation = Quaternion.Euler(0, 0, flashlightAngle);
                    // The localRotation assignment comes last, so it sets the final orientation.
                    Flashlight.transform.localRotation = Quaternion.Euler(0, 0, flashlightAngle);
                }
            }
            last = transform.position;
        }

        // Uses EnterShkaf rather than hiding, because Found may already have cleared hiding this
        // frame.
        if(Input.GetKeyDown(KeyCode.F) && EnterShkaf && Danger && !PlayerWasEntered)
        {
            VarietyOfAttack();
        }
    }
    /// <summary>
    /// If the player is seen, sets the destination once. If the player was only seen before, it
    /// retargets every 0.5 s, counting down from 5 on each unseen tick and resetting to 5 on sight.
    /// After 5 unseen ticks in a row (2.5 s) it clears PlayerWasEntered. If neither flag is set, it
    /// does nothing.
    /// </summary>
    private IEnumerator GoToPlayer()
    {
        if (PlayerEnter)
        {
            agent.SetDestination(target.position);
        }
        else if (PlayerWasEntered)
        {
            for (int i = 5; i > 0;)
            {
                agent.SetDestination(target.position);
                yield return new WaitForSeconds(0.5f);
                if (!PlayerEnter)
                {
                    i--;
                }
                else
                {
                    i = 5;
                }
                if (i == 0)
                {
                    PlayerWasEntered = false;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Idles for a random 1.5 to 4 s. stopped keeps Update's light branch from restoring speed
    /// during this time.
    /// </summary>
    private IEnumerator Stopped()
    {

        float stopTime = Random.Range(1.5f, 4f);
        speed = 0;
        stopped = true;
        anim.SetBool("idle", true);
        yield return new WaitForSeconds(stopTime);
        speed = defSpeed;
        stopped = false;
        anim.SetBool("idle", false);
    }
    /// <summary>
    /// Distance decides the outcome. Within 10 units, Found is set when Random.Range(0,100) is
    /// below 95, a 95% chance, and otherwise left unchanged. Over 10 up to 15, it is true only when
    /// Random.Range(0,3) returns 0, one chance in three. Beyond 15 it is false. Both nearer bands
    /// start a 10 s patrol chase.
    /// </summary>
    public void VarietyOfAttack()
    {
                

        if (Vector2.Distance(transform.position, target.position) <= 10)
        {
            randomFound = Random.Range(0, 100);
            if(randomFound < 95)
            {
                Found = true;
            }
            StartCoroutine(Patrol());
            patrol = true;
        }
        if(Vector2.Distance(transform.position, target.position) > 10 && Vector2.Distance(transform.position, target.position) <= 15)
        {
            randomFound = Random.Range(0, 3);
            if (randomFound == 1 || randomFound ==2)
            {
                Found = false;
            }
            else
            {
                Found = true;
            }
            StartCoroutine(Patrol());
            patrol = true;
        }
        if (Vector2.Distance(transform.position, target.position) > 15)
        {
            Found = false;
        }
    }
    private IEnumerator Patrol()
    {
        // Ends the patrol chase and restores defSpeed; Found is left as it is.
        yield return new WaitForSeconds(10);
        patrol = false;
        speed = defSpeed;
    }
    public void CheckPlayer()
    {
        // Mask 1<<10 | 1<<13 = 1024 + 8192 = 9216, so each ray can hit only colliders on those two
        // layers.
        var FirstLayerMask = 1 << 10;
        var SecondLayerMask = 1 << 13;
        var layerMask = FirstLayerMask | SecondLayerMask;
        RaycastHit2D hit = Physics2D.Raycast(transform.position, firstPoint.transform.position - transform.position, viewDistance, layerMask);
        RaycastHit2D hit1 = Physics2D.Raycast(transform.position, secondPoint.transform.position - transform.position, viewDistance, layerMask);
        RaycastHit2D hit2 = Physics2D.Raycast(transform.position, thirdPoint.transform.position - transform.position, viewDistance, layerMask);
        RaycastHit2D hit3 = Physics2D.Raycast(transform.position, fourthPoint.transform.position - transform.position, viewDistance, layerMask);
        RaycastHit2D hit4 = Physics2D.Raycast(transform.position, fivethPoint.transform.position - transform.position, viewDistance, layerMask);
        RaycastHit2D hit5 = Physics2D.Raycast(transform.position, sixthPoint.transform.position - transform.position, viewDistance, layerMask);
        // A ray counts if the first collider it hits on the mask is tagged Player and either
        // hiding is false or Found is true. On a miss only PlayerEnter is cleared, so
        // PlayerWasEntered survives for GoToPlayer.
        if (hit && hit.collider.tag == "Player" && (!hiding || Found) || hit1 && hit1.collider.tag == "Player" && (!hiding || Found) || hit2 && hit2.collider.tag == "Player" && (!hiding || Found) || hit3 && hit3.collider.tag == "Player" && (!hiding || Found) || 
            hit4 && hit4.collider.tag == "Player"&&(!hiding || Found) || hit5 && hit5.collider.tag == "Player" && (!hiding || Found))
        {
            PlayerWasEntered = true;
            PlayerEnter = true;
        }
        else
        {
            PlayerEnter = false;
        }
        // These scene-view rays span the full distance to each point, not viewDistance.
        Debug.DrawRay(transform.position, firstPoint.transform.position - transform.position, Color.red);
        Debug.DrawRay(transform.position, secondPoint.transform.position - transform.position, Color.red);
        Debug.DrawRay(transform.position, thirdPoint.transform.position - transform.position, Color.red);
        Debug.DrawRay(transform.position, fourthPoint.transform.position - transform.position, Color.red);
        Debug.DrawRay(transform.position, fivethPoint.transform.position - transform.position, Color.red);
        Debug.DrawRay(transform.position, sixthPoint.transform.position - transform.position, Color.red);
    }

    /// <summary>
    /// Stores posX and posY as they stood at the start of the last Update.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetFloat("POS_X_Enemy" + id.ToString(), posX);
        PlayerPrefs.SetFloat("POS_Y_Enemy" + id.ToString(), posY);
        PlayerPrefs.Save();
    }
    public void Load()
    {
        // Either key being present is enough; GetFloat returns 0 for a missing key.
        if (PlayerPrefs.HasKey("POS_X_Enemy" + id.ToString()) || PlayerPrefs.HasKey("POS_Y_Enemy" + id.ToString()))
        {
            posX = PlayerPrefs.GetFloat("POS_X_Enemy" + id.ToString());
            posY = PlayerPrefs.GetFloat("POS_Y_Enemy" + id.ToString());
            EnemyTransform.position = new Vector2(posX, posY);
            Debug.Log("2020");
        }
        else
        {
            EnemyTransform.position = new Vector2(default_x, default_y);
            Debug.Log("1010");
        }
    }
}
