/*
 * Runs the behaviour of one non-player character on a level. The character wanders between target
 * points, fetches a cart, loads boxes into it and sells them at a checkout, and fights the player,
 * other characters and zombies. When it dies it leaves loot and blood and either respawns or turns
 * into a zombie. Its kind is read from the prefix of the GameObject name (Wild, Boss, Bomb, Sec,
 * or an ordinary shopper otherwise), and many branches test that prefix. Awake and Start set up
 * difficulty, appearance, the first target, ammo drops and scaled life; Update then acts each
 * frame on the tag of the current target, while Die and a set of timed coroutines handle death,
 * getting up and respawning. State is shared with LevelController (target points, on-screen and
 * Wild lists, avoidance-priority slots) and with PlayerController through securityTarget.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class BasePersonController : MonoBehaviour
{
    /// <summary>
    /// Entries pair up with the first children of this transform. Start, Die, Reload and the get-up
    /// coroutines use weapons[i] together with transform.GetChild(i), so the weapon objects must be
    /// the first children, in the same order as this list.
    /// </summary>
    public List<GameObject> weapons = new List<GameObject>();
    /// <summary>
    /// trowFloorBlood takes one random index from the length of this list and uses it for
    /// floorBloodGreen as well, so the green list needs at least as many entries as this one.
    /// </summary>
    public List<GameObject> floorBlood = new List<GameObject>();
    public List<GameObject> floorBloodGreen = new List<GameObject>();
    public LevelController levelController;
    public Transform aim;
    public Person person;
    /// <summary>
    /// Current health. Start scales it by the scene factor. Ordinary characters die at 0 or below;
    /// Security clones die at 3% of allLife or less, and Die then holds them at exactly 1.
    /// </summary>
    public float life = 100;
    /// <summary>
    /// Maximum health. It caps regeneration and the stored heal in Update. Start sets it to the
    /// scaled life, so the cap matches the scaled value rather than the inspector value.
    /// </summary>
    public float allLife = 100;

    [HideInInspector]
    protected NavMeshAgent navMeshAgent;
    [HideInInspector]
    public Animator animator;
    [HideInInspector]
    protected GameObject weapoin;
    /// <summary>
    /// True while a cart hangs under aim. takeCart sets it; the attack branches and Die drop the
    /// cart; Update also clears it whenever aim loses its child by any other route.
    /// </summary>
    public bool isCarting = false;
    public bool isExploid = false;
    /// <summary>
    /// The cart taken in takeCart. The attack branches use it only long enough to drop the cart and
    /// then set it to null, so isCart() reports false afterwards even though the cart object still
    /// exists.
    /// </summary>
    public GameObject cart;
    public bool animationDie = false;
    private bool animationZombie = false;
    [SerializeField]
    public GameObject target = null;
    [HideInInspector]
    protected Material texture;

    [HideInInspector]
    protected bool walk = false;
    protected bool die = false;
    public List<GameObject> forFire = new List<GameObject>();
    /// <summary>
    /// Fire effect prefabs. DeactiveFire spawns one at random and parents it to this character.
    /// </summary>
    public List<GameObject> fireOnPerson = new List<GameObject>();
    /// <summary>
    /// The foot the next bloody print goes under. Update flips it after each print, and Start sets
    /// it to right after laying the first print.
    /// </summary>
    private string leftOrRight = "left";
    [HideInInspector]
    public float alphaStep = 1;
    public GameObject personPartHead;
    public GameObject personPartBody;
    public GameObject personPartCap;
    public GameObject personPartGlasses;
    public GameObject personPartArm;
    public GameObject personPartFoots;
    public bool isHeadShot = false;
    public GameObject shadow;
    /// <summary>
    /// Pickups dropped on death. Start removes the ammo for every listed gun except the one this
    /// character holds. Die uses the last entry as the money pickup for Wild, Boss and low-money
    /// drops, so that prefab must stay last.
    /// </summary>
    public List<GameObject> ammoFromBots = new List<GameObject>();
    int rnd;
    public GameObject head;
    public GameObject body;
    float distance = 0;
    public float speedFire = 0.00082f;
    public bool isWeaponShoot = false;
    public bool isNewPerson = false;
    /// <summary>
    /// Set while the character is taking a cart to a checkout. Update keeps steering to a Casses
    /// target while it holds and ends the run if the cart disappears.
    /// </summary>
    public bool intoCasses = false;
    /// <summary>
    /// Marks an active attack. The Sec block and the Wild pull-in set it, and the Player branches
    /// only engage while it is set or while the player has a cart.
    /// </summary>
    public bool isEnemyAttack = false;
    /// <summary>
    /// While true, the whole target section of Update is skipped, so no footprints, movement or
    /// shooting happen. StartNavMesh clears it when the character is back on its feet.
    /// </summary>
    public bool getDawn = false;
    private bool onScreen;
    /// <summary>
    /// Seconds spent on a Player or character target that carries no cart. Past 115 both sides give
    /// up and wander again, so a chase of an empty-handed target ends on its own.
    /// </summary>
    public float timeTarget = 0;
    /// <summary>
    /// Seconds spent on a Player or character target that does carry a cart. Any positive value
    /// sets isStartShoot, which is what lets shooting at cart carriers begin.
    /// </summary>
    private float timeToShoot = 0;
    public bool isStartShoot = false;
    public bool isFire;
    public GameObject bloodOnFloor;
    public GameObject coin;
    public List<GameObject> personParts = new List<GameObject>();

    public List<AudioClip> hits = new List<AudioClip>();
    public List<AudioClip> takingItem = new List<AudioClip>();

    [HideInInspector]
    public bool isWater = false;
    [HideInInspector]
    public bool isBloodStep = false;
    [HideInInspector]
    public bool isBloodStepZombie = false;
    public GameObject bloodStep;
    public GameObject bloodStepGreen;
    private Vector3 bloodStepPosition;
    public bool inTargetList = false;
    private bool isStepSound = true;
    public GameObject smoke;
    public bool inSmoke = false;
    public bool isBloodTrack = false;
    public GameObject forWheel1;
    public GameObject forWheel2;
    public GameObject forWheel3;
    public GameObject forWheel4;
    public GameObject wheel;
    public GameObject wheel_green;
    public GameObject forBloodTrack;
    public GameObject bloodTrackBody;
    public GameObject bloodTrackBody_green;
    public bool isBloodTrackBody = false;
    public Transform centerOfMass;
    /// <summary>
    /// When set, Die skips both the death animation trigger and the death sound. StartNavMesh
    /// clears it.
    /// </summary>
    public bool isOnBack = false;
    public bool onFloar = false;
    public GameObject audioForLevel;
    public AudioClip death;
    private float randomSlip;

    public GameObject headParts;
    public GameObject headPartsGreen;
    public GameObject bigParts;
    public GameObject bigPartsGreen;

    public bool isHitSound = false;

    public int count = 0;

    public AudioClip headShot;
    public AudioClip bodyShot;
    public AudioClip cartTaking;
    public AudioClip sellItems;

    private Camera cam;

    public GameObject revolver;
    public GameObject riffle;
    public GameObject thompson;
    public GameObject autogun;
    public GameObject gattling;
    public GameObject launcher;
    /// <summary>
    /// Read from PlayerPrefs in Awake. It scales every cart-touch probability in OnTriggerEnter,
    /// and values below 1 also shrink the SphereCollider radius.
    /// </summary>
    public float difficulty = 1;
    /// <summary>
    /// Number of target points (1 to 3) to visit before a cart held by someone else may be chased;
    /// the Cart case compares it with count. takeCart sets count to 5, above any value this field
    /// can take.
    /// </summary>
    public int countToDo = 0;

    SphereCollider sphereCol;

    /// <summary>
    /// These six flags and the six GG flags below are rolled again each time this character touches
    /// a Cart-tagged trigger. This class only writes them.
    /// </summary>
    public bool pointFalseCartNotImp = false;
    public bool pointFalseCartImp05 = false;
    public bool pointFalseCartImp = false;
    public bool pointTrueCartNotImp = false;
    public bool pointsTrueCartImp = false;
    public bool pointsTrueCartFullImp = false;

    public bool pointFalseCartNotImpGG = false;
    public bool pointFalseCartNotImpGG05 = false;
    public bool pointFalseCartImpGG = false;
    public bool pointsTrueCartNotImpGG = false;
    public bool pointsTrueCartImpGG = false;
    public bool pointsTrueCartFullImpGG = false;

    /// <summary>
    /// Local pose the cart keeps under aim. takeCart applies it, and Update reapplies it every
    /// frame while carting.
    /// </summary>
    private Vector3 cartPosition = new Vector3(0f, 2.7f, 0);
    private Vector3 cartRotation = new Vector3(270, 270, 0);

    public List<GameObject> waypoints = new List<GameObject>();
    /// <summary>
    /// Seconds before Wild characters may switch targets in OnTriggerEnter. Update counts it down
    /// every frame, so it goes below zero and stays there.
    /// </summary>
    private float timeFromStart = 10;
    public bool isTNT = false;

    public GameObject tntExplosion;
    public GameObject tnt;
    public GameObject tntParts;
    public GameObject tntPartsGreen;

    public List<AudioClip> shootInBody = new List<AudioClip>();

    int scene;

    /// <summary>
    /// Local positions for aim: the default one taken in Awake, and a pushed-forward one that
    /// takeCart uses for carts whose name starts with Big.
    /// </summary>
    private Vector3 cartPositionInArm;
    private Vector3 cartPosirionInArmBig;

    /// <summary>
    /// numberBoss feeds the Boss HP set in Start and the Boss money drop in Die; maxHpBoss holds
    /// that HP, or the plain life for every other character.
    /// </summary>
    public int numberBoss = 0;
    public float maxHpBoss = 0;

    public GameObject mrPresident;
    /// <summary>
    /// The digit at position 9 of a Sec name, e.g. Security_3(Clone) gives 3. It selects the
    /// PlayerPrefs key health_3, which counts the stored heals for that guard.
    /// </summary>
    private int numberSequrity;
    /// <summary>
    /// Set from outside when a zombie attacks. Update then runs BecameZombie once, and Die takes
    /// the zombie path: no blood, no loot and no respawn, followed by TransformToZombie.
    /// </summary>
    public bool isEatingByZombie = false;
    public Material zombieDisHead;
    public Material zombieDisOther;
    /// <summary>
    /// Turned on at the end of TransformToZombie; Update then fades the dissolve materials and
    /// destroys the object when the fade ends.
    /// </summary>
    bool isTransformToZombie = false;
    private Material tempZombiesDisHead;
    private Material tempZombiesDisOther;
    /// <summary>
    /// Ensures LevelController.NewZombieReborn is called only once during the dissolve.
    /// </summary>
    bool isNewZombie = false;

    /// <summary>
    /// Enabled at the start of Die and disabled again 5 seconds into TransformToZombie.
    /// </summary>
    public BoxCollider forEatingBrain;

    /// <summary>
    /// Gate for regenerationHealth. It is false while a tick is running, so Update starts at most
    /// one tick at a time; Die sets it false permanently.
    /// </summary>
    bool regen = true;
    /// <summary>
    /// Dissolve shader progress, from 1 down to 0.01. Update subtracts deltaTime / 10, about 0.1
    /// per second, so the fade lasts roughly 9.9 seconds.
    /// </summary>
    private float dissolveProgress = 1;
    public GameObject antiZombie;

    private static Dictionary<string, int> fr;

    /// <summary>
    /// Awake runs before Start, so the cached aim offsets, difficulty and levelController are ready
    /// when Start and the first Update use them.
    /// </summary>
    private void Awake()
    {
        // With no stored value PlayerPrefs.GetFloat returns 0. The difficulty-scaled checks below
        // and in OnTriggerEnter use whatever value comes back, unchanged.
        difficulty = PlayerPrefs.GetFloat("Difficulty");
        cartPositionInArm = aim.localPosition;
        // Name-prefix tests here and throughout use Substring, which throws if the GameObject name
        // is shorter than the length asked for (5 here, 4 or 3 elsewhere).
        if (transform.name.Substring(0, 5) != "Woman")
        {
            // The big-cart aim position sits further forward along local z than the default: 0.015
            // units for names not starting with Woman, 0.226 units for names that do.
            cartPosirionInArmBig = new Vector3(aim.localPosition.x, aim.localPosition.y, aim.localPosition.z + 0.015f);
        }
        else
        {
            cartPosirionInArmBig = new Vector3(aim.localPosition.x, aim.localPosition.y, aim.localPosition.z + 0.226f);
        }
        // Requires a scene object named LEVEL_CONTROLLER that carries a LevelController; every
        // shared list and point supply used below is reached through it.
        levelController = GameObject.Find("LEVEL_CONTROLLER").GetComponent<LevelController>();
        cam = Camera.main;

        // Random.Range with int bounds returns 0 to 99. Values 0–50 give countToDo 3 (51 in 100),
        // 51–89 give 2 (39 in 100) and 90–99 give 1 (10 in 100).
        float rnd = UnityEngine.Random.Range(0, 100);
        if (rnd >= 0 & rnd <= 50)
        {
            countToDo = 3;
        }
        else if (rnd > 50 & rnd < 90)
        {
            countToDo = 2;
        }
        else if (rnd >= 90)
        {
            countToDo = 1;
        }

        // Shrinks the sphere collider in proportion to difficulty, e.g. 0.5 halves the radius.
        // Values of 1 or more leave it unchanged.
        if (difficulty < 1)
        {
            GetComponent<SphereCollider>().radius = GetComponent<SphereCollider>().radius * difficulty;
        }
    }

    /// <summary>
    /// Virtual so subclasses can extend the setup. It relies on Awake having already set
    /// levelController, aim and difficulty.
    /// </summary>
    protected virtual void Start()
    {
        // Ordinary shoppers are counted in countOnLevelNotZombie. Die subtracts using the same
        // name test, so each shopper adds and removes exactly one.
        if (transform.name.Substring(0, 3) != "Sec" & transform.name.Substring(0, 4) != "Boss" & transform.name.Substring(0, 4) != "Bomb" & transform.name.Substring(0, 4) != "Wild")
        {
            levelController.countOnLevelNotZombie++;
        }
        if (transform.name.Substring(0, 3) == "Sec")
        {
            numberSequrity = int.Parse(transform.name.Substring(9, 1));
        }

        scene = SceneManager.GetActiveScene().buildIndex;
        if (transform.name.Substring(0, 4) == "Wild")
        {

            // Wild characters take their own copy of the level waypoints and consume it from the
            // front in Update and generateRandTarget.
            waypoints.AddRange(levelController.waypoints);
        }
        // The Rigidbody's center of mass comes from the local position of the centerOfMass child.
        transform.GetComponent<Rigidbody>().centerOfMass = centerOfMass.localPosition;
        navMeshAgent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        // Requires a direct child named Shadow; Die hides it.
        shadow = transform.Find("Shadow").gameObject;
        // Random texture, cap and glasses only for ordinary shoppers. The Sec test here uses the
        // four letters Secu, unlike the three-letter tests elsewhere.
        if (transform.name.Substring(0, 4) != "Wild" & transform.name.Substring(0, 4) != "Boss" & transform.name.Substring(0, 4) != "Secu")
        {
            generateTexture();
            generateCap();
            generateGlasses();
        }
        // For characters placed normally, non-Wild ones take one target point and then let
        // generateRandTarget replace it; setTarget hands the first point back. The NavMeshAgent
        // destination set by generateRandTarget stays in place after target is nulled below.
        if (!isNewPerson)
        {
            if (transform.name.Substring(0, 4) != "Wild")
            {
                setTarget(levelController.generateTargetPoint());
                generateRandTarget();
            }
            else
            {
                generateRandTarget();
            }
            // Only Sec characters keep a target here. For the others target becomes null, so the
            // null check in Update gives them a fresh target point on their first frame.
            if (transform.name.Substring(0, 3) != "Sec")
            {
                target = null;
            }
        }

        // walk starts false, so this call passes setWalk's change test and sets the starting speed
        // for this kind of character.
        setWalk(true);

        // A character spawned with bloody feet lays its first print at once, and the trail in
        // Update continues with the right foot.
        if (isBloodStep)
        {
            if (PlayerPrefs.GetString("Blood") == "red")
            {
                GameObject newStep = GameObjectPool.Spawn(bloodStep, transform.position, transform.rotation);
                newStep.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alphaStep);
            }
            else if (PlayerPrefs.GetString("Blood") == "green")
            {
                GameObject newStepGreen = GameObjectPool.Spawn(bloodStepGreen, transform.position, transform.rotation);
                newStepGreen.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alphaStep);
            }
            alphaStep -= 0.2f;
            bloodStepPosition = transform.position;
            leftOrRight = "right";
        }
        else if (isBloodStepZombie)
        {
            // The zombie variant tints red-mode prints with its own colour; in green mode both
            // variants use the same white tint.
            if (PlayerPrefs.GetString("Blood") == "red")
            {
                GameObject newStep = GameObjectPool.Spawn(bloodStep, transform.position, transform.rotation);
                newStep.GetComponent<SpriteRenderer>().color = new Color(0.55f, 0f, 0f, alphaStep);
            }
            else if (PlayerPrefs.GetString("Blood") == "green")
            {
                GameObject newStepGreen = GameObjectPool.Spawn(bloodStepGreen, transform.position, transform.rotation);
                newStepGreen.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alphaStep);
            }
            alphaStep -= 0.2f;
            bloodStepPosition = transform.position;
            leftOrRight = "right";
        }

        // Finds the first active child among the first weapons.Count children; if none is active,
        // index 0 is assumed.
        int weaponActive = 0;
        for (int i = 0; i < weapons.Count; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                weaponActive = i;
                break;
            }
        }

        // Each ammo prefab is removed unless the held weapon has the matching name, so a random
        // drop in Die can only be ammo for this character's own gun or an entry outside these six.
        if (weapons[weaponActive].name != "Revolver")
        {
            ammoFromBots.Remove(revolver);
        }

        if (weapons[weaponActive].name != "Rifle")
        {
            ammoFromBots.Remove(riffle);
        }

        if (weapons[weaponActive].name != "Thompson")
        {
            ammoFromBots.Remove(thompson);
        }

        if (weapons[weaponActive].name != "Autogun")
        {
            ammoFromBots.Remove(autogun);
        }

        if (weapons[weaponActive].name != "Machinegun")
        {
            ammoFromBots.Remove(gattling);
        }

        if (weapons[weaponActive].name != "Launcher")
        {
            ammoFromBots.Remove(launcher);
        }

        // Boss HP is a flat 300 in build scene 3; otherwise it is (numberBoss + 5) * 100, so
        // numberBoss 2 gives 700.
        if (transform.name.Substring(0, 4) == "Boss")
        {
            if (scene == 3)
            {
                maxHpBoss = 300;
            }
            else
            {
                maxHpBoss = (numberBoss + 5) * 100;
            }
        }
        else
        {
            maxHpBoss = life;
        }

        // All but the five Security clones get life scaled by scene build index with factor 1 +
        // (scene − 3) * 0.03: scene 7 gives 1.12, so life 100 becomes 112; scene 3 leaves it
        // unchanged and lower indices shrink it. allLife follows so that regeneration caps at the
        // scaled value.
        if (transform.name != "Security_1(Clone)" & transform.name != "Security_2(Clone)" & transform.name != "Security_3(Clone)" & transform.name != "Security_4(Clone)" & transform.name != "Security_5(Clone)")
        {
            life *= 1 + (scene - 3) * 0.03f;
            allLife = life;

        }

    }

    /// <summary>
    /// Sets the character on fire for 15 seconds. isFire drains life in Update and selects the
    /// faster speeds in setWalk; the attack stops, and non-Wild characters run off to a new target.
    /// </summary>
    IEnumerator DeactiveFire()
    {
        isFire = true;
        isEnemyAttack = false;
        if (transform.name.Substring(0, 4) != "Wild")
        {
            // The speed is multiplied here and divided by the same factor after the wait, e.g.
            // 2.25 becomes 3.375 for the duration.
            navMeshAgent.speed *= 1.5f;
            generateRandTarget();
        }
        // The flame is parented to the character and placed in local space so it moves with the
        // body; this coroutine does not unspawn it.
        GameObject fire = GameObjectPool.Spawn(fireOnPerson[UnityEngine.Random.Range(0, fireOnPerson.Count)], transform.position, Quaternion.Euler(-90, 0, 0));
        fire.transform.parent = transform;
        fire.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        fire.transform.localPosition = new Vector3(0, 0.05f, 0);
        fire.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        // After 15 seconds isFire is cleared, which also ends the per-frame life drain in Update.
        yield return new WaitForSeconds(15);
        if (transform.name.Substring(0, 4) != "Wild")
        {
            navMeshAgent.speed /= 1.5f;
        }
        isFire = false;
    }

    /// <summary>
    /// Trigger contacts. Shoppers and Sec characters roll the cart flags when they touch a cart;
    /// Bomb and Boss characters lock onto a player who has a cart; Wild characters switch to nearby
    /// characters or players once they are settled.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (transform.name.Substring(0, 4) != "Wild")
        {

            // The Player branch below belongs to the else of this test, so only Bomb and Boss
            // characters react to players here; shoppers and Sec characters only react to carts.
            if (transform.name.Substring(0, 4) != "Bomb" & transform.name.Substring(0, 4) != "Boss")
            {
                if (other.CompareTag("Cart"))
                {
                    // Each roll compares an int from 0 to 99 with a threshold scaled by
                    // difficulty. At difficulty 1, the 10f roll passes on 0–10, 11 in 100; at 0.5
                    // the threshold is 5, 6 in 100; at 1.5 the 80f roll passes on every value.
                    if (UnityEngine.Random.Range(0, 100) <= 10f * difficulty)
                    {
                        pointFalseCartNotImp = true;
                    }
                    else
                    {
                        pointFalseCartNotImp = false;
                    }
                    if (UnityEngine.Random.Range(0, 100) <= 40f * difficulty)
                    {
                        pointFalseCartImp05 = true;
                    }
                    else
                    {
                        pointFalseCartImp05 = false;
                    }
                    if (UnityEngine.Random.Range(0, 100) <= 60f * difficulty)
                    {
                        pointFalseCartImp = true;
                    }
                    else
                    {
                        pointFalseCartImp = false;
                    }
                    if (UnityEngine.Random.Range(0, 100) <= 80f * difficulty)
                    {
                        pointTrueCartNotImp = true;
                    }
                    else
                    {
                        pointTrueCartNotImp = false;
                    }
                    if (UnityEngine.Random.Range(0, 100) <= 50f * difficulty)
                    {
                        pointsTrueCartFullImp = true;
                    }
                    else
                    {
                        pointsTrueCartFullImp = false;
                    }
                    if (UnityEngine.Random.Range(0, 100) <= 75f * difficulty)
                    {
                        pointsTrueCartImp = true;
                    }
                    else
                    {
                        pointsTrueCartImp = false;
                    }

                    // The GG flags are rolled the same way, each against its own threshold.
                    if (UnityEngine.Random.Range(0, 100) <= 20f * difficulty)
                    {
                        pointFalseCartNotImpGG = true;
                    }
                    else
                    {
                        pointFalseCartNotImpGG = false;
                    }
                    if (UnityEngine.Random.Range(0, 100) <= 20f * difficulty)
                    {
                        pointFalseCartNotImpGG05 = true;
                    }
                    else
                    {
                        pointFalseCartNotImpGG05 = false;
                    }
                    if (UnityEngine.Random.Range(0, 100) <= 50f * difficulty)
                    {
                        pointFalseCartImpGG = true;
                    }
                    else
                    {
                        pointFalseCartImpGG = false;
                    }
                    if (UnityEngine.Random.Range(0, 100) <= 20f * difficulty)
                    {
                        pointsTrueCartNotImpGG = true;
                    }
                    else
                    {
                        pointsTrueCartNotImpGG = false;
                    }
                    if (UnityEngine.Random.Range(0, 100) <= 90f * difficulty)
                    {
                        pointsTrueCartImpGG = true;
                    }
                    else
                    {
                        pointsTrueCartImpGG = false;
                    }
                    if (UnityEngine.Random.Range(0, 100) <= 90f * difficulty)
                    {
                        pointsTrueCartFullImpGG = true;
                    }
                    else
                    {
                        pointsTrueCartFullImpGG = false;
                    }
                }
            }
            else if (other.CompareTag("Player"))
            {
                // The colliding object is a child of the player, whose PlayerController sits two
                // levels up; the object named Player itself is ignored. On easy the player is only
                // targeted with a cart holding at least one item, otherwise any cart will do; a
                // player with no health is never targeted.
                if (other.name != "Player")
                {
                    if (PlayerPrefs.GetString("Difficulty_str") == "easy")
                    {
                        if (other.transform.parent.parent.GetComponent<PlayerController>().health > 0 & other.transform.parent.parent.GetComponent<PlayerController>().isCart == true && other.transform.parent.parent.GetComponent<PlayerController>().aim.GetChild(0).GetComponent<ForCartMass>().getUpedItems.Count > 0)
                        {
                            target = other.transform.parent.parent.gameObject;
                        }
                    }
                    else
                    {
                        if (other.transform.parent.parent.GetComponent<PlayerController>().health > 0 & other.transform.parent.parent.GetComponent<PlayerController>().isCart == true)
                        {
                            target = other.transform.parent.parent.gameObject;
                        }
                    }
                }
            }

        }
        else
        {

            // Wild characters only switch when they already have a target, at least 10 seconds
            // have passed since spawn, and they are not heading for StartSpawnPoint.
            if (target != null)
            {

                if (other.CompareTag("Enemy") & timeFromStart <= 0 & target.gameObject.name != "StartSpawnPoint")
                {
                    // A Wild character switches to a living non-Wild character only while its
                    // current target is neither a character (Untagged) nor the player, so it does
                    // not leave a victim it is already on.
                    if (other.transform.parent.gameObject.name.Substring(0, 4) != "Wild" & other.transform.parent.GetComponent<BasePersonController>().life > 0 & target.tag != "Untagged" & target.tag != "Player")
                    {
                        target = other.transform.parent.gameObject;
                    }
                }
                else if (other.CompareTag("Player") & other.name != "Player" & timeFromStart <= 0 & target.gameObject.name != "StartSpawnPoint" & target.tag != "Untagged")
                {
                    // For a player contact only a current character target blocks the switch; the
                    // player object two levels above the collider becomes the target.
                    target = other.transform.parent.parent.gameObject;
                }
            }

        }
    }

    /// <summary>
    /// Plays one footstep sound 0.3 seconds after starting. isStepSound keeps Update from starting
    /// another until then, so while walking there is at most one step about every 0.3 seconds.
    /// </summary>
    IEnumerator SetStep()
    {
        isStepSound = false;
        yield return new WaitForSeconds(0.3f);
        InstMusic(footSteps[UnityEngine.Random.Range(0, footSteps.Count)]);
        isStepSound = true;
    }

    public List<AudioClip> footSteps = new List<AudioClip>();

    bool isLookTarget = true;

    /// <summary>
    /// One regeneration tick: after 1 second it adds 1% of allLife and clamps to allLife, e.g.
    /// allLife 112 gives 1.12 per tick. regen stays false during the wait, so ticks do not overlap.
    /// </summary>
    IEnumerator regenerationHealth()
    {
        regen = false;
        yield return new WaitForSeconds(1f);
        if (life < allLife)
        {
            life += (allLife / 100);
        }
        if (life > allLife)
        {
            life = allLife;
        }
        regen = true;
    }

    /// <summary>
    /// Per-frame driver. It runs the zombie dissolve, the Sec guard logic, the Wild pull-in, cart
    /// pose and sounds, fire damage, target timers, screen tracking and the death checks; unless
    /// getDawn is set it then lays footprints and acts on the target's tag.
    /// </summary>
    protected void Update()
    {
        // The dissolve runs until progress falls to 0.01. The replacement zombie is requested on
        // the first frame of the fade, and the object is destroyed when the fade ends.
        if (isTransformToZombie)
        {
            if (dissolveProgress > 0.01)
            {
                dissolveProgress -= Time.deltaTime / 10f;
                tempZombiesDisHead.SetFloat("_Progress", dissolveProgress);
                tempZombiesDisOther.SetFloat("_Progress", dissolveProgress);
                // Person values other than the four listed request no zombie, but isNewZombie is
                // still set, so the request is never retried.
                if (!isNewZombie)
                {
                    if (person == Person.Man)
                    {
                        levelController.NewZombieReborn(transform.position, transform.rotation, "Man");
                    }
                    else if (person == Person.Woman)
                    {
                        levelController.NewZombieReborn(transform.position, transform.rotation, "Woman");
                    }
                    else if (person == Person.FatMan)
                    {
                        levelController.NewZombieReborn(transform.position, transform.rotation, "FatMan");
                    }
                    else if (person == Person.FatWoman)
                    {
                        levelController.NewZombieReborn(transform.position, transform.rotation, "FatWoman");
                    }
                    isNewZombie = true;
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }

        // Sec characters stay tied to mrPresident and to its PlayerController.securityTarget,
        // which attackers of the player set in the Player branches below; they also use stored
        // heals and regenerate.
        if (transform.name.Substring(0, 3) == "Sec")
        {
            if (target)
            {

                // Any target that is not a plain character, or that is itself Sec, is reset to
                // mrPresident. With no securityTarget the guard walks to mrPresident; with one
                // that is neither Sec nor Bomb it walks to and attacks it. securityTarget == false
                // uses Unity's object test, which is true for null or destroyed objects.
                if (target.tag != "Untagged" | (target.tag == "Untagged" & target.name.Substring(0, 3) == "Sec"))
                {
                    target = mrPresident.gameObject;
                    isWeaponShoot = false;
                    if (mrPresident.GetComponent<PlayerController>().securityTarget == false)
                    {
                        target = mrPresident.gameObject;
                        if (navMeshAgent.enabled)
                        {
                            navMeshAgent.destination = target.transform.position;
                        }
                        isWeaponShoot = false;
                        isEnemyAttack = true;
                    }
                    else if (mrPresident.GetComponent<PlayerController>().securityTarget && mrPresident.GetComponent<PlayerController>().securityTarget.gameObject.name.Substring(0, 3) != "Sec" & mrPresident.GetComponent<PlayerController>().securityTarget.gameObject.name.Substring(0, 4) != "Bomb")
                    {
                        target = mrPresident.GetComponent<PlayerController>().securityTarget.gameObject;
                        if (navMeshAgent.enabled)
                        {
                            navMeshAgent.destination = target.transform.position;
                        }
                        isEnemyAttack = true;
                    }

                }
                // Leash: a guard on a character target more than 5 units from mrPresident goes
                // back to mrPresident.
                if (target.tag == "Untagged" && Vector3.Distance(transform.position, mrPresident.transform.position) >= 5f)
                {
                    target = mrPresident.gameObject;
                    if (navMeshAgent.enabled)
                    {
                        navMeshAgent.destination = target.transform.position;
                    }
                    isWeaponShoot = false;
                    isEnemyAttack = true;
                }
                // A guard never keeps a TargetPoint target; it returns to mrPresident instead.
                if (target.tag == "TargetPoint")
                {
                    target = mrPresident.gameObject;
                    if (navMeshAgent.enabled)
                    {
                        navMeshAgent.destination = target.transform.position;
                    }
                    isWeaponShoot = false;
                    isEnemyAttack = true;
                }
            }
            // At half health or less, one stored heal is used if PlayerPrefs health_N is above 0:
            // life rises by 50 capped at allLife and the count drops by one, e.g. allLife 100 and
            // life 40 become 90, and count 3 becomes 2. The change is saved at once.
            if (life <= allLife / 2 && PlayerPrefs.GetInt("health_" + numberSequrity) > 0)
            {
                life += 50;
                if(life>allLife)
                {
                    life = allLife;
                }
                PlayerPrefs.SetInt("health_" + numberSequrity, PlayerPrefs.GetInt("health_" + numberSequrity) - 1);
                PlayerPrefs.Save();
            }

            // life 1 is excluded because Die holds a fallen guard at exactly 1; together with die
            // this keeps fallen guards from regenerating.
            if (life < allLife && !isFire && regen && !die && life != 1)
            {
                StartCoroutine("regenerationHealth");
            }
            if (life > allLife)
            {
                life = allLife;
            }

        }
        timeFromStart -= Time.deltaTime;

        // A raider that is chasing a living player or person pulls every other raider still on a
        // waypoint onto the same target. For the player, only raiders that are themselves within
        // 10 units of the target join.
        if (transform.name.Substring(0, 4) == "Wild" & life > 0 & target != null)
        {
            if (target.tag == "Player")
            {
                if (target.GetComponent<PlayerController>().health > 0)
                {
                    for (int i = 0; i < levelController.wildPersonsOnLevel.Count; i++)
                    {
                        var raider = levelController.wildPersonsOnLevel[i].GetComponent<BasePersonController>();
                        if (raider.target && raider.target.tag == "TargetPoint" & Vector3.Distance(raider.transform.position, target.transform.position) <= 10f)
                        {
                            raider.target = target;
                            if (raider.navMeshAgent.destination != target.transform.position)
                            {
                                raider.navMeshAgent.destination = target.transform.position;
                            }
                            raider.isWeaponShoot = true;
                            raider.isEnemyAttack = true;
                        }
                    }

                }
            }
            else if (target.tag == "Untagged")
            {
                if (target.GetComponent<BasePersonController>().life > 0)
                {
                    for (int i = 0; i < levelController.wildPersonsOnLevel.Count; i++)
                    {
                        var raider = levelController.wildPersonsOnLevel[i].GetComponent<BasePersonController>();
                        if (raider.target && raider.target.tag == "TargetPoint")
                        {
                            raider.target = target;
                            if (raider.navMeshAgent.destination != target.transform.position)
                            {
                                raider.navMeshAgent.destination = target.transform.position;
                            }
                            raider.isWeaponShoot = true;
                            raider.isEnemyAttack = true;
                        }
                    }

                }
            }
        }


        // If something else removed the cart from aim, the carting state is dropped so that
        // setWalk and the attack branches see no cart.
        if (aim.transform.childCount == 0 & isCarting == true)
        {
            isCarting = false;
        }

        // Re-pins the cart pose every frame, writing only when it differs from the stored pose.
        if (aim.transform.childCount == 1 & isCarting == true)
        {
            if (aim.transform.GetChild(0).transform.localPosition != cartPosition)
            {
                aim.transform.GetChild(0).transform.localPosition = cartPosition;
            }
            if (aim.transform.GetChild(0).transform.localEulerAngles != cartRotation)
            {
                aim.transform.GetChild(0).transform.localEulerAngles = cartRotation;
            }
        }
        // Each time the previous footstep has played, walking starts another SetStep.
        if (animator.GetBool("isWalk") == true & isStepSound == true)
        {
            StartCoroutine("SetStep");
        }

        if (isCarting)
        {

            // Rolling cart loop: a random trolleyMove clip starts while walking and stops when the
            // walk flag turns off.
            if (animator.GetBool("isWalk") == true && !cart.GetComponent<AudioSource>().isPlaying)
            {
                cart.GetComponent<AudioSource>().clip = cart.GetComponent<ForCartMass>().trolleyMove[UnityEngine.Random.Range(0, cart.GetComponent<ForCartMass>().trolleyMove.Count)];
                cart.GetComponent<AudioSource>().loop = true;
                cart.GetComponent<AudioSource>().Play();
            }
            else if (animator.GetBool("isWalk") == false && cart.GetComponent<AudioSource>().isPlaying == true)
            {
                cart.GetComponent<AudioSource>().Stop();
            }
        }

        // Fire damage is per frame rather than per second: at 60 fps it removes 6 life a second,
        // so the 15 seconds of DeactiveFire remove about 90.
        if (isFire)
        {
            life -= 0.1f;
        }

        // Timer bookkeeping. NoCart targets are dropped; Player and character targets feed
        // timeTarget or timeToShoot depending on whether they carry a cart; any other tag clears
        // both timers and isStartShoot.
        if (target)
        {
            if (target.CompareTag("NoCart"))
            {
                generateRandTarget();
            }
            else if (target.CompareTag("Player"))
            {
                if (target.GetComponent<PlayerController>().isCart != true)
                {
                    timeTarget += Time.deltaTime;
                }
                else
                {
                    timeToShoot += Time.deltaTime;
                }
            }
            else if (target.CompareTag("Untagged"))
            {
                if (target.GetComponent<BasePersonController>().isCarting != true)
                {
                    timeTarget += Time.deltaTime;
                }
                else
                {
                    timeToShoot += Time.deltaTime;
                }
            }
            else
            {
                if (timeTarget != 0 || timeToShoot != 0 || isStartShoot != false)
                {
                    timeTarget = 0;
                    timeToShoot = 0;
                    isStartShoot = false;
                }
            }
            // After 115 seconds on a cartless target, both the chaser and, for a character target,
            // the chased character return to walking and take new random targets.
            if (timeTarget > 115)
            {
                if (target.CompareTag("Untagged") && target.GetComponent<BasePersonController>())
                {
                    target.GetComponent<BasePersonController>().setWalk(true);
                    target.GetComponent<BasePersonController>().generateRandTarget();
                    target.GetComponent<BasePersonController>().timeTarget = 0;
                }
                setWalk(true);
                generateRandTarget();
                timeTarget = 0;
            }
            // Once timeToShoot is positive, isStartShoot stays true until the target's tag changes
            // to one that clears the timers.
            if (timeToShoot > 0)
            {
                isStartShoot = true;
            }
        }

        // Viewport coordinates are 0 to 1 on both axes while on screen. The character is added to
        // enemyOnScreen once when it comes into view alive and removed when it leaves or dies;
        // List.Remove of an absent entry has no effect, so the repeated removals while off screen
        // change nothing.
        float rangeX = cam.WorldToViewportPoint(transform.position).x;
        float rangeY = cam.WorldToViewportPoint(transform.position).y;
        if ((rangeX <= 1 && rangeX >= 0 && rangeY <= 1 && rangeY >= 0) & onScreen == false & life > 0)
        {
            onScreen = true;
            levelController.enemyOnScreen.Add(transform.gameObject);
        }
        else if (rangeX > 1 || rangeX < 0 || rangeY > 1 || rangeY < 0 || life <= 0)
        {
            onScreen = false;
            levelController.enemyOnScreen.Remove(transform.gameObject);
        }
        // A cart that was destroyed during a checkout run ends the run and gives a new wander
        // target.
        if (cart == null & intoCasses == true)
        {
            intoCasses = false;
            generateRandTarget();

        }
        // A dead character stops navigating and shooting on every frame, even before Die has run.
        if (life <= 0)
        {
            navMeshAgent.enabled = false;
            isWeaponShoot = false;
        }
        // Everything below needs the character to be standing; getDawn skips it.
        if (getDawn == false)
        {
            // On targets other than a character or the player, shooting and attacking are turned
            // off.
            if (target != null && !target.CompareTag("Untagged") & !target.CompareTag("Player"))
            {
                if (isEnemyAttack == true || isWeaponShoot == true)
                {
                    isEnemyAttack = false;
                }
                isWeaponShoot = false;
            }
            // A missing target is replaced by a fresh target point, which is why Start and Die can
            // leave target null.
            if (target == null)
            {
                setWalk(true);
                setTarget(levelController.generateTargetPoint());
            }
            // During a checkout run with no active attack, any target other than a checkout is
            // replaced by a checkout point; the line above ensures target is set by now.
            if (intoCasses && !target.CompareTag("Casses") & isEnemyAttack == false)
            {
                generateCassTarget();
            }
            if (target != null)
            {
                // distance is a squared length, and every distance threshold below is squared too:
                // 9 means 3 units, 25 means 5 and 100 means 10.
                distance = Vector3.SqrMagnitude(transform.position - target.transform.position);
            }
            // A dead character target is dropped in favour of a new wander point.
            if (target != null && target.CompareTag("Untagged") && target.GetComponent<BasePersonController>().life <= 0)
            {
                setWalk(true);
                isWeaponShoot = false;
                generateRandTarget();
            }
            // Security clones die at 3% of allLife or less, e.g. life 3 of 100, so Die can hold
            // them at life 1; all others die at 0 or below. animationDie keeps Die from running
            // twice.
            if (transform.name != "Security_1(Clone)" & transform.name != "Security_2(Clone)" & transform.name != "Security_3(Clone)" & transform.name != "Security_4(Clone)" & transform.name != "Security_5(Clone)")
            {
                if (life <= 0 & animationDie == false)
                {
                    Die();
                }
            }
            else
            {
                if ((life * 100f / allLife) <= 3 & animationDie == false)
                {
                    Die();
                }
            }
            // Footprints, wheel tracks and the tag switch run only for living characters that have
            // a target.
            if (!isDie() && target != null)
            {
                // Wheel blood tracks come off once the footprint alpha is 0.5 or lower or no cart
                // is carried. Only forWheel1 is checked for children, and the first children of
                // forWheel1 and forWheel2 are detached.
                if (alphaStep <= 0.5f || !isCarting)
                {
                    if (forWheel1.transform.childCount != 0)
                    {
                        forWheel1.transform.GetChild(0).parent = null;
                        forWheel2.transform.GetChild(0).parent = null;
                        isBloodTrack = false;
                    }
                }
                // A print is laid after moving more than 0.5 units (0.25 squared) from the last
                // one, while the footprint alpha is not below zero.
                if ((isBloodStep || isBloodStepZombie == true) & Vector3.SqrMagnitude(transform.position - bloodStepPosition) > 0.25 & alphaStep >= 0)
                {

                   // The four branches below place the print 0.1 units sideways from the
                   // character, with the offset worked out separately for each 90° range of yaw;
                   // for yaw 0 a left print lands 0.1 units toward −x. Prints lie flat at height
                   // 0.1 with the character's yaw.
                   if (leftOrRight == "left")
                   {
                       GameObject step = null;
                       if(PlayerPrefs.GetString("Blood") == "red")
                       {
                           if (transform.rotation.eulerAngles.y >= 0 & transform.rotation.eulerAngles.y < 90)
                           {
                               step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y) * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }
                           else if (transform.rotation.eulerAngles.y >= 180 & transform.rotation.eulerAngles.y < 270)
                           {
                               step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 180) * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 180) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }
                           else if (transform.rotation.eulerAngles.y >= 90 & transform.rotation.eulerAngles.y < 180)
                           {
                               step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }
                           else if (transform.rotation.eulerAngles.y >= 270 & transform.rotation.eulerAngles.y < 360)
                           {
                               step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }

                           // A print with a SpriteRenderer takes the current alpha; the zombie
                           // flag switches to the tinted colour.
                           if (step.GetComponent<SpriteRenderer>())
                           {
                               if(isBloodStep == true)
                               {
                                   step.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alphaStep);
                               }
                               else if(isBloodStepZombie == true)
                               {
                                   step.GetComponent<SpriteRenderer>().color = new Color(0.55f, 0f, 0f, alphaStep);
                               }
                               

                           }
                       }
                       else if(PlayerPrefs.GetString("Blood") == "green")
                       {
                           if (transform.rotation.eulerAngles.y >= 0 & transform.rotation.eulerAngles.y < 90)
                           {
                               step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y) * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }
                           else if (transform.rotation.eulerAngles.y >= 180 & transform.rotation.eulerAngles.y < 270)
                           {
                               step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 180) * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 180) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }
                           else if (transform.rotation.eulerAngles.y >= 90 & transform.rotation.eulerAngles.y < 180)
                           {
                               step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }
                           else if (transform.rotation.eulerAngles.y >= 270 & transform.rotation.eulerAngles.y < 360)
                           {
                               step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }

                           // Green mode lays the same prints from the green prefab with a white
                           // tint.
                           if (step.GetComponent<SpriteRenderer>())
                           {
                               step.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alphaStep);
                           }
                       }
                       // Each print lowers the alpha by 0.2; when it reaches zero both print flags
                       // clear and the trail ends.
                       alphaStep -= 0.2f;
                       if (alphaStep <= 0)
                       {
                           isBloodStep = false;
                           isBloodStepZombie = false;
                       }
                       // The next print goes under the other foot.
                       leftOrRight = "right";
                   }
                   else if (leftOrRight == "right")
                   {
                       GameObject step = null;
                       if(PlayerPrefs.GetString("Blood") == "red")
                       {
                           if (transform.rotation.eulerAngles.y >= 0 & transform.rotation.eulerAngles.y < 90)
                           {
                               step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y) * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }
                           else if (transform.rotation.eulerAngles.y >= 180 & transform.rotation.eulerAngles.y < 270)
                           {
                               step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 180) * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 180) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }
                           else if (transform.rotation.eulerAngles.y >= 90 & transform.rotation.eulerAngles.y < 180)
                           {
                               step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }
                           else if (transform.rotation.eulerAngles.y >= 270 & transform.rotation.eulerAngles.y < 360)
                           {
                               step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }

                           if (step)
                           {
                               if (step.GetComponent<SpriteRenderer>())
                               {
                                   if (isBloodStep == true)
                                   {
                                       step.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alphaStep);
                                   }
                                   else if (isBloodStepZombie == true)
                                   {
                                       step.GetComponent<SpriteRenderer>().color = new Color(0.55f, 0f, 0f, alphaStep);
                                   }

                               }
                           }
                       }
                       else if(PlayerPrefs.GetString("Blood") == "green")
                       {
                           if (transform.rotation.eulerAngles.y >= 0 & transform.rotation.eulerAngles.y < 90)
                           {
                               step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y) * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }
                           else if (transform.rotation.eulerAngles.y >= 180 & transform.rotation.eulerAngles.y < 270)
                           {
                               step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 180) * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 180) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }
                           else if (transform.rotation.eulerAngles.y >= 90 & transform.rotation.eulerAngles.y < 180)
                           {
                               step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }
                           else if (transform.rotation.eulerAngles.y >= 270 & transform.rotation.eulerAngles.y < 360)
                           {
                               step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                           }

                           if (step.GetComponent<SpriteRenderer>())
                           {
                               step.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alphaStep);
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

                    // The next print is measured from here.
                    bloodStepPosition = transform.position;

                }
                // Behaviour by target tag: TargetPoint (wander), Player, Untagged (another
                // character), ZombieFull, Cart, Item, Box and Casses (checkout).
                switch (target.tag)
                {
                    case "TargetPoint":
                        // Non-Wild characters only act on points that have SpawnPointFollow. A
                        // ready point is walked to, and on arrival within 1 unit a new random
                        // point is taken and count rises; a point that is not ready is swapped at
                        // once. Points without the component leave this branch doing nothing.
                        if (transform.name.Substring(0, 4) != "Wild")
                        {
                            if (target.GetComponent<SpawnPointFollow>())
                            {
                                if (target.GetComponent<SpawnPointFollow>().isReady)
                                {
                                    if (animator.GetBool("isWalk") == false)
                                    {
                                        setWalk(true);
                                        animator.SetBool("isWalk", true);
                                    }
                                    // The destination is only written when it differs, so the
                                    // agent is not asked to plan a new path every frame.
                                    if (navMeshAgent.enabled && navMeshAgent.destination != target.transform.position & navMeshAgent.enabled == true && navMeshAgent.destination != target.transform.position)
                                    {
                                        navMeshAgent.destination = target.transform.position;
                                    }
                                    if (Vector3.SqrMagnitude(transform.position - target.transform.position) <= 1)
                                    {
                                        isWeaponShoot = false;
                                        setWalk(true);
                                        animator.SetBool("isWalk", true);
                                        generateRandTarget();
                                        // count is what the Cart case compares with countToDo.
                                        count++;
                                    }
                                }
                                else
                                {
                                    generateRandTarget();
                                }
                            }

                        }
                        else
                        {
                            // Wild characters walk their waypoint list. On arrival the front
                            // waypoint is removed if it is the current target, and
                            // generateRandTarget moves on to the next; when the list is empty the
                            // character removes itself from the Wild list and is destroyed.
                            if (animator.GetBool("isWalk") == false)
                            {
                                setWalk(true);
                                animator.SetBool("isWalk", true);
                            }
                            if (navMeshAgent.enabled && navMeshAgent.destination != target.transform.position & navMeshAgent.enabled == true && navMeshAgent.destination != target.transform.position)
                            {
                                navMeshAgent.destination = target.transform.position;
                            }
                            if (Vector3.SqrMagnitude(transform.position - target.transform.position) <= 1)
                            {
                                isWeaponShoot = false;
                                setWalk(true);
                                animator.SetBool("isWalk", true);
                                if (transform.name.Substring(0, 4) == "Wild" && target.gameObject == waypoints[0].gameObject)
                                {
                                    waypoints.Remove(waypoints[0].gameObject);
                                }
                                generateRandTarget();
                                count++;
                            }
                        }
                        break;

                    case "Player":
                        if (transform.name.Substring(0, 3) != "Sec")
                        {

                            // Wild characters engage a player who has a cart, or whom they already
                            // attack, when they are not in smoke. Beyond 5 units (25 squared) they
                            // give up and return to their waypoints; within 5 they stop, turn,
                            // drop a carried cart, show their gun and shoot.
                            if (transform.name.Substring(0, 4) == "Wild")
                            {
                                if ((target.GetComponent<PlayerController>().isCart == true || isEnemyAttack == true) & inSmoke == false)
                                {

                                    float distance = Vector3.SqrMagnitude(transform.position - target.transform.position);
                                    if (distance >= 25)
                                    {
                                        isEnemyAttack = false;
                                        isWeaponShoot = false;
                                        setWalk(true);
                                        animator.SetBool("isWalk", true);

                                        if (transform.name.Substring(0, 3) != "Sec")
                                        {
                                            generateRandTarget();
                                        }
                                    }
                                    else if (distance <= 25)
                                    {
                                        setWalk(false);
                                        // Only yaw is changed. Slerp with 10 * deltaTime turns a
                                        // fraction of the way each frame, about one sixth at 60
                                        // fps.
                                        Quaternion lookOnTarget = Quaternion.LookRotation(target.transform.position - transform.position);
                                        transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, Quaternion.Slerp(transform.rotation, lookOnTarget, 10 * Time.deltaTime).eulerAngles.y, transform.rotation.eulerAngles.z);
                                        // A carried cart is dropped through ForCart.DropCart
                                        // before fighting, but only when the first weapon object
                                        // is inactive and aim still has a child.
                                        if (isCarting == true & !weapons[0].gameObject.activeSelf && aim.childCount > 0)
                                        {
                                            cart = aim.GetChild(0).gameObject;
                                            isCarting = false;
                                            cart.GetComponent<ForCart>().enabled = true;
                                            cart.GetComponent<ForCart>().DropCart();
                                            intoCasses = false;
                                            animator.SetBool("isWalk", false);
                                            animator.SetBool("isCart", false);
                                        }
                                        // Shows the first active weapon again, whose renderer
                                        // takeCart hid.
                                        for (int i = 0; i < weapons.Count; i++)
                                        {
                                            if (weapons[i].activeSelf)
                                            {
                                                weapons[i].GetComponent<MeshRenderer>().enabled = true;
                                                break;
                                            }
                                        }

                                        if (transform.name.Substring(0, 3) != "Sec")
                                        {
                                            // Registering as the player's securityTarget is what
                                            // sends Sec guards, in their block at the top of
                                            // Update, after this attacker.
                                            if (target.GetComponent<PlayerController>().securityTarget != transform.gameObject)
                                            {
                                                target.GetComponent<PlayerController>().securityTarget = transform.gameObject;
                                            }
                                            // Against a player with a cart, shooting waits for
                                            // isStartShoot; against a player without one it starts
                                            // at once.
                                            if (target.GetComponent<PlayerController>().isCart == true)
                                            {
                                                if (isStartShoot == true)
                                                {

                                                    isWeaponShoot = true;
                                                }
                                            }
                                            else
                                            {
                                                isWeaponShoot = true;
                                            }
                                        }
                                        // The dropped cart is no longer referenced.
                                        cart = null;
                                    }
                                }
                                else
                                {
                                    if (transform.name.Substring(0, 3) != "Sec")
                                    {
                                        generateRandTarget();
                                    }
                                }
                            }
                            else
                            {
                                // Other non-Sec characters: between 3 and 10 units (9 to 100
                                // squared) they close in while shooting, at 10 units or more they
                                // stop attacking and wander, and at 3 or less they stand still and
                                // shoot. For example 4 units is 16 squared, which is a chase.
                                if ((target.GetComponent<PlayerController>().isCart == true || isEnemyAttack == true) & inSmoke == false)
                                {

                                    float distance = Vector3.SqrMagnitude(transform.position - target.transform.position);
                                    if (distance > 9 & distance < 100)
                                    {
                                        if (transform.name.Substring(0, 4) != "Wild")
                                        {
                                            setWalk(true);
                                            animator.SetBool("isWalk", true);
                                            if (navMeshAgent.destination != target.transform.position & navMeshAgent.enabled == true)
                                            {
                                                navMeshAgent.destination = target.transform.position;
                                                animator.SetBool("isWalk", true);
                                            }
                                        }

                                        if (isCarting == true & !weapons[0].gameObject.activeSelf && aim.childCount > 0)
                                        {
                                            cart = aim.GetChild(0).gameObject;
                                            isCarting = false;
                                            cart.GetComponent<ForCart>().enabled = true;
                                            cart.GetComponent<ForCart>().DropCart();
                                            intoCasses = false;
                                        }
                                        for (int i = 0; i < weapons.Count; i++)
                                        {
                                            if (weapons[i].activeSelf)
                                            {
                                                weapons[i].GetComponent<MeshRenderer>().enabled = true;
                                                break;
                                            }
                                        }
                                        if (transform.name.Substring(0, 3) != "Sec")
                                        {
                                            if (target.GetComponent<PlayerController>().securityTarget != transform.gameObject)
                                            {
                                                target.GetComponent<PlayerController>().securityTarget = transform.gameObject;
                                            }
                                            if (target.GetComponent<PlayerController>().isCart == true)
                                            {
                                                if (isStartShoot == true)
                                                {

                                                    isWeaponShoot = true;
                                                }
                                            }
                                            else
                                            {
                                                isWeaponShoot = true;
                                            }
                                        }
                                        cart = null;
                                        if (transform.name.Substring(0, 4) != "Wild")
                                        {
                                            setWalk(true);
                                            animator.SetBool("isWalk", true);
                                        }
                                    }
                                    else if (distance >= 100)
                                    {
                                        isEnemyAttack = false;
                                        isWeaponShoot = false;
                                        setWalk(true);
                                        animator.SetBool("isWalk", true);
                                        if (transform.name.Substring(0, 3) != "Sec")
                                        {
                                            generateRandTarget();
                                        }
                                    }
                                    else if (distance <= 9)
                                    {
                                        setWalk(false);
                                        Quaternion lookOnTarget = Quaternion.LookRotation(target.transform.position - transform.position);
                                        transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, Quaternion.Slerp(transform.rotation, lookOnTarget, 10 * Time.deltaTime).eulerAngles.y, transform.rotation.eulerAngles.z);
                                        if (isCarting == true & !weapons[0].gameObject.activeSelf && aim.childCount > 0)
                                        {
                                            cart = aim.GetChild(0).gameObject;
                                            isCarting = false;
                                            cart.GetComponent<ForCart>().enabled = true;
                                            cart.GetComponent<ForCart>().DropCart();
                                            intoCasses = false;
                                            animator.SetBool("isWalk", false);
                                            animator.SetBool("isCart", false);
                                        }
                                        for (int i = 0; i < weapons.Count; i++)
                                        {
                                            if (weapons[i].activeSelf)
                                            {
                                                weapons[i].GetComponent<MeshRenderer>().enabled = true;
                                                break;
                                            }
                                        }
                                        if (transform.name.Substring(0, 3) != "Sec")
                                        {
                                            if (target.GetComponent<PlayerController>().securityTarget != transform.gameObject)
                                            {
                                                target.GetComponent<PlayerController>().securityTarget = transform.gameObject;
                                            }
                                            if (target.GetComponent<PlayerController>().isCart == true)
                                            {
                                                if (isStartShoot == true)
                                                {

                                                    isWeaponShoot = true;
                                                }
                                            }
                                            else
                                            {
                                                isWeaponShoot = true;
                                            }
                                        }
                                        cart = null;
                                    }
                                }
                                else
                                {
                                    if (transform.name.Substring(0, 3) != "Sec")
                                    {
                                        generateRandTarget();
                                    }
                                }
                            }

                        }
                        else
                        {
                            // Sec characters on a Player-tagged target, which their block in
                            // Update sets to mrPresident: beyond 4 units they run at speed 5, at
                            // 10 or more they keep walking at 5 without a new target, at 3 or less
                            // they stop, and between 3 and 4 they walk at 2 while facing it. The
                            // shooting lines here are guarded by a non-Sec name test, so they
                            // never set isWeaponShoot for these characters.
                            if ((target.GetComponent<PlayerController>().isCart == true || isEnemyAttack == true) & inSmoke == false)
                            {

                                float distance = Vector3.SqrMagnitude(transform.position - target.transform.position);
                                if (distance > 16 & distance < 100)
                                {
                                    setWalk(true);
                                    navMeshAgent.speed = 5;
                                    animator.SetBool("isWalk", true);
                                    if (navMeshAgent.destination != target.transform.position & navMeshAgent.enabled == true)
                                    {
                                        navMeshAgent.destination = target.transform.position;
                                        animator.SetBool("isWalk", true);
                                    }

                                    if (isCarting == true & !weapons[0].gameObject.activeSelf && aim.childCount > 0)
                                    {
                                        cart = aim.GetChild(0).gameObject;
                                        isCarting = false;
                                        cart.GetComponent<ForCart>().enabled = true;
                                        cart.GetComponent<ForCart>().DropCart();
                                        intoCasses = false;
                                    }
                                    for (int i = 0; i < weapons.Count; i++)
                                    {
                                        if (weapons[i].activeSelf)
                                        {
                                            weapons[i].GetComponent<MeshRenderer>().enabled = true;
                                            break;
                                        }
                                    }
                                    if (transform.name.Substring(0, 3) != "Sec")
                                    {
                                        if (target.GetComponent<PlayerController>().securityTarget != transform.gameObject)
                                        {
                                            target.GetComponent<PlayerController>().securityTarget = transform.gameObject;
                                        }
                                        if (target.GetComponent<PlayerController>().isCart == true)
                                        {
                                            if (isStartShoot == true)
                                            {

                                                isWeaponShoot = true;
                                            }
                                        }
                                        else
                                        {
                                            isWeaponShoot = true;
                                        }
                                    }
                                    cart = null;
                                    setWalk(true);
                                    animator.SetBool("isWalk", true);
                                }
                                else if (distance >= 100)
                                {
                                    isWeaponShoot = false;
                                    setWalk(true);
                                    animator.SetBool("isWalk", true);
                                    navMeshAgent.speed = 5;
                                    if (transform.name.Substring(0, 3) != "Sec")
                                    {
                                        generateRandTarget();
                                    }
                                }
                                else if (distance <= 9)
                                {
                                    setWalk(false);
                                    // Speed 0 holds the guard in place even when setWalk's change
                                    // test skips its own update.
                                    navMeshAgent.speed = 0;
                                    Quaternion lookOnTarget = Quaternion.LookRotation(target.transform.position - transform.position);
                                    transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, Quaternion.Slerp(transform.rotation, lookOnTarget, 10 * Time.deltaTime).eulerAngles.y, transform.rotation.eulerAngles.z);
                                    if (isCarting == true & !weapons[0].gameObject.activeSelf && aim.childCount > 0)
                                    {
                                        cart = aim.GetChild(0).gameObject;
                                        isCarting = false;
                                        cart.GetComponent<ForCart>().enabled = true;
                                        cart.GetComponent<ForCart>().DropCart();
                                        intoCasses = false;
                                        animator.SetBool("isWalk", false);
                                        animator.SetBool("isCart", false);
                                    }
                                    for (int i = 0; i < weapons.Count; i++)
                                    {
                                        if (weapons[i].activeSelf)
                                        {
                                            weapons[i].GetComponent<MeshRenderer>().enabled = true;
                                            break;
                                        }
                                    }
                                    if (transform.name.Substring(0, 3) != "Sec")
                                    {
                                        if (target.GetComponent<PlayerController>().securityTarget != transform.gameObject)
                                        {
                                            target.GetComponent<PlayerController>().securityTarget = transform.gameObject;
                                        }
                                        if (target.GetComponent<PlayerController>().isCart == true)
                                        {
                                            if (isStartShoot == true)
                                            {

                                                isWeaponShoot = true;
                                            }
                                        }
                                        else
                                        {
                                            isWeaponShoot = true;
                                        }
                                    }
                                    cart = null;
                                }
                                else if (distance < 16 & distance > 9)
                                {
                                    setWalk(true);
                                    animator.SetBool("isWalk", true);
                                    // Speed 2 slows the last metre of approach.
                                    navMeshAgent.speed = 2;
                                    Quaternion lookOnTarget = Quaternion.LookRotation(target.transform.position - transform.position);
                                    transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, Quaternion.Slerp(transform.rotation, lookOnTarget, 10 * Time.deltaTime).eulerAngles.y, transform.rotation.eulerAngles.z);
                                }
                            }
                            else
                            {
                                if (transform.name.Substring(0, 3) != "Sec")
                                {
                                    generateRandTarget();
                                }
                            }
                        }
                        break;

                    // Another character as target: at 3 to 10 units chase and shoot, from 10 units
                    // give up, closer than 3 stand, turn, drop any cart and shoot. Shooting at a
                    // cart carrier again waits for isStartShoot.
                    case "Untagged":

                        float distanceToPerson = Vector3.SqrMagnitude(transform.position - target.transform.position);
                        if (distanceToPerson > 9 & distanceToPerson < 100)
                        {
                            setWalk(true);
                            animator.SetBool("isWalk", true);
                            if (navMeshAgent.destination != target.transform.position & navMeshAgent.enabled == true)
                            {
                                navMeshAgent.destination = target.transform.position;
                            }
                            if (target.GetComponent<BasePersonController>().isCarting)
                            {
                                if (isStartShoot == true)
                                {

                                    isWeaponShoot = true;
                                }
                            }
                            else
                            {
                                isWeaponShoot = true;
                            }
                            cart = null;
                        }
                        else if (distanceToPerson >= 100)
                        {
                            isWeaponShoot = false;
                            setWalk(true);
                            animator.SetBool("isWalk", true);
                            if (transform.name.Substring(0, 3) != "Sec")
                            {
                                generateRandTarget();
                            }
                        }
                        else
                        {
                            setWalk(false);
                            // LookRotation of a zero vector logs a warning and gives no useful
                            // rotation, so turning is skipped when both stand on the same spot.
                            if (target.transform.position - transform.position != Vector3.zero)
                            {
                                Quaternion lookOnTarget = Quaternion.LookRotation(target.transform.position - transform.position);
                                transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, Quaternion.Slerp(transform.rotation, lookOnTarget, 10 * Time.deltaTime).eulerAngles.y, transform.rotation.eulerAngles.z);
                            }
                            if (isCarting == true & !weapons[0].gameObject.activeSelf && aim.childCount > 0)
                            {
                                cart = aim.GetChild(0).gameObject;
                                isCarting = false;
                                cart.GetComponent<ForCart>().enabled = true;
                                cart.GetComponent<ForCart>().DropCart();
                                intoCasses = false;
                                animator.SetBool("isWalk", false);
                                animator.SetBool("isCart", false);
                            }
                            for (int i = 0; i < weapons.Count; i++)
                            {
                                if (weapons[i].activeSelf)
                                {
                                    weapons[i].GetComponent<MeshRenderer>().enabled = true;
                                    break;
                                }
                            }
                            if (target.GetComponent<BasePersonController>().isCarting)
                            {
                                if (isStartShoot == true)
                                {

                                    isWeaponShoot = true;
                                }
                            }
                            else
                            {
                                isWeaponShoot = true;
                            }
                            cart = null;
                        }
                        break;
                    // Zombie target: while it is alive and 3 to 10 units away, stand still and
                    // shoot; closer than 3, move toward antiZombie while facing the zombie and
                    // shooting; a dead zombie is dropped. At 10 units or more nothing in this case
                    // acts.
                    case "ZombieFull":

                        if (target.GetComponent<Zombie>().health > 0)
                        {
                            float distanceToZombie = Vector3.SqrMagnitude(transform.position - target.transform.position);
                            if (distanceToZombie >= 9 & distanceToZombie < 100)
                            {
                                setWalk(false);
                                animator.SetBool("isWalk", false);
                                if (target.transform.position - transform.position != Vector3.zero)
                                {
                                    Quaternion lookOnTarget = Quaternion.LookRotation(target.transform.position - transform.position);
                                    transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, Quaternion.Slerp(transform.rotation, lookOnTarget, 10 * Time.deltaTime).eulerAngles.y, transform.rotation.eulerAngles.z);
                                }
                                isWeaponShoot = true;
                                cart = null;
                            }
                            if (distanceToZombie < 9)
                            {
                                setWalk(true);
                                if (navMeshAgent.destination != target.transform.position & navMeshAgent.enabled == true)
                                {
                                    // The agent is sent toward antiZombie, not toward the zombie.
                                    navMeshAgent.destination = antiZombie.transform.position;
                                }
                                if (target.transform.position - transform.position != Vector3.zero)
                                {
                                    Quaternion lookOnTarget = Quaternion.LookRotation(target.transform.position - transform.position);
                                    transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, Quaternion.Slerp(transform.rotation, lookOnTarget, 10 * Time.deltaTime).eulerAngles.y, transform.rotation.eulerAngles.z);
                                }
                                if (isCarting == true & !weapons[0].gameObject.activeSelf && aim.childCount > 0)
                                {
                                    cart = aim.GetChild(0).gameObject;
                                    isCarting = false;
                                    cart.GetComponent<ForCart>().enabled = true;
                                    cart.GetComponent<ForCart>().DropCart();
                                    intoCasses = false;
                                    animator.SetBool("isWalk", false);
                                    animator.SetBool("isCart", false);
                                }
                                for (int i = 0; i < weapons.Count; i++)
                                {
                                    if (weapons[i].activeSelf)
                                    {
                                        weapons[i].GetComponent<MeshRenderer>().enabled = true;
                                        break;
                                    }
                                }
                                isWeaponShoot = true;
                                cart = null;
                            }
                        }
                        else
                        {
                            generateRandTarget();
                        }


                        break;

                    case "Cart":
                        // A loose cart (no parent) is always chased; a cart that someone holds is
                        // chased only once count has reached countToDo, otherwise a new wander
                        // point is taken.
                        if (!target.transform.parent || count >= countToDo)
                        {
                            isEnemyAttack = false;
                            isWeaponShoot = false;
                            setWalk(true);
                            animator.SetBool("isWalk", true);

                            float distanceToCart = Vector3.SqrMagnitude(transform.position - target.transform.position);


                            if (target.transform.parent == null)
                            {
                                Vector3 targetCart = target.transform.position;

                                if (navMeshAgent.enabled)
                                {
                                    navMeshAgent.destination = targetCart;
                                }

                                // Within 3 units a loose cart is picked up unless the character is
                                // blown back, in water, on the floor or dragging a blood track; at
                                // 9 units or more (81 squared) it gives up on the cart. In between
                                // it keeps walking to it.
                                if (distanceToCart <= 9 & isExploid == false & isWater == false & onFloar == false & isBloodTrackBody == false)
                                {
                                    takeCart();
                                    setWalk(true);
                                    animator.SetBool("isWalk", true);

                                    generateRandTarget();
                                }
                                else if (distanceToCart >= 81)
                                {
                                    setWalk(true);
                                    animator.SetBool("isWalk", true);

                                    generateRandTarget();
                                }
                            }

                            // A held cart turns the chase onto its holder, two levels up (cart
                            // under aim, aim under the holder); shooting starts only if
                            // isStartShoot is already set.
                            if (!isCarting & target.transform.parent != null)
                            {
                                setTarget(target.transform.parent.parent.gameObject);
                                if (isStartShoot == true)
                                {

                                    isWeaponShoot = true;
                                    cart = null;
                                }
                            }

                        }
                        else
                        {
                            generateRandTarget();
                        }
                        break;
                    // Item-tagged objects are already in a cart, so they are never pursued.
                    case "Item":
                        generateRandTarget();
                        break;

                    // Box: walk to it, and within 2.5 units (6.25 squared) while holding a cart
                    // either load it if the remaining capacity covers its mass, or head for the
                    // checkout.
                    case "Box":
                        if (target.tag == "Item")
                        {
                            generateRandTarget();
                        }
                        else
                        {
                            isWeaponShoot = false;
                            setWalk(true);
                            animator.SetBool("isWalk", true);
                            float distanceToBox = Vector3.SqrMagnitude(transform.position - target.transform.position);
                            Vector3 targetBox = target.transform.position;
                            if (navMeshAgent.enabled)
                            {
                                navMeshAgent.destination = targetBox;
                            }

                            if (distanceToBox <= 6.25f && cart)
                            {
                                // maxMass is the remaining capacity, lowered by TakeBox and
                                // restored at the checkout; with 5 left a box of mass 4 fits but
                                // one of mass 6 does not.
                                if (cart.GetComponent<ForCartMass>().maxMass >= target.GetComponent<ForBox>().massBox)
                                {
                                    TakeBox(target);
                                    setWalk(true);
                                    animator.SetBool("isWalk", true);

                                    generateRandTarget();
                                }
                                else
                                {
                                    setWalk(true);
                                    animator.SetBool("isWalk", true);
                                    intoCasses = true;
                                    generateCassTarget();
                                }
                            }
                        }
                        break;
                    // Checkout. An empty cart clears isImportant and takes a new target; the rest
                    // of this case then runs against whatever target that gives.
                    case "Casses":
                        if (cart.GetComponent<ForCartMass>().getUpedItems.Count == 0)
                        {
                            cart.GetComponent<ForCartMass>().isImportant = false;
                            intoCasses = false;
                            generateRandTarget();
                        }
                        float distanceToCasses = Vector3.SqrMagnitude(transform.position - target.transform.position);
                        Vector3 targetCasses = target.transform.position;
                        if (navMeshAgent.enabled)
                        {
                            navMeshAgent.destination = targetCasses;
                        }
                        // Within 2 units (4 squared) the whole cart is sold.
                        if (distanceToCasses <= 4 && cart)
                        {

                            ForCartMass cartMass = cart.GetComponent<ForCartMass>();

                            // For items taken from a spawn point, replacement stock is registered
                            // with GetPoints using each item's pers30, pers50 and pers70. This
                            // must come before the next loop, which returns the same items to
                            // GameObjectPool.
                            for (int i = 0; i < cart.GetComponent<ForCartMass>().getUpedItems.Count; i++)
                            {
                               if (cartMass.getUpedItems[i].GetComponent<ForBox>().point)
                               {
                                   target.GetComponent<GetPoints>().setNewItemsOnLevel(cartMass.getUpedItems[i].gameObject, cartMass.getUpedItems[i].GetComponent<ForBox>().pers30, cartMass.getUpedItems[i].GetComponent<ForBox>().pers50, cartMass.getUpedItems[i].GetComponent<ForBox>().pers70);
                               }
                            }

                            // Each sold item marks its spawn point empty and goes back to
                            // GameObjectPool; any item with saleOff 70 clears isImportant.
                            for (int i = 0; i < cartMass.getUpedItems.Count; i++)
                            {
                                if (cartMass.getUpedItems[i].GetComponent<ForBox>().saleOff == 70)
                                {
                                    cartMass.isImportant = false;
                                }
                                if (cartMass.getUpedItems[i].GetComponent<ForBox>().point)
                                {
                                    cartMass.getUpedItems[i].GetComponent<ForBox>().point.GetComponent<ForSpawnItems>().isEmpty = true;
                                }

                                GameObject item = cart.GetComponent<ForCartMass>().getUpedItems[i].gameObject;
                                // The item is detached from the cart slot before it goes back to
                                // GameObjectPool.
                                item.transform.parent = null;
                                GameObjectPool.Unspawn(cartMass.getUpedItems[i].gameObject);
                            }
                            // The list is cleared after the loop, since removing entries inside it
                            // would shift the indices.
                            cart.GetComponent<ForCartMass>().getUpedItems.Clear();
                            // A slot's enabled renderer marks it as taken (TakeBox looks for a
                            // disabled one), so hiding every slot frees the whole cart.
                            for (int i = 0; i < cartMass.verySmallItemsInCart.Count; i++)
                            {
                                if (cartMass.verySmallItemsInCart[i].GetComponent<MeshRenderer>().enabled)
                                {
                                    cartMass.verySmallItemsInCart[i].GetComponent<MeshRenderer>().enabled = false;
                                }
                            }
                            for (int i = 0; i < cartMass.smallItemsInCart.Count; i++)
                            {
                                if (cartMass.smallItemsInCart[i].GetComponent<MeshRenderer>().enabled)
                                {
                                    cartMass.smallItemsInCart[i].GetComponent<MeshRenderer>().enabled = false;
                                }
                            }
                            for (int i = 0; i < cartMass.mediumItemsInCart.Count; i++)
                            {
                                if (cartMass.mediumItemsInCart[i].GetComponent<MeshRenderer>().enabled)
                                {
                                    cartMass.mediumItemsInCart[i].GetComponent<MeshRenderer>().enabled = false;
                                }
                            }
                            for (int i = 0; i < cartMass.bigItemsInCart.Count; i++)
                            {
                                if (cartMass.bigItemsInCart[i].GetComponent<MeshRenderer>().enabled)
                                {
                                    cartMass.bigItemsInCart[i].GetComponent<MeshRenderer>().enabled = false;
                                }
                            }
                            for (int i = 0; i < cartMass.veryBigItemsInCart.Count; i++)
                            {
                                if (cartMass.veryBigItemsInCart[i].GetComponent<MeshRenderer>().enabled)
                                {
                                    cartMass.veryBigItemsInCart[i].GetComponent<MeshRenderer>().enabled = false;
                                }
                            }
                            intoCasses = false;
                            // A coin appears 5 units above the seller and is handed to
                            // GetPoints.DestroyCoin.
                            target.GetComponent<GetPoints>().StartCoroutine("DestroyCoin", GameObjectPool.Spawn(coin, new Vector3(transform.position.x, transform.position.y + 5, transform.position.z), Quaternion.Euler(43.6f, 321.4f, 360)));
                            InstMusic(sellItems);
                            // Capacity goes back to startMass, so the cart can be filled again.
                            cartMass.maxMass = cart.GetComponent<ForCartMass>().startMass;
                            setWalk(true);
                            animator.SetBool("isWalk", true);

                            generateRandTarget();
                        }
                        break;


                }
            }
        }
        // When a zombie bites, BecameZombie runs once; animationZombie blocks repeats.
        if (isEatingByZombie == true & animationZombie == false)
        {
            animationZombie = true;
            StartCoroutine("BecameZombie");
        }


    }

    /// <summary>
    /// Waits one frame, then calls Die, whose zombie path leads into TransformToZombie.
    /// </summary>
    private IEnumerator BecameZombie()
    {
        yield return null;
        Die();
    }

    /// <summary>
    /// Loads a box into the held cart. The remaining capacity falls by massBox, the slot list is
    /// chosen by mass, and the first slot with a hidden renderer is shown and receives the box as a
    /// child.
    /// </summary>
    private void TakeBox(GameObject box)
    {
        if (isCarting == true)
        {
            if (cart.GetComponent<ForCartMass>().maxMass >= (box.GetComponent<ForBox>().massBox))
            {
                cart.GetComponent<ForCartMass>().maxMass -= box.GetComponent<ForBox>().massBox;
                if (box != null)
                {
                    if (box.GetComponent<ForBox>())
                    {
                        // Mass 1 uses very small slots; mass 2 uses small slots unless boxImage is
                        // tv_m, cookinghobs_m or playstation_m, which use medium slots; mass 6
                        // uses big and mass 4 very big slots. Other masses are not placed.
                        if (box.GetComponent<ForBox>().massBox == 1)
                        {

                            for (int i = 0; i < cart.GetComponent<ForCartMass>().verySmallItemsInCart.Count; i++)
                            {
                                if (!cart.GetComponent<ForCartMass>().verySmallItemsInCart[i].GetComponent<MeshRenderer>().enabled)
                                {
                                    cart.GetComponent<ForCartMass>().verySmallItemsInCart[i].GetComponent<MeshRenderer>().enabled = true;
                                    box.transform.position = cart.GetComponent<ForCartMass>().verySmallItemsInCart[i].transform.position;
                                    box.transform.rotation = cart.GetComponent<ForCartMass>().verySmallItemsInCart[i].transform.rotation;
                                    box.transform.parent = cart.GetComponent<ForCartMass>().verySmallItemsInCart[i].transform;
                                    // A box with saleOff 70 gets a 1.4 glow particle, marks the
                                    // cart important and sends the character to the checkout at
                                    // once; other boxes get a particle size of 0.
                                    if (box.GetComponent<ForBox>().saleOff != 70)
                                    {
                                        box.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0;
                                    }
                                    else
                                    {
                                        intoCasses = true;
                                        generateCassTarget();
                                        box.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 1.4f;
                                        cart.GetComponent<ForCartMass>().isImportant = true;
                                    }
                                    cart.GetComponent<ForCartMass>().getUpedItems.Add(box);
                                    // Retagged Item so that the switch in Update treats it as
                                    // already taken.
                                    if (box.CompareTag("Box"))
                                    {
                                        box.tag = "Item";
                                    }
                                    // A carried box no longer acts as a NavMesh obstacle.
                                    box.GetComponent<NavMeshObstacle>().enabled = false;
                                    box = null;

                                    // The clip index is 0 to 2, so takingItem needs at least three
                                    // clips.
                                    InstMusic(takingItem[UnityEngine.Random.Range(0, 3)]);
                                    break;
                                }
                            }
                        }
                        else if (box.GetComponent<ForBox>().massBox == 2 & box.GetComponent<ForBox>().boxImage.name != "tv_m" &
                            box.GetComponent<ForBox>().boxImage.name != "cookinghobs_m" &
                            box.GetComponent<ForBox>().boxImage.name != "playstation_m")
                        {
                            for (int i = 0; i < cart.GetComponent<ForCartMass>().smallItemsInCart.Count; i++)
                            {
                                if (!cart.GetComponent<ForCartMass>().smallItemsInCart[i].GetComponent<MeshRenderer>().enabled)
                                {
                                    cart.GetComponent<ForCartMass>().smallItemsInCart[i].GetComponent<MeshRenderer>().enabled = true;
                                    box.transform.position = cart.GetComponent<ForCartMass>().smallItemsInCart[i].transform.position;
                                    box.transform.rotation = cart.GetComponent<ForCartMass>().smallItemsInCart[i].transform.rotation;
                                    box.transform.parent = cart.GetComponent<ForCartMass>().smallItemsInCart[i].transform;
                                    if (box.GetComponent<ForBox>().saleOff != 70)
                                    {
                                        box.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0;
                                    }
                                    else
                                    {
                                        intoCasses = true;
                                        generateCassTarget();
                                        box.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 1.4f;
                                        cart.GetComponent<ForCartMass>().isImportant = true;
                                    }
                                    cart.GetComponent<ForCartMass>().getUpedItems.Add(box);
                                    if (box.CompareTag("Box"))
                                    {
                                        box.tag = "Item";
                                    }
                                    box.GetComponent<NavMeshObstacle>().enabled = false;
                                    box = null;

                                    InstMusic(takingItem[UnityEngine.Random.Range(0, 3)]);
                                    break;
                                }
                            }
                        }

                        else if (box.GetComponent<ForBox>().massBox == 2 & (box.GetComponent<ForBox>().boxImage.name == "tv_m" |
                            box.GetComponent<ForBox>().boxImage.name == "cookinghobs_m" |
                            box.GetComponent<ForBox>().boxImage.name == "playstation_m"))
                        {
                            // Medium slots, filled the same way as the small ones.
                            for (int i = 0; i < cart.GetComponent<ForCartMass>().mediumItemsInCart.Count; i++)
                            {
                                if (!cart.GetComponent<ForCartMass>().mediumItemsInCart[i].GetComponent<MeshRenderer>().enabled)
                                {
                                    cart.GetComponent<ForCartMass>().mediumItemsInCart[i].GetComponent<MeshRenderer>().enabled = true;
                                    box.transform.position = cart.GetComponent<ForCartMass>().mediumItemsInCart[i].transform.position;
                                    box.transform.rotation = cart.GetComponent<ForCartMass>().mediumItemsInCart[i].transform.rotation;
                                    box.transform.parent = cart.GetComponent<ForCartMass>().mediumItemsInCart[i].transform;
                                    if (box.GetComponent<ForBox>().saleOff != 70)
                                    {
                                        box.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0;
                                    }
                                    else
                                    {
                                        intoCasses = true;
                                        generateCassTarget();
                                        box.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 1.4f;
                                        cart.GetComponent<ForCartMass>().isImportant = true;
                                    }
                                    cart.GetComponent<ForCartMass>().getUpedItems.Add(box);
                                    if (box.CompareTag("Box"))
                                    {
                                        box.tag = "Item";
                                    }
                                    box.GetComponent<NavMeshObstacle>().enabled = false;
                                    box = null;

                                    InstMusic(takingItem[UnityEngine.Random.Range(0, 3)]);
                                    break;
                                }
                            }
                        }

                        else if (box.GetComponent<ForBox>().massBox == 6)
                        {
                            // Big slots, for mass 6.
                            for (int i = 0; i < cart.GetComponent<ForCartMass>().bigItemsInCart.Count; i++)
                            {
                                if (!cart.GetComponent<ForCartMass>().bigItemsInCart[i].GetComponent<MeshRenderer>().enabled)
                                {
                                    cart.GetComponent<ForCartMass>().bigItemsInCart[i].GetComponent<MeshRenderer>().enabled = true;
                                    box.transform.position = cart.GetComponent<ForCartMass>().bigItemsInCart[i].transform.position;
                                    box.transform.rotation = cart.GetComponent<ForCartMass>().bigItemsInCart[i].transform.rotation;
                                    box.transform.parent = cart.GetComponent<ForCartMass>().bigItemsInCart[i].transform;
                                    if (box.GetComponent<ForBox>().saleOff != 70)
                                    {
                                        box.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0;
                                    }
                                    else
                                    {
                                        intoCasses = true;
                                        generateCassTarget();
                                        box.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 1.4f;
                                        cart.GetComponent<ForCartMass>().isImportant = true;
                                    }
                                    cart.GetComponent<ForCartMass>().getUpedItems.Add(box);
                                    if (box.CompareTag("Box"))
                                    {
                                        box.tag = "Item";
                                    }
                                    box.GetComponent<NavMeshObstacle>().enabled = false;
                                    box = null;

                                    InstMusic(takingItem[UnityEngine.Random.Range(0, 3)]);
                                    break;
                                }
                            }
                        }
                        else if (box.GetComponent<ForBox>().massBox == 4)
                        {
                            // Very big slots, for mass 4.
                            for (int i = 0; i < cart.GetComponent<ForCartMass>().veryBigItemsInCart.Count; i++)
                            {
                                if (!cart.GetComponent<ForCartMass>().veryBigItemsInCart[i].GetComponent<MeshRenderer>().enabled)
                                {
                                    cart.GetComponent<ForCartMass>().veryBigItemsInCart[i].GetComponent<MeshRenderer>().enabled = true;
                                    box.transform.position = cart.GetComponent<ForCartMass>().veryBigItemsInCart[i].transform.position;
                                    box.transform.rotation = cart.GetComponent<ForCartMass>().veryBigItemsInCart[i].transform.rotation;
                                    box.transform.parent = cart.GetComponent<ForCartMass>().veryBigItemsInCart[i].transform;
                                    if (box.GetComponent<ForBox>().saleOff != 70)
                                    {
                                        box.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0;
                                    }
                                    else
                                    {
                                        intoCasses = true;
                                        generateCassTarget();
                                        box.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 1.4f;
                                        cart.GetComponent<ForCartMass>().isImportant = true;
                                    }
                                    cart.GetComponent<ForCartMass>().getUpedItems.Add(box);
                                    if (box.CompareTag("Box"))
                                    {
                                        box.tag = "Item";
                                    }
                                    box.GetComponent<NavMeshObstacle>().enabled = false;
                                    box = null;

                                    InstMusic(takingItem[UnityEngine.Random.Range(0, 3)]);
                                    break;
                                }
                            }

                        }
                    }

                }

            }
        }
    }

    /// <summary>
    /// Reports whether a cart reference is held; the attack branches clear it after dropping the
    /// cart.
    /// </summary>
    public bool isCart()
    {
        return cart == null ? false : true;
    }

    public bool isDie()
    {
        return die;
    }

    protected bool isWepoin()
    {
        return weapoin == null ? false : true;
    }

    /// <summary>
    /// Picks up the cart that is the current target. It hides the weapon, parents the cart under
    /// aim as a kinematic body, and sends the character to the checkout when the cart is full or
    /// important.
    /// </summary>
    protected void takeCart()
    {
        // 5 is above any countToDo (at most 3), so carts held by others are allowed targets from
        // now on.
        count = 5;
        InstMusic(cartTaking);
        animator.SetBool("isCart", true);
        for (int i = 0; i < weapons.Count; i++)
        {
            if (weapons[i].activeSelf)
            {
                weapons[i].GetComponent<MeshRenderer>().enabled = false;
                break;
            }
        }
        isCarting = true;
        cart = target.gameObject;
        // A cart name starting with Big selects the forward aim position computed in Awake.
        if(cart.name.Substring(0,3) == "Big")
        {
            aim.localPosition = cartPosirionInArmBig;
        }
        else
        {
            aim.localPosition = cartPositionInArm;
        }
        cart.transform.parent = aim;
        // Kinematic with no gravity, so the cart follows aim instead of being simulated.
        cart.GetComponent<Rigidbody>().useGravity = false;
        cart.GetComponent<Rigidbody>().isKinematic = true;
        cart.transform.localPosition = cartPosition;
        cart.transform.localEulerAngles = cartRotation;
        // maxMass 0 means the cart has no capacity left.
        if (cart.GetComponent<ForCartMass>().maxMass == 0 || cart.GetComponent<ForCartMass>().isImportant)
        {
            intoCasses = true;
            generateCassTarget();
        }
        // Turns on the cart's box-detecting child, both its ForDetectBoxes component and its
        // sphere collider, while the cart is carried.
        cart.GetComponent<ForCartMass>().forGetOutBoxes.GetComponent<ForDetectBoxes>().enabled = true;
        cart.GetComponent<ForCartMass>().forGetOutBoxes.GetComponent<SphereCollider>().enabled = true;
    }

    /// <summary>
    /// Public hook: a living character that is wandering (TargetPoint target) and has no cart
    /// switches to the offered cart.
    /// </summary>
    public void detectCart(GameObject targetCart)
    {
        if (target != null && !isDie() & !isCart() && target.CompareTag("TargetPoint"))
        {
            setTarget(targetCart);
        }
    }

    /// <summary>
    /// Same hook for boxes, but only for characters that already hold a cart.
    /// </summary>
    protected void detectBox(GameObject box)
    {
        if (target != null && target.CompareTag("TargetPoint") && isCart())
        {
            setTarget(box);
        }
    }

    /// <summary>
    /// One second after death a blood decal appears under body at a height chosen by scene index
    /// (15.6 in scene 6, 0.1 in 7, −0.08 in 3, 0.01 elsewhere) with random yaw, and it is unspawned
    /// after 120 seconds.
    /// </summary>
    private IEnumerator trowFloorBlood()
    {
        yield return new WaitForSeconds(1);
        // One index serves both colour lists.
        int rndBlood = UnityEngine.Random.Range(0, floorBlood.Count);
        if (scene == 6)
        {
            if (PlayerPrefs.GetString("Blood") == "red")
            {
                bloodOnFloor = GameObjectPool.Spawn(floorBlood[rndBlood], new Vector3(body.transform.position.x, 15.6f, body.transform.position.z), Quaternion.Euler(90, UnityEngine.Random.Range(0f, 360f), 0));
            }
            else if (PlayerPrefs.GetString("Blood") == "green")
            {
                bloodOnFloor = GameObjectPool.Spawn(floorBloodGreen[rndBlood], new Vector3(body.transform.position.x, 15.6f, body.transform.position.z), Quaternion.Euler(90, UnityEngine.Random.Range(0f, 360f), 0));
            }
        }
        else if (scene == 7)
        {
            if (PlayerPrefs.GetString("Blood") == "red")
            {
                bloodOnFloor = GameObjectPool.Spawn(floorBlood[rndBlood], new Vector3(body.transform.position.x, 0.1f, body.transform.position.z), Quaternion.Euler(90, UnityEngine.Random.Range(0f, 360f), 0));
            }
            else if (PlayerPrefs.GetString("Blood") == "green")
            {
                bloodOnFloor = GameObjectPool.Spawn(floorBloodGreen[rndBlood], new Vector3(body.transform.position.x, 0.1f, body.transform.position.z), Quaternion.Euler(90, UnityEngine.Random.Range(0f, 360f), 0));
            }
        }
        else if (scene == 3)
        {
            if (PlayerPrefs.GetString("Blood") == "red")
            {
                bloodOnFloor = GameObjectPool.Spawn(floorBlood[rndBlood], new Vector3(body.transform.position.x, -0.08f, body.transform.position.z), Quaternion.Euler(90, UnityEngine.Random.Range(0f, 360f), 0));
            }
            else if (PlayerPrefs.GetString("Blood") == "green")
            {
                bloodOnFloor = GameObjectPool.Spawn(floorBloodGreen[rndBlood], new Vector3(body.transform.position.x, -0.08f, body.transform.position.z), Quaternion.Euler(90, UnityEngine.Random.Range(0f, 360f), 0));
            }
        }
        else
        {
            if (PlayerPrefs.GetString("Blood") == "red")
            {
                bloodOnFloor = GameObjectPool.Spawn(floorBlood[rndBlood], new Vector3(body.transform.position.x, 0.01f, body.transform.position.z), Quaternion.Euler(90, UnityEngine.Random.Range(0f, 360f), 0));
            }
            else if (PlayerPrefs.GetString("Blood") == "green")
            {
                bloodOnFloor = GameObjectPool.Spawn(floorBloodGreen[rndBlood], new Vector3(body.transform.position.x, 0.01f, body.transform.position.z), Quaternion.Euler(90, UnityEngine.Random.Range(0f, 360f), 0));
            }
        }
        yield return new WaitForSeconds(120);
        GameObjectPool.Unspawn(bloodOnFloor);

    }



    /// <summary>
    /// Switches to an enemy only while wandering or going for a cart, and only when weapoin is set.
    /// </summary>
    protected void setEnemy(GameObject enemy)
    {
        if (target.CompareTag("TargetPoint") || target.CompareTag("Cart"))
        {
            if (isWepoin())
            {
                setTarget(enemy);
            }
        }
    }

    protected bool isLife()
    {
        return life > 0 ? true : false;
    }

    protected bool isWalk()
    {
        return walk;
    }

    /// <summary>
    /// Sets walking and speed. It acts only when alive and when the flag actually changes, so later
    /// changes of isCarting, isWeaponShoot or isFire do not alter the speed until the flag flips
    /// again.
    /// </summary>
    public void setWalk(bool walk)
    {
        if (life > 0 && this.walk != walk)
        {
            this.walk = walk;
            animator.SetBool("isWalk", walk);

            // Speed table: free walking is set by prefab name (Man 2.25 and 3.35 on fire, Woman 3
            // and 4.5); shooting lowers the four shopper kinds and Bomb to 1.8 (2.4 on fire); Wild
            // is always 3 and Boss 2 (3 on fire); stopping sets 0.
            if (walk)
            {
                if (!isCarting)
                {
                    if (!isWeaponShoot)
                    {
                        // Exact names with the (Clone) suffix that Instantiate adds; other names
                        // fall through to the prefix tests.
                        if (transform.name == "Woman(Clone)")
                        {

                            if (isFire == false)
                            {
                                navMeshAgent.speed = 3;
                            }
                            else
                            {
                                navMeshAgent.speed = 4.5f;
                            }
                        }
                        else if (transform.name == "Man(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 2.25f;
                            }
                            else
                            {
                                navMeshAgent.speed = 3.35f;
                            }
                        }

                        else if (transform.name == "FatMan(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 1.35f;
                            }
                            else
                            {
                                navMeshAgent.speed = 2.1f;
                            }
                        }

                        else if (transform.name == "FatWoman(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 1.65f;
                            }
                            else
                            {
                                navMeshAgent.speed = 2.5f;
                            }
                        }

                        else if (transform.name.Substring(0, 4) == "Wild")
                        {
                            navMeshAgent.speed = 3f;
                        }

                        else if (transform.name.Substring(0, 4) == "Bomb")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 2;
                            }
                            else
                            {
                                navMeshAgent.speed = 3;
                            }
                        }
                        else if (transform.name.Substring(0, 4) == "Boss")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 2f;
                            }
                            else
                            {
                                navMeshAgent.speed = 3f;
                            }
                        }
                    }
                    else
                    {
                        if (transform.name == "Woman(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 1.8f;
                            }
                            else
                            {
                                navMeshAgent.speed = 2.4f;
                            }
                        }
                        else if (transform.name == "Man(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 1.8f;
                            }
                            else
                            {
                                navMeshAgent.speed = 2.4f;
                            }
                        }

                        else if (transform.name == "FatMan(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 1.8f;
                            }
                            else
                            {
                                navMeshAgent.speed = 2.4f;
                            }
                        }

                        else if (transform.name == "FatWoman(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 1.8f;
                            }
                            else
                            {
                                navMeshAgent.speed = 2.4f;
                            }

                        }
                        else if (transform.name.Substring(0, 4) == "Wild")
                        {
                            navMeshAgent.speed = 3f;
                        }

                        else if (transform.name.Substring(0, 4) == "Bomb")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 1.8f;
                            }
                            else
                            {
                                navMeshAgent.speed = 2.4f;
                            }
                        }

                        else if (transform.name.Substring(0, 4) == "Boss")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 2f;
                            }
                            else
                            {
                                navMeshAgent.speed = 3f;
                            }
                        }
                    }
                }

                else if (isCarting)
                {
                    // Carrying without shooting: the fat variants are slowest (FatMan 0.95,
                    // FatWoman 1.2). Wild, Bomb and Boss have no entries here and keep their
                    // current speed.
                    if (!isWeaponShoot)
                    {
                        if (transform.name == "Woman(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 1.8f;
                            }
                            else
                            {
                                navMeshAgent.speed = 2.4f;
                            }
                        }
                        else if (transform.name == "Man(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 1.8f;
                            }
                            else
                            {
                                navMeshAgent.speed = 2.4f;
                            }
                        }

                        else if (transform.name == "FatMan(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 0.95f;
                            }
                            else
                            {
                                navMeshAgent.speed = 1.5f;
                            }
                        }

                        else if (transform.name == "FatWoman(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 1.2f;
                            }
                            else
                            {
                                navMeshAgent.speed = 1.8f;
                            }
                        }
                    }
                    else
                    {
                        if (transform.name == "Woman(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 1.8f;
                            }
                            else
                            {
                                navMeshAgent.speed = 2.4f;
                            }
                        }
                        else if (transform.name == "Man(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 1.8f;
                            }
                            else
                            {
                                navMeshAgent.speed = 2.4f;
                            }
                        }

                        else if (transform.name == "FatMan(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 1.8f;
                            }
                            else
                            {
                                navMeshAgent.speed = 2.4f;
                            }
                        }

                        else if (transform.name == "FatWoman(Clone)")
                        {
                            if (isFire == false)
                            {
                                navMeshAgent.speed = 1.8f;
                            }
                            else
                            {
                                navMeshAgent.speed = 2.4f;
                            }
                        }
                    }
                }

                // Sec characters always walk at 5, whatever was set above.
                if (transform.name.Substring(0, 3) == "Sec")
                {
                    navMeshAgent.speed = 5f;
                }
            }
            else
            {
                navMeshAgent.speed = 0;
            }
        }
    }

    /// <summary>
    /// Plays a clip through a pooled audio object at this position, at the PlayerPrefs Volume. The
    /// object is unspawned after 5 seconds, so longer clips are cut off.
    /// </summary>
    public void InstMusic(AudioClip music)
    {
        var newAudio = GameObjectPool.Spawn(audioForLevel, transform.position, transform.rotation);
        newAudio.transform.position = transform.position;
        newAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Volume");
        newAudio.GetComponent<AudioSource>().clip = music;
        newAudio.GetComponent<AudioSource>().Play();
        StartCoroutine("DestroyMusic", newAudio);
    }

    private IEnumerator DestroyMusic(GameObject newAudio)
    {
        yield return new WaitForSeconds(5);
        GameObjectPool.Unspawn(newAudio);
    }

    /// <summary>
    /// One second after a guard falls, a message from security_die is placed on the canvas 0.2 of
    /// the screen height above the player.
    /// </summary>
    private IEnumerator CompleteMission()
    {
        yield return new WaitForSeconds(1);
        float rangeX = cam.WorldToViewportPoint(levelController.player.transform.position).x;
        float rangeY = cam.WorldToViewportPoint(levelController.player.transform.position).y;
        GameObject message = GameObjectPool.Spawn(levelController.security_die, levelController.player.transform.position, Quaternion.Euler(0, 0, 0));
        message.transform.SetParent(levelController.canvas.transform);
        message.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        message.GetComponent<RectTransform>().position = cam.ViewportToScreenPoint(new Vector3(rangeX, rangeY + 0.2f, 0));
        // The message is in English unless the system language is Russian, which gets the Russian
        // text.
        if (Application.systemLanguage.ToString() != "Russian")
        {
            message.GetComponent<Text>().text = "Your guard is dead";
        }
        else if (Application.systemLanguage.ToString() == "Russian")
        {
            message.GetComponent<Text>().text = "Ваш наемник погиб";
        }
    }

    /// <summary>
    /// Death sequence. It disables colliders and physics, sets die, plays the death animation,
    /// silences weapons, drops blood, settles life, stops navigation, releases the target and any
    /// cart, rolls loot, and then respawns, tidies up the Wild list or starts the zombie change.
    /// </summary>
    public void Die()
    {
        if(forEatingBrain != null)
        {
            forEatingBrain.enabled = true;
        }
        regen = false;
        // Mirrors the increment in Start, using the same name test.
        if (transform.name.Substring(0, 3) != "Sec" & transform.name.Substring(0, 4) != "Boss" & transform.name.Substring(0, 4) != "Bomb" & transform.name.Substring(0, 4) != "Wild")
        {
            levelController.countOnLevelNotZombie--;
        }
        int weaponActive = 0;
        // Avoidance priority encodes a slot. Fat: slot = priority − 1; others: slot = priority −
        // (countBots + 1), so countBots 10 and priority 13 give slot 2. StartNewBot assigns the
        // inverse, so the freed slot goes to a later respawn.
        if (transform.name == "FatMan(Clone)" || transform.name == "FatWoman(Clone)")
        {
            levelController.FatPersons[transform.GetComponent<NavMeshAgent>().avoidancePriority - 1] = false;
        }
        else if (transform.name == "Man(Clone)" || transform.name == "Woman(Clone)")
        {
            levelController.NotFatPersons[transform.GetComponent<NavMeshAgent>().avoidancePriority - (levelController.countBots + 1)] = false;
        }
        PlayerPrefs.Save();
        levelController.enemyOnScreen.Remove(transform.gameObject);
        animator.SetBool("isWalk", false);
        isWeaponShoot = false;
        shadow.SetActive(false);
        // The body stops taking part in physics and in trigger and collider contacts, including
        // child capsule colliders.
        transform.GetComponent<Rigidbody>().isKinematic = true;
        transform.GetComponent<BoxCollider>().enabled = false;
        transform.GetComponent<SphereCollider>().enabled = false;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<CapsuleCollider>())
            {
                transform.GetChild(i).GetComponent<CapsuleCollider>().enabled = false;
            }
        }
        die = true;
        if (isOnBack == false)
        {
            if (isEatingByZombie == false)
            {
                // An int from 0 to 99: values 0–70 play Die1 (71 in 100), the rest play Die2. A
                // zombie victim always plays Die1.
                float rnd = UnityEngine.Random.Range(0, 100);
                if (rnd <= 70)
                {
                    animator.SetTrigger("Die1");
                }
                else
                {
                    animator.SetTrigger("Die2");
                }
            }
            else
            {
                animator.SetTrigger("Die1");
            }
            InstMusic(death);
        }
        // Every active weapon loses its first child and its audio. weaponActive keeps the last
        // active index, which StartNewBot gives to the replacement.
        for (int i = 0; i < weapons.Count; i++)
        {
            if (weapons[i].activeSelf)
            {
                weapons[i].transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(i).GetComponent<AudioSource>().enabled = false;
                weaponActive = i;
            }
        }
        animationDie = true;
        if (isTNT == false)
        {
            if (isEatingByZombie == false)
            {
                StartCoroutine("trowFloorBlood");
            }
        }
        // Non-Security characters end at life 0 and are destroyed 30 seconds later unless eaten.
        // Security clones are held at life 1 with regeneration stopped, and the guard-lost message
        // is shown.
        if (transform.name != "Security_1(Clone)" & transform.name != "Security_2(Clone)" & transform.name != "Security_3(Clone)" & transform.name != "Security_4(Clone)" & transform.name != "Security_5(Clone)")
        {
            life = 0;
            if (isEatingByZombie == false)
            {
                StartCoroutine("DeleteMob", gameObject);
            }
        }
        else
        {
            StartCoroutine("CompleteMission");
            life = 1;
            regen = false;
            StopCoroutine("regenerationHealth");
            
        }
        navMeshAgent.enabled = false;

        // setTarget(null) hands back a TargetPoint if one was held.
        setTarget(null);

        // Any cart still under aim is detached and dropped.
        if (aim.childCount > 0)
        {
            cart = aim.GetChild(0).gameObject;
            aim.GetChild(0).parent = null;
            cart.GetComponent<ForCart>().enabled = true;
            cart.GetComponent<ForCart>().DropCart();
        }

        // A float from 0 to 100, used only by the two ordinary-character loot branches.
        float lootRoll = UnityEngine.Random.Range(0f, 100f);
        if (isEatingByZombie == false)
        {
            // Wild characters always drop money: an int from 300 to 499 times HeroLucky, so 400
            // with luck 1.5 gives 600. Loot sits at height 15.6 in scene 6 and 0.1 elsewhere.
            if (transform.name.Substring(0, 4) == "Wild")
            {
                if (scene == 6)
                {
                    GameObject loot = GameObjectPool.Spawn(ammoFromBots[ammoFromBots.Count - 1], new Vector3(transform.position.x, 15.6f, transform.position.z), ammoFromBots[ammoFromBots.Count - 1].transform.rotation);
                    loot.transform.GetChild(0).GetComponent<ForAmmoAndHealth>().money = (int)(UnityEngine.Random.Range(300, 500) * PlayerPrefs.GetFloat("HeroLucky"));
                }
                else
                {
                    GameObject loot = GameObjectPool.Spawn(ammoFromBots[ammoFromBots.Count - 1], new Vector3(transform.position.x, 0.1f, transform.position.z), ammoFromBots[ammoFromBots.Count - 1].transform.rotation);
                    loot.transform.GetChild(0).GetComponent<ForAmmoAndHealth>().money = (int)(UnityEngine.Random.Range(300, 500) * PlayerPrefs.GetFloat("HeroLucky"));
                }
            }
            else if (transform.name.Substring(0, 4) == "Boss")
            {
                if (scene == 6)
                {
                    GameObject loot = GameObjectPool.Spawn(ammoFromBots[ammoFromBots.Count - 1], new Vector3(transform.position.x, 15.6f, transform.position.z), ammoFromBots[ammoFromBots.Count - 1].transform.rotation);
                    // Boss money is numberBoss * 500 * HeroLucky, e.g. numberBoss 3 with luck 1
                    // gives 1500.
                    loot.transform.GetChild(0).GetComponent<ForAmmoAndHealth>().money = (int)(numberBoss * 500 * PlayerPrefs.GetFloat("HeroLucky"));
                }
                else
                {
                    GameObject loot = GameObjectPool.Spawn(ammoFromBots[ammoFromBots.Count - 1], new Vector3(transform.position.x, 0.1f, transform.position.z), ammoFromBots[ammoFromBots.Count - 1].transform.rotation);
                    loot.transform.GetChild(0).GetComponent<ForAmmoAndHealth>().money = (int)(numberBoss * 500 * PlayerPrefs.GetFloat("HeroLucky"));
                }
            }
            else if (PlayerPrefs.GetInt("Money") > 500)
            {
                // Players with more than 500 money get a random ammoFromBots entry with a chance
                // of 10 * HeroLucky percent, e.g. 20% at luck 2.
                if (lootRoll < 10 * PlayerPrefs.GetFloat("HeroLucky"))
                {
                    if (scene == 6)
                    {
                        GameObjectPool.Spawn(ammoFromBots[UnityEngine.Random.Range(0, ammoFromBots.Count)], new Vector3(transform.position.x, 15.6f, transform.position.z), ammoFromBots[UnityEngine.Random.Range(0, ammoFromBots.Count)].transform.rotation);
                    }
                    else
                    {
                        GameObjectPool.Spawn(ammoFromBots[UnityEngine.Random.Range(0, ammoFromBots.Count)], new Vector3(transform.position.x, 0.1f, transform.position.z), ammoFromBots[UnityEngine.Random.Range(0, ammoFromBots.Count)].transform.rotation);
                    }
                }
            }
            else
            {
                // Poorer players get money half of the time: an int from 33 to 65 times HeroLucky.
                if (lootRoll < 50)
                {
                    if (scene == 6)
                    {
                        GameObject loot = GameObjectPool.Spawn(ammoFromBots[ammoFromBots.Count - 1], new Vector3(transform.position.x, 15.6f, transform.position.z), ammoFromBots[ammoFromBots.Count - 1].transform.rotation);
                        loot.transform.GetChild(0).GetComponent<ForAmmoAndHealth>().money = (int)(UnityEngine.Random.Range(33, 66) * PlayerPrefs.GetFloat("HeroLucky"));
                    }
                    else
                    {
                        GameObject loot = GameObjectPool.Spawn(ammoFromBots[ammoFromBots.Count - 1], new Vector3(transform.position.x, 0.1f, transform.position.z), ammoFromBots[ammoFromBots.Count - 1].transform.rotation);
                        loot.transform.GetChild(0).GetComponent<ForAmmoAndHealth>().money = (int)(UnityEngine.Random.Range(33, 66) * PlayerPrefs.GetFloat("HeroLucky"));
                    }
                }
            }
            // A TNT carrier explodes: the explosion effect and gore parts spawn (the parts are
            // unspawned after 30 seconds), the body renderers hide and the TNT object is switched
            // off.
            if (isTNT == true)
            {
                GameObjectPool.Spawn(tntExplosion, transform.position, tntExplosion.transform.rotation);
                if (PlayerPrefs.GetString("Blood") == "red")
                {
                    StartCoroutine("DeleteHeadParts", GameObjectPool.Spawn(tntParts, transform.position, transform.rotation));
                }
                else if (PlayerPrefs.GetString("Blood") == "green")
                {
                    StartCoroutine("DeleteHeadParts", GameObjectPool.Spawn(tntPartsGreen, transform.position, transform.rotation));
                }
                for (int i = 0; i < personParts.Count; i++)
                {
                    personParts[i].GetComponent<SkinnedMeshRenderer>().enabled = false;
                }
                tnt.SetActive(false);
            }
            else
            {
                // Ordinary shoppers are replaced through StartNewBot, keeping the same weapon
                // index.
                if (transform.name.Substring(0, 4) != "Wild" & transform.name.Substring(0, 4) != "Boss" & transform.name.Substring(0, 3) != "Sec" & transform.name.Substring(0, 4) != "Bomb")
                {
                    StartCoroutine("StartNewBot", weaponActive);
                }
                else
                {
                    if (transform.name.Substring(0, 4) == "Wild")
                    {
                        // The Wild character leaves the shared list and silences itself; when more
                        // than two remain, each remaining AudioSource restarts, the first at full
                        // volume.
                        levelController.wildPersonsOnLevel.Remove(transform.gameObject);
                        transform.GetComponent<AudioSource>().enabled = false;
                        if (levelController.wildPersonsOnLevel.Count > 2)
                        {
                            for (int i = 0; i < levelController.wildPersonsOnLevel.Count; i++)
                            {
                                levelController.wildPersonsOnLevel[i].GetComponent<AudioSource>().Play();
                                if (i == 0)
                                {
                                    levelController.wildPersonsOnLevel[i].GetComponent<AudioSource>().volume = 1;
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // A zombie victim gets none of the above and starts the zombie change instead.
            StartCoroutine("TransformToZombie");
        }
    }

    /// <summary>
    /// After 5 seconds the body receives its own copies of the dissolve templates, carrying its
    /// current textures, so the shared template materials are left untouched and each body fades on
    /// its own. Setting isTransformToZombie starts the fade in Update.
    /// </summary>
    private IEnumerator TransformToZombie()
    {
        yield return new WaitForSeconds(5);
        if(forEatingBrain != null)
        {
            forEatingBrain.enabled = false;
        }
        tempZombiesDisHead = new Material(zombieDisHead);
        tempZombiesDisOther = new Material(zombieDisOther);
        tempZombiesDisHead.mainTexture = personPartHead.GetComponent<SkinnedMeshRenderer>().material.mainTexture;
        tempZombiesDisOther.mainTexture = personPartBody.GetComponent<SkinnedMeshRenderer>().material.mainTexture;
        for (int i = 0; i < personParts.Count; i++)
        {
            personParts[i].GetComponent<SkinnedMeshRenderer>().material = tempZombiesDisOther;
        }
        personPartHead.GetComponent<SkinnedMeshRenderer>().material = tempZombiesDisHead;
        isTransformToZombie = true;
    }


    /// <summary>
    /// Unspawns an effect object 30 seconds after it was spawned.
    /// </summary>
    private IEnumerator DeleteHeadParts(GameObject obj)
    {
        yield return new WaitForSeconds(30);
        GameObjectPool.Unspawn(obj);
    }

    /// <summary>
    /// On the next frame a gore burst spawns at the parent of shootHit, and every child of this
    /// character is hidden.
    /// </summary>
    private IEnumerator bloodExplosion(GameObject shootHit)
    {
        yield return null;
        if (PlayerPrefs.GetString("Blood") == "red")
        {
            StartCoroutine("DeleteHeadParts", GameObjectPool.Spawn(bigParts, shootHit.transform.parent.position, Quaternion.identity));
        }
        else if (PlayerPrefs.GetString("Blood") == "green")
        {
            StartCoroutine("DeleteHeadParts", GameObjectPool.Spawn(bigPartsGreen, shootHit.transform.parent.position, Quaternion.identity));
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Respawns a fallen shopper as a fresh prefab of the same kind at startSpawnPoint.
    /// </summary>
    private IEnumerator StartNewBot(int weaponIndex)
    {

        // Random.Range with float bounds, so the delay is anywhere from 1 to 9 seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 9f));
        GameObject Newperson = null;

      
        // Prefab index 0 to 3 is picked by the exact clone name of the fallen character.
        if (transform.name == "Man(Clone)")
        {
            Newperson = Instantiate(levelController.newCharacter[0], levelController.startSpawnPoint.transform.position, levelController.startSpawnPoint.transform.rotation);
        }
        else if (transform.name == "Woman(Clone)")
        {
            Newperson = Instantiate(levelController.newCharacter[1], levelController.startSpawnPoint.transform.position, levelController.startSpawnPoint.transform.rotation);
        }
        else if (transform.name == "FatMan(Clone)")
        {
            Newperson = Instantiate(levelController.newCharacter[2], levelController.startSpawnPoint.transform.position, levelController.startSpawnPoint.transform.rotation);
        }
        else if (transform.name == "FatWoman(Clone)")
        {
            Newperson = Instantiate(levelController.newCharacter[3], levelController.startSpawnPoint.transform.position, levelController.startSpawnPoint.transform.rotation);
        }
        
        // The replacement carries the same weapon: its child and its weapons entry at that index
        // are switched on.
        Newperson.transform.GetChild(weaponIndex).gameObject.SetActive(true);
        Newperson.GetComponent<BasePersonController>().weapons[weaponIndex].gameObject.SetActive(true);

        // Claims the first free avoidance slot, using the same encoding that Die decodes to free
        // it.
        if (Newperson.name == "FatMan(Clone)" || Newperson.name == "FatWoman(Clone)")
        {
            for (int i = 0; i < levelController.FatPersons.Count; i++)
            {
                if (levelController.FatPersons[i] == false)
                {
                    Newperson.GetComponent<NavMeshAgent>().avoidancePriority = i + 1;
                    levelController.FatPersons[i] = true;
                    break;
                }
            }
        }
        else if (Newperson.name == "Man(Clone)" || Newperson.name == "Woman(Clone)")
        {
            for (int i = 0; i < levelController.NotFatPersons.Count; i++)
            {
                if (levelController.NotFatPersons[i] == false)
                {
                    Newperson.GetComponent<NavMeshAgent>().avoidancePriority = i + (levelController.countBots + 1);
                    levelController.NotFatPersons[i] = true;
                    break;
                }
            }
        }
        // Body part colours are reset to white on the new character.
        for (int i = 0; i < Newperson.GetComponent<BasePersonController>().personParts.Count; i++)
        {
            Newperson.GetComponent<BasePersonController>().personParts[i].GetComponent<SkinnedMeshRenderer>().material.color = Color.white;
        }

    }

    /// <summary>
    /// Destroys the corpse 30 seconds after death.
    /// </summary>
    private IEnumerator DeleteMob(GameObject obj)
    {
        yield return new WaitForSeconds(30);
        Destroy(obj);
        obj.GetComponent<BasePersonController>().life = 100;
    }

    /// <summary>
    /// New wandering goal. Non-Wild characters take a point from LevelController through setTarget;
    /// Wild characters take their front waypoint, and with none left they leave the Wild list and
    /// are destroyed, which Unity carries out at the end of the frame, so the calling code still
    /// finishes this frame.
    /// </summary>
    public void generateRandTarget()
    {
        if (transform.name.Substring(0, 4) != "Wild")
        {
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
                target = waypoints[0].gameObject;
                if (navMeshAgent.enabled)
                {
                    navMeshAgent.destination = target.transform.position;
                }
            }
            else
            {
                levelController.wildPersonsOnLevel.Remove(transform.gameObject);
                Destroy(gameObject);

            }
        }



    }

    /// <summary>
    /// Takes a checkout point from LevelController and sends the agent there.
    /// </summary>
    protected void generateCassTarget()
    {
        setTarget(levelController.generateCassPoint());
        if (navMeshAgent.enabled)
        {
            navMeshAgent.destination = target.transform.position;
        }
    }

    /// <summary>
    /// Applies the material LevelController gives for this person type to all parts except Cap and
    /// Glasses. Virtual so subclasses can supply their own look.
    /// </summary>
    protected virtual void generateTexture()
    {
        texture = levelController.generateTexture(person);
        for (int i = 0; i < personParts.Count; i++)
        {
            if (personParts[i].name != "Cap" & personParts[i].name != "Glasses")
            {
                personParts[i].GetComponent<Renderer>().material = texture;
            }
        }

    }
    /// <summary>
    /// Hides the cap by default; virtual so subclasses can show one.
    /// </summary>
    protected virtual void generateCap()
    {
        personPartCap.SetActive(false);
    }

    /// <summary>
    /// Hides the glasses.
    /// </summary>
    protected void generateGlasses()
    {

        personPartGlasses.SetActive(false);

    }

    /// <summary>
    /// Any TargetPoint replaced through here is handed back with addTargetPoint, so LevelController
    /// can give it to someone else; writing target directly skips this.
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
    /// First step of getting up after a fall: after 1 second the cart animation flag clears and
    /// navigation is turned off before the stand-up starts.
    /// </summary>
    private IEnumerator WakeUpingBot(GameObject obj)
    {
        yield return new WaitForSeconds(1.0f);
        obj.GetComponent<Animator>().SetBool("isCart", false);
        obj.GetComponent<NavMeshAgent>().enabled = false;
        StartCoroutine("WakeUpingBot2", obj);
    }

    /// <summary>
    /// Waits 1.2 to 2.4 seconds (Wild: 2), then plays the stand-up animation with culling off so it
    /// runs even off screen.
    /// </summary>
    private IEnumerator WakeUpingBot2(GameObject obj)
    {
        if (obj.name.Substring(0, 4) != "Wild")
        {
            randomSlip = UnityEngine.Random.Range(1.2f, 2.4f);
        }
        else
        {
            randomSlip = 2f;
        }
        yield return new WaitForSeconds(randomSlip);
        obj.GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
        obj.GetComponent<Animator>().SetBool("GetUpFromBack", true);
        obj.GetComponent<Animator>().SetBool("isSlip", false);
        StartCoroutine("WakeUpingBot3", obj);
    }
    /// <summary>
    /// One second later the character is restored: blood track detached, new target, navigation,
    /// weapons, body collider and state flags back on. For Wild characters, when this controller's
    /// life is above 0, every Wild character not in water also gets its agent and controller
    /// enabled.
    /// </summary>
    private IEnumerator WakeUpingBot3(GameObject obj)
    {
        yield return new WaitForSeconds(1.0f);
        if (obj.GetComponent<BasePersonController>().isBloodTrackBody && obj.GetComponent<BasePersonController>().forBloodTrack.transform.childCount > 0)
        {
            obj.GetComponent<BasePersonController>().forBloodTrack.transform.GetChild(0).transform.parent = null;
        }
        obj.GetComponent<BasePersonController>().generateRandTarget();
        obj.GetComponent<Animator>().SetBool("GetUpFromBack", false);
        obj.GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
        obj.GetComponent<Animator>().SetBool("isWalk", true);
        obj.GetComponent<NavMeshAgent>().enabled = true;
        for (int i = 0; i < obj.GetComponent<BasePersonController>().weapons.Count; i++)
        {
            if (obj.GetComponent<BasePersonController>().weapons[i].activeSelf)
            {
                obj.transform.GetChild(i).gameObject.SetActive(true);
                obj.GetComponent<BasePersonController>().weapons[i].transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        obj.GetComponent<BasePersonController>().personPartBody.GetComponent<CapsuleCollider>().enabled = true;
        obj.GetComponent<BasePersonController>().onFloar = false;
        obj.GetComponent<BasePersonController>().isBloodTrackBody = false;
        obj.GetComponent<BasePersonController>().isWater = false;
        obj.GetComponent<BasePersonController>().enabled = true;
        if (obj.name.Substring(0, 4) == "Wild" & life > 0)
        {
            for (int i = 0; i < obj.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel.Count; i++)
            {
                if (!obj.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel[i].GetComponent<BasePersonController>().isWater)
                {
                    obj.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel[i].GetComponent<NavMeshAgent>().enabled = true;
                    obj.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel[i].GetComponent<BasePersonController>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Second getting-up route: waits 2.5 to 5 seconds (Wild: 3), plays the stand-up animation,
    /// freezes the Rigidbody and turns the child capsule colliders back on before EnableNavMesh.
    /// </summary>
    private IEnumerator GetUp(GameObject obj)
    {
        if (obj.name.Substring(0, 4) != "Wild")
        {
            randomSlip = UnityEngine.Random.Range(2.5f, 5f);
        }
        else
        {
            randomSlip = 3f;
        }
        yield return new WaitForSeconds(randomSlip);
        obj.GetComponent<Animator>().SetBool("isCart", false);
        obj.GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
        obj.GetComponent<Animator>().SetBool("GetUpFromBack", true);
        obj.GetComponent<Rigidbody>().isKinematic = true;
        obj.GetComponent<Rigidbody>().useGravity = false;

        for (int i = 0; i < obj.transform.childCount; i++)
        {
            if (obj.transform.GetChild(i).GetComponent<CapsuleCollider>())
            {
                obj.transform.GetChild(i).GetComponent<CapsuleCollider>().enabled = true;
            }
        }
        StartCoroutine("EnableNavMesh", obj);
    }

    /// <summary>
    /// One second later the stand-up flag clears and StartNavMesh follows.
    /// </summary>
    private IEnumerator EnableNavMesh(GameObject obj)
    {
        yield return new WaitForSeconds(1.0f);
        obj.GetComponent<Animator>().SetBool("GetUpFromBack", false);
        obj.GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
        StartCoroutine("StartNavMesh", obj);
    }
    /// <summary>
    /// Half a second later the character walks again: controller and agent on, layer 9, weapons
    /// shown, getDawn, isExploid and isOnBack cleared, isWeaponShoot set. Wild characters that are
    /// not down also get their agent and controller enabled.
    /// </summary>
    private IEnumerator StartNavMesh(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        obj.GetComponent<BasePersonController>().enabled = true;
        if (obj.name.Substring(0, 4) == "Wild" & life > 0)
        {
            for (int i = 0; i < obj.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel.Count; i++)
            {
                if (!obj.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel[i].GetComponent<BasePersonController>().getDawn)
                {
                    obj.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel[i].GetComponent<NavMeshAgent>().enabled = true;
                    obj.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel[i].GetComponent<BasePersonController>().enabled = true;
                }
            }
        }
        obj.GetComponent<NavMeshAgent>().enabled = true;
        obj.layer = 9;
        obj.GetComponent<Animator>().SetBool("isWalk", true);
        // The speed depends on this controller's name: 1.55 for non-Wild, 3 for Wild.
        if (transform.name.Substring(0, 4) != "Wild")
        {
            obj.GetComponent<NavMeshAgent>().speed = 1.55f;
        }
        else
        {
            obj.GetComponent<NavMeshAgent>().speed = 3f;
        }

        for (int i = 0; i < obj.GetComponent<BasePersonController>().weapons.Count; i++)
        {
            if (obj.GetComponent<BasePersonController>().weapons[i].activeSelf)
            {
                obj.transform.GetChild(i).gameObject.SetActive(true);
            }
        }

        if (obj.GetComponent<BasePersonController>())
        {
            obj.GetComponent<BasePersonController>().isWeaponShoot = true;
            obj.GetComponent<BasePersonController>().getDawn = false;
            obj.GetComponent<BasePersonController>().isExploid = false;
            obj.GetComponent<BasePersonController>().isOnBack = false;
        }
    }

    /// <summary>
    /// After reloadTime, refills the first active weapon's Shooting magazine from its reserve and
    /// clears isReload.
    /// </summary>
    private IEnumerator Reload(float reloadTime)
    {
        yield return new WaitForSeconds(reloadTime);

        for (int i = 0; i < weapons.Count; i++)
        {
            if (weapons[i].activeSelf)
            {
                // A full magazine when the reserve covers it: ammoInWeapon 6 and allAmmo 20 give
                // curAmmo 6 and allAmmo 14.
                if (transform.GetChild(i).GetComponent<Shooting>().allAmmo >= transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon)
                {
                    transform.GetChild(i).GetComponent<Shooting>().curAmmo = transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon;
                    transform.GetChild(i).GetComponent<Shooting>().allAmmo -= transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon;
                }
                else if (transform.GetChild(i).GetComponent<Shooting>().allAmmo < transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon & transform.GetChild(i).GetComponent<Shooting>().allAmmo > 0)
                {
                    // Otherwise whatever remains goes in: allAmmo 4 gives curAmmo 4 and allAmmo 0.
                    // With an empty reserve curAmmo is left as it was.
                    transform.GetChild(i).GetComponent<Shooting>().curAmmo = transform.GetChild(i).GetComponent<Shooting>().allAmmo;
                    transform.GetChild(i).GetComponent<Shooting>().allAmmo = 0;
                }
                // isReload clears whether or not any ammo was added.
                transform.GetChild(i).GetComponent<Shooting>().isReload = false;
                break;
            }
        }
    }
}
