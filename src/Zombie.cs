/*
 * Drives one zombie character. On spawn it rolls a gait (walk, arm, jump or crawl) according to
 * its body type, then wanders between target points handed out by the scene's LevelController. It
 * switches to chasing the player, another character or a ForBrain object when they enter its
 * trigger. Update is a per-frame state machine keyed on the current target's tag, where distance
 * bands decide between walking, attacking, eating or picking a new target. Timed actions such as
 * damage, voice lines, eating sounds, blood decals, death and revival run as coroutines started by
 * name, each usually guarded by a bool that the coroutine sets back when it finishes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;

public class Zombie : MonoBehaviour {
    /// <summary>
    /// Driven through bools Idle_*, isWalk*, isAttack and isEating and through triggers Die,
    /// DieArm, DieJump, DieDown and GetUp.
    /// </summary>
    [HideInInspector] public Animator anim;
    [HideInInspector] public NavMeshAgent navMeshAgent;
    /// <summary>
    /// Filled once in Awake from LevelController.waypoints. Only objects whose names start with
    /// "Wild" use it, in generateRandTarget.
    /// </summary>
    List<GameObject> waypoints = new List<GameObject>();
    /// <summary>
    /// Awake hides entry 0 for the jump gait and every entry for the crawl gait, but only when
    /// isMan is set.
    /// </summary>
    public List<GameObject> legs = new List<GameObject>();
    /// <summary>
    /// For the walk and arm gaits, Awake hides entries 0 and 1, each with an independent 50%
    /// chance.
    /// </summary>
    public List<GameObject> arms = new List<GameObject>();
    /// <summary>
    /// Fire and other callers lower it. At or below zero, or when isExploid is set, Update leaves
    /// the alive branch and runs the death branch once.
    /// </summary>
    public float health = 100.0f;
    /// <summary>
    /// Subtracted from the player's health or a bot's life on each landed attack. The isAttack gate
    /// limits this to at most once per second.
    /// </summary>
    public float damage = 10.0f;

    /// <summary>
    /// Attack cooldown gate. It is cleared when an attack coroutine starts and set again one second
    /// later.
    /// </summary>
    [HideInInspector] public bool isAttack = true;
    /// <summary>
    /// Voice gate. It is cleared when SetVoice starts and set again after that coroutine's random
    /// wait.
    /// </summary>
    bool isVoice = true;

    /// <summary>
    /// Supplies target points, waypoints, replacement zombies and the counts of non-zombie
    /// characters that the conversion rule compares.
    /// </summary>
    LevelController levelController;
    /// <summary>
    /// Its tag selects the Update branch: TargetPoint, ForBrain, Player or Untagged. A null target
    /// makes Update call generateRandTarget.
    /// </summary>
    public GameObject target;
    public GameObject head;
    /// <summary>
    /// Set when the death branch runs so it is not repeated. Reburn and GetUpAndGo clear it again.
    /// </summary>
    public bool isDie;
    public List<GameObject> floorBloodGreen = new List<GameObject>();

    public List<GameObject> fireOnPerson = new List<GameObject>();

    public List<GameObject> personParts = new List<GameObject>();

    float speedFire = 0.005f;

    /// <summary>
    /// Agent speeds for gait indices 0, 1, 2 and 3 in this order. SetWalkAnimations applies them.
    /// </summary>
    public float speed_walk;
    public float speed_walk_arm;
    public float speed_walk_jump;
    public float speed_walk_down;

    public List<GameObject> badLegs = new List<GameObject>();

    public List<GameObject> badArms = new List<GameObject>();

    /// <summary>
    /// Holds the animator bool of the rolled gait (isWalk, isWalk_arm, isWalk_jump or isWalk_down).
    /// The death and get-up code also compares it to pick the matching trigger or bool.
    /// </summary>
    [HideInInspector] public string tempWalk;

    public List<AudioClip> hitsMan = new List<AudioClip>();

    public List<AudioClip> attackMan = new List<AudioClip>();

    public List<AudioClip> mans = new List<AudioClip>();

    public List<AudioClip> hitsWoman = new List<AudioClip>();

    public List<AudioClip> attackWoman = new List<AudioClip>();

    public List<AudioClip> womans = new List<AudioClip>();

    public List<AudioClip> hitsFatMan = new List<AudioClip>();

    public List<AudioClip> attackFatMan = new List<AudioClip>();

    public List<AudioClip> fatMans = new List<AudioClip>();

    public List<AudioClip> eating = new List<AudioClip>();

    /// <summary>
    /// PlayerController of the player being chased. The Player branch replaces it whenever the
    /// target's component differs.
    /// </summary>
    public PlayerController heroHealth;
    /// <summary>
    /// Controller of the bot being chased. OnTriggerEnter overwrites it for every Enemy trigger it
    /// inspects, even one it then ignores.
    /// </summary>
    public BasePersonController botHealth;

    /// <summary>
    /// Disabled on death and during the transform dissolve. GetUpBack and Reburn enable it again.
    /// </summary>
    SphereCollider col;
    BoxCollider boxCol;

    /// <summary>
    /// Build index of the active scene, read in Awake. It selects the floor height used for blood
    /// decals.
    /// </summary>
    int scene;

    public GameObject body;

    GameObject bloodOnFloor;

    /// <summary>
    /// Number of target points reached. OnTriggerEnter reacts to players and bots only once this is
    /// at least 1, and the wander timer only counts down from then on.
    /// </summary>
    public int count;

    /// <summary>
    /// When set, Update takes the death branch even with health above zero. In that case no Die or
    /// Reburn coroutine is started, and only GetUpAndGo clears the flag here.
    /// </summary>
    [HideInInspector] public bool isExploid;

    /// <summary>
    /// Set for 15 seconds by DeactiveFire. While it is set, Update removes 0.1 health every frame.
    /// </summary>
    [HideInInspector] public bool isFire;

    public GameObject smoke;

    public GameObject bloodOnFloarGreen;

    /// <summary>
    /// True while a MoveBlood coroutine is waiting, so at most one runs at a time.
    /// </summary>
    bool isBlood = false;

    /// <summary>
    /// Rolled from 0 to 99 once in Awake. A value of 50 or more means this zombie leaves a green
    /// floor decal every 1.5 seconds, so about half of all zombies do.
    /// </summary>
    int isBloodOnFloar;

    /// <summary>
    /// Gate so that the eating sound starts at most once per second.
    /// </summary>
    bool isEating = true;

    /// <summary>
    /// Seconds left to keep wandering among target points. generateRandTarget resets it to 15, and
    /// so does OnTriggerEnter when it picks a new target.
    /// </summary>
    float timer = 15.0f;

    /// <summary>
    /// Gait index rolled in Awake: 0 walk, 1 arm, 2 jump, 3 crawl. It matches the Idle_* bools, the
    /// speed_walk* fields and the isWalk* bools.
    /// </summary>
    [HideInInspector] public int walk;

    /// <summary>
    /// The body-type flags are tested in if/else chains, so only the first matching flag in each
    /// chain counts. The woman sound lists also serve isFatWoman. If no flag is set, walk stays 0
    /// and Die requests no replacement.
    /// </summary>
    public bool isMan;
    public bool isWoman;
    public bool isFatMan;
    public bool isFatWoman;

    public GameObject blood;

    public GameObject bloodOnPerson;

    public GameObject headPartsZombie;

    public GameObject arms_legs_PartsZombie;

    public GameObject bigParts;

    public GameObject audioForLevel;

    /// <summary>
    /// When set, any ForBrain trigger becomes the target if the zombie is wandering or has no
    /// target.
    /// </summary>
    public bool isWildWoman;

    bool isFeed = false;

    /// <summary>
    /// Side for the next blood footprint. It flips between "left" and "right" after each print.
    /// </summary>
    string leftOrRight = "left";

    /// <summary>
    /// Opacity of the next footprint. It starts at 1 and drops by 0.2 per print, and the trail
    /// stops once it reaches zero or below.
    /// </summary>
    [HideInInspector] public float alphaStep = 1;

    /// <summary>
    /// Set before Start to skip the spawn jitter and run the dissolve-and-get-up sequence in
    /// Update.
    /// </summary>
    [HideInInspector] public bool isTransformToZombie;

    /// <summary>
    /// Rises from 0 to 1 over 8 seconds and is written into both dissolve materials as _Progress.
    /// </summary>
    float dissolveProgress;

    /// <summary>
    /// Both dissolve materials must be assigned before isTransformToZombie is set, because Update
    /// writes to them every frame of the dissolve.
    /// </summary>
    [HideInInspector] public Material tempZombiesDisHead;

    [HideInInspector] public Material tempZombiesDisOther;

    /// <summary>
    /// Set when the get-up after the dissolve is triggered, so that step runs a single time.
    /// </summary>
    bool isReady;

    /// <summary>
    /// Makes the Die trigger at the start of the transform fire only once.
    /// </summary>
    bool setDisp;

    /// <summary>
    /// Capsule collider on the body object. It is switched off and on together with col during the
    /// transform.
    /// </summary>
    CapsuleCollider secondCol;

    /// <summary>
    /// Either flag starts a fading footprint trail. With the red blood preference, isBloodStep
    /// prints white-tinted sprites and isBloodStepZombie prints dark red ones (0.55, 0, 0).
    /// </summary>
    [HideInInspector] public bool isBloodStep;
    [HideInInspector] public bool isBloodStepZombie;

    /// <summary>
    /// Position of the last footprint. A new one is due after moving more than 0.5 units from it
    /// (squared distance above 0.25).
    /// </summary>
    Vector3 bloodStepPosition;

    public GameObject bloodStep;

    public GameObject bloodStepGreen;

    public GameObject bloodWithoutLegs;



    /// <summary>
    /// When set, death always runs Die and the trownFloorBlood decal, never the 5% Reburn.
    /// </summary>
    [HideInInspector] public bool deathInHead;




    /// <summary>
    /// Plays a clip through a pooled audio object at this position, at the volume stored in the
    /// Volume preference. DestroyMusic returns the object to the pool after a fixed 5 seconds,
    /// whatever the clip length.
    /// </summary>
    public void InstMusic(AudioClip music)
    {
        GameObject newAudio = GameObjectPool.Spawn(audioForLevel, transform.position, transform.rotation);
        newAudio.transform.position = transform.position;
        newAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Volume");
        newAudio.GetComponent<AudioSource>().clip = music;
        newAudio.GetComponent<AudioSource>().Play();
        // Started by name with the audio object as argument, so each sound gets its own return
        // timer.
        StartCoroutine("DestroyMusic", newAudio);
    }

    IEnumerator DestroyMusic(GameObject newAudio)
    {
        yield return new WaitForSeconds(5);
        GameObjectPool.Unspawn(newAudio);
    }

    /// <summary>
    /// Rolls the gait for the body type and the floor-blood chance, caches components and the
    /// LevelController, and sets the idle animation and hidden limbs that go with the gait.
    /// </summary>
    void Awake()
	{
        if (isMan)
        {
            // The int overload of Random.Range excludes its maximum, so men get gaits 0 to 3 with
            // equal chance.
            walk = UnityEngine.Random.Range(0, (4));
        }
        else if (isWoman)
        {
            // Women roll 0 to 2. A 2 is kept only one time in four, otherwise it is rerolled to 0
            // or 1. That makes jump 1/12 likely and walk and arm 11/24 each.
            walk = UnityEngine.Random.Range(0, 3);
            if (walk == 2)
            {
                if (UnityEngine.Random.Range(0, (4)) == 3)
                {
                    walk = 2;
                }
                else
                {
                    walk = UnityEngine.Random.Range(0, 2); ;
                }
            }
           
        }
        else if (isFatMan || isFatWoman)
        {
            // For fat types, a roll of 0 to 9 out of 0 to 99 gives the jump gait (10%). Any other
            // roll gives walk.
            walk = UnityEngine.Random.Range(0, (100));
            if (walk >= 0 & walk < 10)
            {
                walk = 2;
            }
            else
            {
                walk = 0;
            }
        }
        // Rolled independently of the gait. Update compares it with 50 to decide whether this
        // zombie leaves floor blood.
        isBloodOnFloar = UnityEngine.Random.Range(0, (100));
        scene = SceneManager.GetActiveScene().buildIndex;
        col = GetComponent<SphereCollider>();
        boxCol = GetComponent<BoxCollider>();
        anim = GetComponent<Animator>();
        navMeshAgent = GetComponent<NavMeshAgent>();
        // Needs a scene object named LEVEL_CONTROLLER that carries a LevelController component.
        levelController = GameObject.Find("LEVEL_CONTROLLER").GetComponent<LevelController>();
        // Copies the list, so this zombie's waypoints are not affected by later changes to the
        // controller's list.
        waypoints.AddRange(levelController.waypoints);
        // Each gait sets its idle bool and records its walk bool name in tempWalk for later use by
        // Update, death and get-up.
        if (walk == 0)
        {
            anim.SetBool("Idle_walk", true);
            tempWalk = "isWalk";
            int rndLegs = UnityEngine.Random.Range(0, 100);
            int rndArms = UnityEngine.Random.Range(0, 100);
            if (rndLegs < 50)
            {
                arms[0].SetActive(false);
            }
            if (rndArms < 50)
            {
                arms[1].SetActive(false);
            }
        }
        else if (walk == 1) 
        {
            anim.SetBool("Idle_arm", true);
            tempWalk = "isWalk_arm";
            int rndLegs = UnityEngine.Random.Range(0, 100);
            int rndLegs2 = UnityEngine.Random.Range(0, 100);
            int rndArms = UnityEngine.Random.Range(0, 100);
            int rndArms2 = UnityEngine.Random.Range(0, 100);
            if (rndLegs < 50)
            {
                arms[0].SetActive(false);
            }
            if (rndArms < 50)
            {
                arms[1].SetActive(false);
            }
        }
        else if (walk == 2)
        {
            anim.SetBool("Idle_jump", true);
            tempWalk = "isWalk_jump";
            if(isMan)
            {
                legs[0].SetActive(false);
            }
        }
        else if (walk == 3)
        {
            anim.SetBool("Idle_down", true);
            tempWalk = "isWalk_down";
            if (isMan)
            {
                for (int a = 0; a < legs.Count; a++)
                {
                    legs[a].SetActive(false);
                }
            }
            // The crawl gait shows bloodWithoutLegs for every body type. Only men also hide their
            // leg objects.
            bloodWithoutLegs.SetActive(true);
        }
        // body must carry a CapsuleCollider, because the transform sequence toggles it.
        secondCol = body.GetComponent<CapsuleCollider>();
    }

    /// <summary>
    /// Jitters the spawn position and, for footprint-trail zombies, places the first print at full
    /// opacity before Update continues the trail.
    /// </summary>
    void Start()
    {
        if (!isTransformToZombie)
        {
            // Spreads spawned zombies apart: x moves by up to 1 unit either way, z only in the
            // positive direction by up to 1 unit.
            transform.position = new Vector3(transform.position.x + UnityEngine.Random.Range(-1.0f, 1.0f), transform.position.y, transform.position.z + UnityEngine.Random.Range(0.0f, 1.0f));
        }
        if (isBloodStep)
        {
            // Only the "red" and "green" preferences spawn a print here. Any other value places
            // none, but the opacity step below is still used up.
            if (PlayerPrefs.GetString("Blood") == "red")
            {
                GameObject tempBloodStep = GameObjectPool.Spawn(bloodStep, transform.position, transform.rotation);
                tempBloodStep.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
            }
            if (PlayerPrefs.GetString("Blood") == "green")
            {
                GameObject tempBloodStep = GameObjectPool.Spawn(bloodStepGreen, transform.position, transform.rotation);
                tempBloodStep.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
            }
            // After the first print, opacity drops to 0.8 and the side is set to right, so
            // Update's first print comes from the right-hand branch.
            alphaStep -= 0.2f;
            bloodStepPosition = transform.position;
            leftOrRight = "right";
        }
        else if (isBloodStepZombie)
        {
            if (PlayerPrefs.GetString("Blood") == "red")
            {
                GameObject tempBloodStep = GameObjectPool.Spawn(bloodStep, transform.position, transform.rotation);
                // The zombie variant tints the red sprite dark red. The green sprite stays
                // untinted in both variants.
                tempBloodStep.GetComponent<SpriteRenderer>().color = new Color(0.55f, 0, 0, alphaStep);
            }
            if (PlayerPrefs.GetString("Blood") == "green")
            {
                GameObject tempBloodStep = GameObjectPool.Spawn(bloodStepGreen, transform.position, transform.rotation);
                tempBloodStep.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
            }
            alphaStep -= 0.2f;
            bloodStepPosition = transform.position;
            leftOrRight = "right";
        }
    }

    /// <summary>
    /// Applies the agent speed for the rolled gait, then calls generateRandTarget, which also
    /// re-enables the agent and sets a destination.
    /// </summary>
    public void SetWalkAnimations()
    {
        if (walk == 0)
        {
            navMeshAgent.speed = speed_walk;
        }
        else if (walk == 1)
        {
            navMeshAgent.speed = speed_walk_arm;
        }
        else if (walk == 2)
        {
            navMeshAgent.speed = speed_walk_jump;
        }
        else if (walk == 3)
        {
            navMeshAgent.speed = speed_walk_down;
        }
        generateRandTarget();
    }

    /// <summary>
    /// Stops movement by disabling the NavMeshAgent and clears every walk bool. Callers that want
    /// the zombie moving again enable the agent themselves.
    /// </summary>
    void NullWalk()
    {
        navMeshAgent.enabled = false;
        anim.SetBool("isWalk_jump", false);
        anim.SetBool("isWalk", false);
        anim.SetBool("isWalk_down", false);
        anim.SetBool("isWalk_arm", false);
    }

    /// <summary>
    /// Plays a random voice line for the body type. It then waits 5 to 14 whole seconds (the int
    /// Random.Range excludes 15) before Update may start the next one.
    /// </summary>
    IEnumerator SetVoice()
    {
        if (isMan)
        {
            InstMusic(mans[UnityEngine.Random.Range(0, mans.Count)]);
        }
        else if (isWoman || isFatWoman)
        {
            InstMusic(womans[UnityEngine.Random.Range(0, womans.Count)]);
        }
        else if (isFatMan)
        {
            InstMusic(fatMans[UnityEngine.Random.Range(0, fatMans.Count)]);
        }
        yield return new WaitForSeconds(UnityEngine.Random.Range(5,15));
        isVoice = true;
    }

    /// <summary>
    /// Plays the attack sound, removes damage from the player and adds one to countToZombie.
    /// OnTriggerEnter stops picking players whose countToZombie is above 10. The attack gate
    /// reopens after one second.
    /// </summary>
    IEnumerator SetDamageHero()
    {
        if (isMan)
        {
            InstMusic(attackMan[UnityEngine.Random.Range(0, attackMan.Count)]);
        }
        else if (isWoman || isFatWoman)
        {
            InstMusic(attackWoman[UnityEngine.Random.Range(0, attackWoman.Count)]);
        }
        else if (isFatMan)
        {
            InstMusic(attackFatMan[UnityEngine.Random.Range(0, attackFatMan.Count)]);
        }
        heroHealth.health -= damage;
        heroHealth.countToZombie += 1;
        yield return new WaitForSeconds(1.0f);
        isAttack = true;
    }

    /// <summary>
    /// Deals no damage. Instead it marks the bot as being eaten, after which the Untagged branch
    /// treats that bot as no longer attackable and releases it.
    /// </summary>
    IEnumerator SetBotZombie()
    {
        if (isMan)
        {
            InstMusic(attackMan[UnityEngine.Random.Range(0, attackMan.Count)]);
        }
        else if (isWoman || isFatWoman)
        {
            InstMusic(attackWoman[UnityEngine.Random.Range(0, attackWoman.Count)]);
        }
        else if (isFatMan)
        {
            InstMusic(attackFatMan[UnityEngine.Random.Range(0, attackFatMan.Count)]);
        }
        botHealth.isEatingByZombie = true;
        yield return new WaitForSeconds(1.0f);
        isAttack = true;
    }

    /// <summary>
    /// Plays the attack sound and subtracts damage from the bot's life. The attack gate reopens one
    /// second later.
    /// </summary>
    IEnumerator SetDamageBot()
    {
        if (isMan)
        {
            InstMusic(attackMan[UnityEngine.Random.Range(0, attackMan.Count)]);
        }
        else if (isWoman || isFatWoman)
        {
            InstMusic(attackWoman[UnityEngine.Random.Range(0, attackWoman.Count)]);
        }
        else if (isFatMan)
        {
            InstMusic(attackFatMan[UnityEngine.Random.Range(0, attackFatMan.Count)]);
        }
        botHealth.life -= damage;
        yield return new WaitForSeconds(1.0f);
        isAttack = true;
    }

    /// <summary>
    /// Plays a random eating sound and reopens the gate after one second, so the sound repeats
    /// about once a second while the zombie stays at a ForBrain target.
    /// </summary>
    IEnumerator Eating()
    {
        InstMusic(eating[UnityEngine.Random.Range(0, eating.Count)]);
        yield return new WaitForSeconds(1.0f);
        isEating = true;
    }

    /// <summary>
    /// Spawns one green floor decal under the zombie and blocks further calls for 1.5 seconds
    /// through isBlood.
    /// </summary>
    IEnumerator MoveBlood()
    {
        float height = 0;
        isBlood = true;
        // Build indices 5 and 7 use a height of 0.1 and index 6 uses 15.6. Every other scene keeps
        // 0.
        if (scene == 5 || scene == 7)
        {
            height = 0.1f;
        }
        else if (scene == 6)
        {
            height = 15.6f;
        }
        GameObject newBlood;
        newBlood = GameObjectPool.Spawn(bloodOnFloarGreen, new Vector3(this.transform.position.x, height, this.transform.position.z), Quaternion.identity);
        // The decal's own DestroyThisObject coroutine is started by name on the decal's component,
        // so the decal removes itself on its own schedule.
        newBlood.GetComponent<DestrouBlood>().StartCoroutine("DestroyThisObject");
        yield return new WaitForSeconds(1.5f);
        isBlood = false;
    }

    /// <summary>
    /// After one second, restores the gait speed and a target once the transform get-up has
    /// started.
    /// </summary>
    IEnumerator GoEat()
    {
        yield return new WaitForSeconds(1.0f);
        SetWalkAnimations();
    }

    /// <summary>
    /// Delays re-enabling the agent by one second after the get-up, so navigation does not resume
    /// while the get-up animation is still starting.
    /// </summary>
    IEnumerator StartNavMesh()
    {
        yield return new WaitForSeconds(1.0f);
        navMeshAgent.enabled = true;
    }

    /// <summary>
    /// Runs in this order each frame: the transform sequence, floor blood, fire damage, footprints,
    /// and then either the alive target logic or the one-time death branch.
    /// </summary>
    void Update()
    {
        if (isTransformToZombie)
        {
            // This block only runs while col is still enabled, which is the first frame of the
            // transform.
            if (col.enabled)
            {
                navMeshAgent.enabled = false;
                col.enabled = false;
                secondCol.enabled = false;
            }
            if (!setDisp)
            {
                anim.SetTrigger("Die");
                setDisp = true;
            }
            if (dissolveProgress < 1.0f)
            {
                // Dividing deltaTime by 8 makes the dissolve take 8 seconds, about 480 frames at
                // 60 frames per second.
                dissolveProgress += Time.deltaTime / 8.0f;
                tempZombiesDisHead.SetFloat("_Progress", dissolveProgress);
                tempZombiesDisOther.SetFloat("_Progress", dissolveProgress);
                // Keeps the agent off for the whole dissolve, even if other code enabled it in
                // between.
                navMeshAgent.enabled = false;
            }
            else if (!isReady)
            {
                // Once the dissolve is complete: the get-up triggers, colliders come back at once,
                // and both the agent and the walk speed and target return one second later.
                anim.SetTrigger("GetUp");
                isReady = true;
                isTransformToZombie = false;
                StartCoroutine("GoEat");
                col.enabled = true;
                secondCol.enabled = true;
                StartCoroutine("StartNavMesh");
            }
        }
        // This check runs whatever the health, so a dead zombie keeps leaving decals until it is
        // destroyed.
        if (!isBlood & isBloodOnFloar >= 50)
        {
            StartCoroutine("MoveBlood");
        }
        if (isFire)
        {
            // The loss is per frame and does not depend on time. At a steady 60 frames per second
            // it is 6 health per second, or 90 over the 15-second burn.
            health -= 0.1f;
        }
        // A print is due once the zombie is more than 0.5 units from the last print and the
        // opacity is not yet below zero.
        if ((isBloodStep || isBloodStepZombie == true) & Vector3.SqrMagnitude(this.transform.position - bloodStepPosition) > 0.25f & alphaStep >= 0)
        {
            if (leftOrRight == "left")
            {
                GameObject step = null;
                // While the jump bool is set, no left print is spawned, but the opacity still
                // drops and the side still flips.
                if (!anim.GetBool("isWalk_jump"))
                {
                    if (PlayerPrefs.GetString("Blood") == "red")
                    {
                        // eulerAngles.y is always in [0, 360), so the four quadrant branches cover
                        // every heading and step is set whenever a colour setting matched.
                        // Each branch offsets the print 0.1 units sideways from the body centre.
                        if (transform.rotation.eulerAngles.y >= 0f & transform.rotation.eulerAngles.y < 90f)
                        {
                            // At heading 0 this puts the print at x - 0.1. The right-hand branch
                            // puts it at x + 0.1, both at height 0.1 and rotated 90 degrees about
                            // X so the sprite lies flat.
                            step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y * Mathf.PI) / 180), 0.1f, transform.position.z + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                        }
                        else if (transform.rotation.eulerAngles.y >= 180f & transform.rotation.eulerAngles.y < 270f)
                        {
                            step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f * Mathf.Cos(((transform.rotation.eulerAngles.y - 180) * Mathf.PI) / 180), 0.1f, transform.position.z - 0.1f * Mathf.Sin(((transform.rotation.eulerAngles.y - 180) * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                        }
                        else if (transform.rotation.eulerAngles.y >= 90f & transform.rotation.eulerAngles.y < 180f)
                        {
                            step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f * Mathf.Sin(((transform.rotation.eulerAngles.y - 90) * Mathf.PI) / 180), 0.1f, transform.position.z - 0.1f * Mathf.Cos(((transform.rotation.eulerAngles.y - 90) * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                        }
                        else if (transform.rotation.eulerAngles.y >= 270f & transform.rotation.eulerAngles.y < 360f)
                        {
                            step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f * Mathf.Sin(((transform.rotation.eulerAngles.y - 270) * Mathf.PI) / 180), 0.1f, transform.position.z + 0.1f * Mathf.Cos(((transform.rotation.eulerAngles.y - 270) * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                        }
                        if (step.GetComponent<SpriteRenderer>())
                        {
                            if (isBloodStep)
                            {
                                step.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, this.alphaStep);
                            }
                            else if (isBloodStepZombie)
                            {
                                step.GetComponent<SpriteRenderer>().color = new Color(0.55f, 0, 0, this.alphaStep);
                            }
                        } 
                    }
                    else if (PlayerPrefs.GetString("Blood") == "green")
                    {
                        if (transform.rotation.eulerAngles.y >= 0f & transform.rotation.eulerAngles.y < 90f)
                        {
                            step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y * Mathf.PI) / 180), 0.1f, transform.position.z + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                        }
                        else if (transform.rotation.eulerAngles.y >= 180f & transform.rotation.eulerAngles.y < 270f)
                        {
                            step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f * Mathf.Cos(((transform.rotation.eulerAngles.y - 180) * Mathf.PI) / 180), 0.1f, transform.position.z - 0.1f * Mathf.Sin(((transform.rotation.eulerAngles.y - 180) * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                        }
                        else if (transform.rotation.eulerAngles.y >= 90f & transform.rotation.eulerAngles.y < 180f)
                        {
                            step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f * Mathf.Sin(((transform.rotation.eulerAngles.y - 90) * Mathf.PI) / 180), 0.1f, transform.position.z - 0.1f * Mathf.Cos(((transform.rotation.eulerAngles.y - 90) * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                        }
                        else if (transform.rotation.eulerAngles.y >= 270f & transform.rotation.eulerAngles.y < 360f)
                        {
                            step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f * Mathf.Sin(((transform.rotation.eulerAngles.y - 270) * Mathf.PI) / 180), 0.1f, transform.position.z + 0.1f * Mathf.Cos(((transform.rotation.eulerAngles.y - 270) * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                        }
                        if (step.GetComponent<SpriteRenderer>())
                        {
                            step.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, this.alphaStep);
                        }
                    }
                }

                // Each print costs 0.2 opacity. When none is left, both trail flags are cleared
                // and the trail ends.
                alphaStep -= 0.2f;
                if (alphaStep <= 0)
                {
                    isBloodStep = false;
                    isBloodStepZombie = false;
                }
                leftOrRight = "right";
            }
            else if (leftOrRight == "right")
            {
                GameObject step = null;
                if (PlayerPrefs.GetString("Blood") == "red")
                {
                    if (transform.rotation.eulerAngles.y >= 0f & transform.rotation.eulerAngles.y < 90f)
                    {
                        step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y * Mathf.PI) / 180), 0.1f, transform.position.z - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                    }
                    else if (transform.rotation.eulerAngles.y >= 180f & transform.rotation.eulerAngles.y < 270f)
                    {
                        step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f * Mathf.Cos(((transform.rotation.eulerAngles.y - 180) * Mathf.PI) / 180), 0.1f, transform.position.z + 0.1f * Mathf.Sin(((transform.rotation.eulerAngles.y - 180) * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                    }
                    else if (transform.rotation.eulerAngles.y >= 90f & transform.rotation.eulerAngles.y < 180f)
                    {
                        step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f * Mathf.Sin(((transform.rotation.eulerAngles.y - 90) * Mathf.PI) / 180), 0.1f, transform.position.z + 0.1f * Mathf.Cos(((transform.rotation.eulerAngles.y - 90) * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                    }
                    else if (transform.rotation.eulerAngles.y >= 270f & transform.rotation.eulerAngles.y < 360f)
                    {
                        step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f * Mathf.Sin(((transform.rotation.eulerAngles.y - 270) * Mathf.PI) / 180), 0.1f, transform.position.z - 0.1f * Mathf.Cos(((transform.rotation.eulerAngles.y - 270) * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                    }
                    if (step.GetComponent<SpriteRenderer>())
                    {
                        if (isBloodStep)
                        {
                            step.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, this.alphaStep);
                        }
                        else if (isBloodStepZombie)
                        {
                            step.GetComponent<SpriteRenderer>().color = new Color(0.55f, 0, 0, this.alphaStep);
                        }
                    }
                }
                else if (PlayerPrefs.GetString("Blood") == "green")
                {
                    if (transform.rotation.eulerAngles.y >= 0f & transform.rotation.eulerAngles.y < 90f)
                    {
                        step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y * Mathf.PI) / 180), 0.1f, transform.position.z - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                    }
                    else if (transform.rotation.eulerAngles.y >= 180f & transform.rotation.eulerAngles.y < 270f)
                    {
                        step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f * Mathf.Cos(((transform.rotation.eulerAngles.y - 180) * Mathf.PI) / 180), 0.1f, transform.position.z + 0.1f * Mathf.Sin(((transform.rotation.eulerAngles.y - 180) * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                    }
                    else if (transform.rotation.eulerAngles.y >= 90f & transform.rotation.eulerAngles.y < 180f)
                    {
                        step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f * Mathf.Sin(((transform.rotation.eulerAngles.y - 90) * Mathf.PI) / 180), 0.1f, transform.position.z + 0.1f * Mathf.Cos(((transform.rotation.eulerAngles.y - 90) * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                    }
                    else if (transform.rotation.eulerAngles.y >= 270f & transform.rotation.eulerAngles.y < 360f)
                    {
                        step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f * Mathf.Sin(((transform.rotation.eulerAngles.y - 270) * Mathf.PI) / 180), 0.1f, transform.position.z - 0.1f * Mathf.Cos(((transform.rotation.eulerAngles.y - 270) * Mathf.PI) / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                    }
                    if (step.GetComponent<SpriteRenderer>())
                    {
                        step.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, this.alphaStep);
                    }
                }
                alphaStep -= 0.2f;
                if (alphaStep <= 0)
                {
                    isBloodStep = false;
                    isBloodStepZombie = false;
                }
                leftOrRight = "left";
            }
            // The origin for the next distance check moves here even when no print was spawned.
            bloodStepPosition = this.transform.position;
        }
        // The alive branch, taken while health is positive and no explode death is pending.
        if (health > 0 & !isExploid)
        {
            if (target)
            {
                // All idle bools are cleared while a target exists. The TargetPoint timeout sets
                // one again just before it drops the target.
                anim.SetBool("Idle_walk", false);
                anim.SetBool("Idle_arm", false);
                anim.SetBool("Idle_jump", false);
                anim.SetBool("Idle_down", false);
                switch (target.tag)
                {
                    case "TargetPoint":
                        // The timer does not count down while the isWalk_down bool is set, or
                        // before the first target point is reached.
                        if (count >= 1 & !anim.GetBool("isWalk_down"))
                        {
                            timer -= Time.deltaTime;
                        }
                            if (timer >= 0)
                            {
                                if (!isMan)
                                {
                                    anim.SetBool("isEating", false);
                                }
                                anim.SetBool("isAttack", false);
                                anim.SetBool(tempWalk, true);
                                // Arriving within 1 unit counts as reached. generateRandTarget
                                // then hands the old point back and takes a new one.
                                if (Vector3.SqrMagnitude(transform.position - target.transform.position) <= 1.0f)
                                {
                                    count += 1;
                                    generateRandTarget();
                                }
                                else if (navMeshAgent.enabled)
                                {
                                    navMeshAgent.destination = target.transform.position;
                                }
                            }
                            else
                            {
                                // On timeout the idle bool for the current walk bool is set,
                                // NullWalk clears the walk bools, and the agent is switched back
                                // on. target becomes null and count becomes 1, so the next frame
                                // calls generateRandTarget, which resets the timer to 15.
                                if (anim.GetBool("isWalk_jump"))
                                {
                                    anim.SetBool("Idle_jump", true);
                                }
                                else if (anim.GetBool("isWalk"))
                                {
                                    anim.SetBool("Idle_walk", true);
                                }
                                else if (anim.GetBool("isWalk_down"))
                                {
                                    anim.SetBool("Idle_down", true);
                                }
                            else if (anim.GetBool("isWalk_arm"))
                            {
                                anim.SetBool("Idle_arm", true);
                            }
                                NullWalk();
                                navMeshAgent.enabled = true;
                                target = null;
                                count = 1;
                            }
                        break;
                    case "ForBrain":
                        // Squared-distance bands: from 0.5 to 10 units the zombie approaches,
                        // within 0.5 it eats, and beyond 10 it gives up. A deactivated target in
                        // any of these bands counts as gone.
                        if (Vector3.SqrMagnitude(transform.position - target.transform.position) > 0.25f & Vector3.SqrMagnitude(transform.position - target.transform.position) <= 100.0f)
                        {
                            if (target.activeSelf)
                            {
                                if (!navMeshAgent.enabled)
                                {
                                    navMeshAgent.enabled = true;
                                }
                                if (navMeshAgent.enabled)
                                {
                                    navMeshAgent.destination = target.transform.position;
                                }
                                anim.SetBool(tempWalk, true);
                                anim.SetBool("isAttack", false);
                            }
                            else
                            {
                                navMeshAgent.enabled = true;
                                if (!isMan)
                                {
                                    anim.SetBool("isEating", false);
                                }
                                generateRandTarget();
                            }
                        }
                        else if (Vector3.SqrMagnitude(transform.position - target.transform.position) <= 0.25f)
                        {
                            // Stops the agent so the zombie stays in place while eating, and keeps
                            // it facing the target.
                            navMeshAgent.enabled = false;
                            transform.LookAt(target.transform);
                            if (target.activeSelf)
                            {
                                if (!isMan)
                                {
                                    anim.SetBool("isEating", true);
                                }
                                if (isEating)
                                {
                                    isEating = false;
                                    StartCoroutine("Eating");
                                }
                            }
                            else
                            {
                                navMeshAgent.enabled = true;
                                if (!isMan)
                                {
                                    anim.SetBool("isEating", false);
                                }
                                generateRandTarget();
                            }
                        }
                        else if (Vector3.SqrMagnitude(transform.position - target.transform.position) > 100.0f)
                        {
                            navMeshAgent.enabled = true;
                            if (!isMan)
                            {
                                anim.SetBool("isEating", false);
                            }
                            generateRandTarget();
                        }
                        break;
                    case "Player":
                        if (!isMan)
                        {
                            anim.SetBool("isEating", false);
                        }
                        // Refreshes the cached controller whenever the target is a different
                        // player than the one cached.
                        if (heroHealth == null || heroHealth != target.GetComponent<PlayerController>())
                        {
                            heroHealth = target.GetComponent<PlayerController>();
                        }
                        // A dead player is dropped here. The distance checks below still run this
                        // frame, now against the new target.
                        if(heroHealth.health <= 0)
                        {
                            generateRandTarget();
                        }
                        // From 1 to 10 units the zombie chases a living player. At 1 unit or less
                        // it attacks, and beyond 10 units it picks a new target.
                        if (Vector3.SqrMagnitude(transform.position - target.transform.position) > 1.0f & Vector3.SqrMagnitude(transform.position - target.transform.position) <= 100.0f)
                        {
                            if (heroHealth.health > 0)
                            {
                                if (!navMeshAgent.enabled)
                                {
                                    navMeshAgent.enabled = true;
                                }
                                if (navMeshAgent.enabled)
                                {
                                    navMeshAgent.destination = target.transform.position;
                                }
                                anim.SetBool(tempWalk, true);
                                anim.SetBool("isAttack", false);
                            }
                            else
                            {
                                generateRandTarget();
                            }
                        }
                        else if (Vector3.SqrMagnitude(transform.position - target.transform.position) <= 1.0f)
                        {
                            if (heroHealth.health > 0)
                            {
                                Quaternion newRotation2 = Quaternion.LookRotation(target.transform.position - transform.position);
                                // Turns only about Y. The slerp factor is 10 times deltaTime,
                                // about 0.17 at 60 frames per second, so each frame closes roughly
                                // a sixth of the remaining angle.
                                transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, Quaternion.Slerp(transform.rotation, newRotation2, 10 * Time.deltaTime).eulerAngles.y, transform.rotation.eulerAngles.z);
                                // Disabling the agent through NullWalk keeps the zombie in place
                                // for the attack animation.
                                NullWalk();
                                anim.SetBool("isAttack", true);
                                if (isAttack)
                                {
                                    isAttack = false;
                                    // Shows the player's healthZombie object on the first hit if
                                    // it is not already active.
                                    if (!heroHealth.healthZombie.activeSelf)
                                    {
                                        heroHealth.healthZombie.SetActive(true);
                                    }
                                    StartCoroutine("SetDamageHero");
                                }
                            }
                            else
                            {
                                generateRandTarget();
                            }
                        }
                        else if (Vector3.SqrMagnitude(transform.position - target.transform.position) > 100.0f)
                        {
                            generateRandTarget();
                        }
                        break;
                    case "Untagged":
                        if (!isMan)
                        {
                            anim.SetBool("isEating", false);
                        }
                        // Filled here only when empty. OnTriggerEnter normally sets it when it
                        // picks a bot.
                        if (botHealth == null)
                        {
                            botHealth = target.GetComponent<BasePersonController>();
                        }
                        if (Vector3.SqrMagnitude(transform.position - target.transform.position) > 1.0f & Vector3.SqrMagnitude(transform.position - target.transform.position) <= 100.0f)
                        {
                            // A bot that is already being eaten or has no life left is released
                            // instead of chased.
                            if (!botHealth.isEatingByZombie & botHealth.life > 0)
                            {
                                if (!navMeshAgent.enabled)
                                {
                                    navMeshAgent.enabled = true;
                                }
                                if (navMeshAgent.enabled)
                                {
                                    navMeshAgent.destination = target.transform.position;
                                }
                                anim.SetBool(tempWalk, true);
                                anim.SetBool("isAttack", false);
                            }
                            else
                            {
                                // Makes the bot choose its own new target and clears the firing
                                // bool on each active weapon. The bot's first weapons.Count
                                // children are treated as its weapons.
                                botHealth.generateRandTarget();
                                for (int d = 0; d < botHealth.weapons.Count; d++)
                                {
                                    GameObject weapon = botHealth.gameObject.transform.GetChild(d).gameObject;
                                    if (weapon.activeSelf)
                                    {
                                        weapon.GetComponent<Shooting>().animator.SetBool(weapon.GetComponent<Shooting>().animNameProc, false);
                                    }
                                }
                                generateRandTarget();
                            }
                        }
                        else if (Vector3.SqrMagnitude(transform.position - target.transform.position) <= 1.0f)
                        {
                            if (!botHealth.isEatingByZombie & botHealth.life > 0)
                            {
                                Quaternion newRotation = Quaternion.LookRotation(target.transform.position - transform.position);
                                transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, Quaternion.Slerp(transform.rotation, newRotation, 10 * Time.deltaTime).eulerAngles.y, transform.rotation.eulerAngles.z);
                                NullWalk();
                                anim.SetBool("isAttack", true);
                                if (isAttack)
                                {
                                    isAttack = false;
                                    // Bots whose names start with Bomb, Boss or Wild always take
                                    // plain damage. Other bots can only be converted through
                                    // SetBotZombie.
                                    if (target.name.Substring(0, 4) != "Bomb" & target.name.Substring(0, 4) != "Boss" & target.name.Substring(0, 4) != "Wild")
                                    {
                                        // Conversion happens only while the level's count of
                                        // non-zombies is above the required minimum. Otherwise the
                                        // bot just loses life.
                                        if (levelController.countOnLevelNotZombie > levelController.countOnLevelNotZombieMust)
                                        {
                                            // A bot whose remaining life is at most a tenth of
                                            // allLife is converted instead of damaged.
                                            if (botHealth.life / botHealth.allLife > 0.1f)
                                            {
                                                StartCoroutine("SetDamageBot");
                                            }
                                            else
                                            {
                                                StartCoroutine("SetBotZombie");
                                            }
                                        }
                                        else
                                        {
                                            StartCoroutine("SetDamageBot");
                                        }
                                    }
                                    else
                                    {
                                        StartCoroutine("SetDamageBot");
                                    }
                                }
                            }
                            else
                            {
                                botHealth.generateRandTarget();
                                for (int d = 0; d < botHealth.weapons.Count; d++)
                                {
                                    GameObject weapon = botHealth.gameObject.transform.GetChild(d).gameObject;
                                    if (weapon.activeSelf)
                                    {
                                        weapon.GetComponent<Shooting>().animator.SetBool(weapon.GetComponent<Shooting>().animNameProc, false);
                                    }
                                }
                                generateRandTarget();
                            }
                        }
                        else if (Vector3.SqrMagnitude(transform.position - target.transform.position) > 100.0f)
                        {
                            generateRandTarget();
                        }
                        break;
                }
            }
            else
            {
                generateRandTarget();
            }
            if (isVoice)
            {
                isVoice = false;
                StartCoroutine("SetVoice");
            }
        }
        else if (!isDie)
        {
            isDie = true;
            // The death trigger matches the gait, so each walking style plays its own fall.
            if(tempWalk == "isWalk")
            {
                anim.SetTrigger("Die");
            } else if (tempWalk == "isWalk_arm")
            {
                anim.SetTrigger("DieArm");
            } else if (tempWalk == "isWalk_jump")
            {
                anim.SetTrigger("DieJump");
            }
            else if (tempWalk == "isWalk_down")
            {
                anim.SetTrigger("DieDown");
            }

            // This part also runs for explode-only deaths. The full collider and gravity shutdown
            // below happens only when health has actually reached zero.
            col.enabled = false;
            NullWalk();
            if (health <= 0.0f)
            {
                boxCol.enabled = false;
                GetComponent<Rigidbody>().useGravity = false;
                // Only direct children are checked for capsule colliders.
                for (int a = 0; a < transform.childCount; a++)
                {
                    if (transform.GetChild(a).GetComponent<CapsuleCollider>())
                    {
                        transform.GetChild(a).GetComponent<CapsuleCollider>().enabled = false;
                    }
                }
                // 95 of the 100 possible rolls lead to Die plus a floor decal. The other 5 lead to
                // Reburn.
                int rand = UnityEngine.Random.Range(0, (100));
                if (!deathInHead)
                {
                    if (rand >= 0 & rand < 95)
                    {
                        StartCoroutine("Die");
                        StartCoroutine("trowFloorBlood");
                    }
                    else
                    {
                        StartCoroutine("Reburn");
                    }
                }
                else
                {
                    StartCoroutine("Die");
                    StartCoroutine("trowFloorBlood");
                }
            }
        }
    }

    /// <summary>
    /// After 5 seconds, restores colliders, gravity and full health and sets the GetUp bool.
    /// Clearing isDie lets Update run the alive branch from the next frame, and a new target is
    /// picked one second later.
    /// </summary>
    IEnumerator Reburn()
    {
        yield return new WaitForSeconds(5.0f);
        isDie = false;
        col.enabled = true;
        boxCol.enabled = true;
        GetComponent<Rigidbody>().useGravity = true;
        for (int a = 0; a < transform.childCount; a++)
        {
            if (transform.GetChild(a).GetComponent<CapsuleCollider>())
            {
                transform.GetChild(a).GetComponent<CapsuleCollider>().enabled = true;
            }
        }
        health = 100.0f;
        anim.SetBool("GetUp", true);
        yield return new WaitForSeconds(1.0f);
        generateRandTarget();
    }

    /// <summary>
    /// Asks the LevelController for a replacement of the same body type, choosing NewZombie or
    /// NewZombieFromHole with equal chance. The object is destroyed 30 seconds later, leaving time
    /// for the death animation and decal.
    /// </summary>
    IEnumerator Die()
    {
        int rnd = UnityEngine.Random.Range(0, (100));
        if (isMan)
        {
            if (rnd < 50)
            {
                levelController.NewZombie("Man");
            }
            else
            {
                levelController.NewZombieFromHole("Man");
            }
        }    
        else if(isWoman)
        {
            if (rnd < 50)
            {
                levelController.NewZombie("Woman");
            }
            else
            {
                levelController.NewZombieFromHole("Woman");
            }
        }
        else if (isFatMan)
        {
            if (rnd < 50)
            {
                levelController.NewZombie("FatMan");
            }
            else
            {
                levelController.NewZombieFromHole("FatMan");
            }
        }
        else if (isFatWoman)
        {
            if (rnd < 50)
            {
                levelController.NewZombie("FatWoman");
            }
            else
            {
                levelController.NewZombieFromHole("FatWoman");
            }
        }
        yield return new WaitForSeconds(30.0f);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Resets the wander timer, makes sure the agent is on, and sets a new target and destination.
    /// Names starting with "Wild" follow waypoints instead of target points.
    /// </summary>
    public void generateRandTarget()
    {
        timer = 15;
        if (!navMeshAgent.enabled)
        {
            navMeshAgent.enabled = true;
        }
        if (transform.name.Substring(0, 4) != "Wild")
        {
            // setTarget hands the previous target point back to the LevelController before taking
            // the new one.
            setTarget(levelController.generateTargetPoint());
            if (navMeshAgent.enabled)
            {
                navMeshAgent.destination = target.transform.position;
            }
        }
        else
        {
            if (waypoints.Count != 0)
            {
                // Nothing in this class removes entries from the copied list, so a non-empty list
                // always yields its first waypoint.
                target = waypoints[0].gameObject;
                if (navMeshAgent.enabled)
                {
                    navMeshAgent.destination = target.transform.position;
                }
            }
            else
            {
                // With no waypoints, a wild zombie leaves the level's wild list and destroys
                // itself.
                levelController.wildPersonsOnLevel.Remove(transform.gameObject);
                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Swaps the target. A previous target tagged TargetPoint is handed back to the LevelController
    /// through addTargetPoint before being replaced.
    /// </summary>
    public void setTarget(GameObject target)
    {
        if (this.target != null && this.target.CompareTag("TargetPoint"))
        {
            levelController.addTargetPoint(this.target);
        }
        this.target = target;
    }

    /// <summary>
    /// Retargets to players, bots or ForBrain objects entering the trigger. An existing chase of a
    /// player or bot is never overridden here.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Players and bots are ignored until the zombie has reached at least one target point or
        // timed out of wandering.
        if (count >= 1)
        {
            // Reacts to colliders tagged Player other than the one named "Player". Their
            // PlayerController sits two parent levels up.
            if (other.CompareTag("Player") & other.name != "Player")
            {
                // Only a player with countToZombie of 10 or less who is not already a zombie is
                // chased.
                if (other.transform.parent.parent.GetComponent<PlayerController>().countToZombie <= 10 && !other.transform.parent.parent.GetComponent<PlayerController>().isZombie)
                {
                    // The player is taken only while the zombie is wandering, eating or has no
                    // target. Each case resets the timer and caches the controller.
                    if (target)
                    {
                        if (target.CompareTag("TargetPoint"))
                        {
                            timer = 15;
                            target = other.transform.parent.parent.gameObject;
                            heroHealth = other.transform.parent.parent.GetComponent<PlayerController>();
                        }
                        else if (target.CompareTag("ForBrain"))
                        {
                            timer = 15;
                            target = other.transform.parent.parent.gameObject;
                            heroHealth = other.transform.parent.parent.GetComponent<PlayerController>();
                        }
                    }
                    else
                    {
                        timer = 15;
                        target = other.transform.parent.parent.gameObject;
                        heroHealth = other.transform.parent.parent.GetComponent<PlayerController>();
                    }
                }
            }
            else if (other.CompareTag("Enemy"))
            {
                if (target)
                {
                    if (target.CompareTag("TargetPoint"))
                    {
                        // A bot's controller sits one parent level up. It is cached before the
                        // check, so botHealth changes even when this bot is skipped.
                        botHealth = other.transform.parent.GetComponent<BasePersonController>();
                        if (!botHealth.isEatingByZombie & botHealth.life > 0)
                        {
                            timer = 15;
                            target = other.transform.parent.gameObject;
                            // The bot is pointed at this zombie as well, so the two engage each
                            // other.
                            botHealth.target = this.gameObject;
                        }
                    }
                    else if (target.CompareTag("ForBrain"))
                    {
                        botHealth = other.transform.parent.GetComponent<BasePersonController>();
                        if (!botHealth.isEatingByZombie & botHealth.life > 0)
                        {
                            timer = 15;
                            target = other.transform.parent.gameObject;
                            botHealth.target = this.gameObject;
                        }
                    }
                }
                else
                {
                    botHealth = other.transform.parent.GetComponent<BasePersonController>();
                    if (!botHealth.isEatingByZombie & botHealth.life > 0)
                    {
                        timer = 15;
                        target = other.transform.parent.gameObject;
                        botHealth.target = this.gameObject;
                    }
                }
            }
        }
        // Applies to wild women whatever their count. A ForBrain object is taken only while
        // wandering or with no target.
        if(other.CompareTag("ForBrain") && isWildWoman == true)
        {
            isFeed = true;
            if (target)
            {
                if (target.CompareTag("TargetPoint"))
                {
                    timer = 15;
                    target = other.transform.gameObject;
                }
            }
            else
            {
                timer = 15;
                target = other.transform.gameObject;
            }
        }
    }

    /// <summary>
    /// One second after death, drops a random floor decal from floorBloodGreen under the body with
    /// a random yaw.
    /// </summary>
    IEnumerator trowFloorBlood()
    {
        yield return new WaitForSeconds(1.0f);
        // The int Random.Range excludes Count, so any index it returns is valid when the list is
        // not empty.
        int rndBlood = UnityEngine.Random.Range(0, floorBloodGreen.Count);
        if (scene == 6)
        {
            // Build index 6 uses a height of 15.6 and index 3 uses -0.08. Every other scene uses
            // 0.01.
            bloodOnFloor = GameObjectPool.Spawn(floorBloodGreen[rndBlood], new Vector3(body.transform.position.x, 15.6f, body.transform.position.z), Quaternion.Euler(90, UnityEngine.Random.Range(0.0f, 360.0f), 0));
        }
        else if (scene == 3)
        {
            bloodOnFloor = GameObjectPool.Spawn(floorBloodGreen[rndBlood], new Vector3(body.transform.position.x, -0.08f, body.transform.position.z), Quaternion.Euler(90, UnityEngine.Random.Range(0.0f, 360.0f), 0));
        }
        else
        {
            bloodOnFloor = GameObjectPool.Spawn(floorBloodGreen[rndBlood], new Vector3(body.transform.position.x, 0.01f, body.transform.position.z), Quaternion.Euler(90, UnityEngine.Random.Range(0.0f, 360.0f), 0));
        }
    }

    /// <summary>
    /// First step of a knock-down-and-recover chain for obj. After a random 2.5 to 5 seconds it
    /// plays the gait's fall. GetUpBack and GetUpAndGo then follow after 1 and 0.5 more seconds, 4
    /// to 6.5 seconds in all.
    /// </summary>
    IEnumerator GetUp(GameObject obj)
    {
        float randomSlip = UnityEngine.Random.Range(2.5f, 5.0f);
        yield return new WaitForSeconds(randomSlip);
        // AlwaysAnimate keeps the fall and get-up playing even when the object is off screen.
        obj.GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
        if (tempWalk == "isWalk")
        {
            obj.GetComponent<Animator>().SetTrigger("Die");
        }
        else if(tempWalk == "isWalk_arm")
        {
            obj.GetComponent<Animator>().SetTrigger("DieArm");
        }
        else if (tempWalk == "isWalk_jump")
        {
            obj.GetComponent<Animator>().SetTrigger("DieJump");
        }
        else if (tempWalk == "isWalk_down")
        {
            obj.GetComponent<Animator>().SetTrigger("DieDown");
        }
        StartCoroutine("GetUpBack", obj);
    }

    /// <summary>
    /// Triggers the get-up, re-enables this zombie's trigger sphere, and makes obj's rigidbody
    /// kinematic without gravity so physics no longer moves it.
    /// </summary>
    IEnumerator GetUpBack(GameObject obj)
    {
        yield return new WaitForSeconds(1.0f);
        obj.GetComponent<Animator>().SetTrigger("GetUp");
        col.enabled = true;
        obj.GetComponent<Rigidbody>().isKinematic = true;
        obj.GetComponent<Rigidbody>().useGravity = false;
        StartCoroutine("GetUpAndGo", obj);
    }

    /// <summary>
    /// Half a second after the get-up, resumes navigation with the gait's walk bool and clears
    /// isExploid and isDie so Update returns to the alive branch.
    /// </summary>
    IEnumerator GetUpAndGo(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        navMeshAgent.enabled = true;

        if (tempWalk == "isWalk_jump")
        {
            anim.SetBool("isWalk_jump", true);
        }
        else if (tempWalk == "isWalk")
        {
            anim.SetBool("isWalk", true);
        }
        else if (tempWalk == "isWalk_down")
        {
            anim.SetBool("isWalk_down", true);
        }
        else if (tempWalk == "isWalk_arm")
        {
            anim.SetBool("isWalk_arm", true);
        }
        obj.layer = 9;
        isExploid = false;
        isDie = false;

        // Re-enables capsule colliders on obj's direct children only.
        for (int a = 0; a < obj.transform.childCount; a++)
        {
            if (obj.transform.GetChild(a).GetComponent<CapsuleCollider>())
            {
                obj.transform.GetChild(a).GetComponent<CapsuleCollider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Sets the zombie burning for 15 seconds. Non-wild zombies move 1.5 times faster and get a new
    /// target, for example speed 2 becomes 3 and then 2 again when the fire ends.
    /// </summary>
    IEnumerator DeactiveFire()
    {
        isFire = true;
        if(transform.name.Substring(0, 4) != "Wild")
        {
            navMeshAgent.speed *= 1.5f;
            generateRandTarget();
        }
        GameObject fire = GameObjectPool.Spawn(fireOnPerson[UnityEngine.Random.Range(0, fireOnPerson.Count)], transform.position, Quaternion.Euler(-90.0f, 0, 0));
        // Parenting the fire effect makes it follow the zombie. Local scale, position and rotation
        // are set after parenting so they are relative to the zombie.
        fire.transform.parent = transform;
        fire.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        fire.transform.localPosition = new Vector3(0.0f, 0.05f, 0.0f);
        fire.transform.localRotation = Quaternion.Euler(-90.0f, 0, 0);
        yield return new WaitForSeconds(15.0f);
        if (transform.name.Substring(0, 4) != "Wild")
        {
            navMeshAgent.speed /= 1.5f;
        }
        isFire = false;
    }

    /// <summary>
    /// Waits one frame, spawns the bigParts effect with its own 30-second removal timer, and hides
    /// every direct child of the zombie.
    /// </summary>
    IEnumerator bloodExplosion(GameObject shootHit)
    {
        yield return null;
        StartCoroutine("DeleteHeadParts", GameObjectPool.Spawn(bigParts, transform.position, Quaternion.identity));
        for (int a = 0; a < transform.childCount; a++)
        {
            transform.GetChild(a).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the spawned parts object to the pool 30 seconds later.
    /// </summary>
    IEnumerator DeleteHeadParts(GameObject obj)
    {
        yield return new WaitForSeconds(30.0f);
        GameObjectPool.Unspawn(obj);
    }

}
