/*
 * Drives an armed crowd member: a NavMeshAgent walks it between target points handed out by the
 * LevelController, and it chases and shoots when its target is the player or another person.
 * Update is the hub, advancing burn damage, target timers and on-screen bookkeeping, then choosing
 * behaviour from the target's tag unless getDawn is set. Die, the blood coroutines and the get-up
 * chains share state with Update through public flags such as life, isFire, isWeaponShoot and
 * isStartShoot. Start must run first, since it fetches the agent, Animator and Shadow child that
 * Update uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class WildPerson : MonoBehaviour
{
    /// <summary>
    /// Set by Die; Update calls Die only while this is false, so the death sequence runs once even
    /// though life stays at or below zero.
    /// </summary>
    public bool animationDie;

    /// <summary>
    /// An index here is looked up as the child with the same index by Start, Reload and the get-up
    /// coroutines, so the weapon objects need to be the leading children in this order.
    /// </summary>
    public List<GameObject> weapons = new List<GameObject>();
    /// <summary>
    /// trowFloorBlood picks one random index and uses it for both lists, so floorBloodGreen needs
    /// at least as many entries as floorBlood.
    /// </summary>
    public List<GameObject> floorBlood = new List<GameObject>();
    public List<GameObject> floorBloodGreen = new List<GameObject>();
    /// <summary>
    /// Overwritten in Awake by the LevelController found on the object named LEVEL_CONTROLLER.
    /// </summary>
    public LevelController levelController;
    [HideInInspector]
    protected NavMeshAgent navMeshAgent;
    [HideInInspector]
    protected Animator animator;
    [HideInInspector]
    protected GameObject weapoin;

    /// <summary>
    /// Update branches on this object's tag: TargetPoint, Player, Untagged (another person carrying
    /// BasePersonController) and NoCart are handled.
    /// </summary>
    [SerializeField] public GameObject target;

    [HideInInspector]
    protected Texture2D texture;
    [HideInInspector]
    protected bool walk;
    /// <summary>
    /// Set only by Die and read through isDie; once true, Update skips the blood trail and all
    /// tag-based movement and shooting.
    /// </summary>
    protected bool die;

    public bool isExploid;
    /// <summary>
    /// Set in the Player and Untagged branches of Update and cleared when the person dies, loses
    /// its target or the target leaves range.
    /// </summary>
    public bool isWeaponShoot;

    /// <summary>
    /// Drained by 0.1 per frame while isFire is set; at zero or below Update disables the
    /// NavMeshAgent and calls Die.
    /// </summary>
    public float life = 100;
    public List<GameObject> forFire = new List<GameObject>();
    public List<GameObject> fireOnPerson = new List<GameObject>();
    public GameObject personPartHead;
    public GameObject personPartBody;
    public GameObject personPartCap;
    public GameObject personPartGlasses;
    public GameObject personPartArm;
    public GameObject personPartFoots;
    public bool isHeadShot;
    public GameObject shadow;
    private int rnd;
    public GameObject head;
    public GameObject body;
    private float distance;
    /// <summary>
    /// Flips after each blood print so that successive prints alternate between the two sideways
    /// offsets.
    /// </summary>
    private string leftOrRight = "left";
    public bool isNewPerson;
    public bool intoCasses;

    /// <summary>
    /// Lets the person chase and shoot the player even when the player is not in a cart; Update
    /// clears it when the target is neither the player nor a person.
    /// </summary>
    public bool isEnemyAttack;
    /// <summary>
    /// StartNavMesh clears this on the object it stands back up.
    /// </summary>
    public bool getDawn;
    /// <summary>
    /// Guards enemyOnScreen so this object is added once per entry into the camera view.
    /// </summary>
    private bool onScreen;
    /// <summary>
    /// Seconds spent on a player or person who is not in a cart; above 115 both sides give up and
    /// pick new points.
    /// </summary>
    private float timeTarget = 0f;
    /// <summary>
    /// Seconds spent on a target who is in a cart; any positive value sets isStartShoot, which
    /// allows shooting at carting targets.
    /// </summary>
    private float timeToShoot;
    /// <summary>
    /// isFire is set for five seconds by DeactiveFire and drives the burn damage and darkening in
    /// Update.
    /// </summary>
    public bool isStartShoot, isFire;
    public GameObject bloodOnFloor;
    public GameObject coin;
    public bool isWater;
    public bool isBloodStep;
    public GameObject bloodStep;
    public GameObject bloodStepGreen;
    /// <summary>
    /// Position of the last blood print; a new one is laid only after moving more than 0.5 units
    /// (squared distance 0.25) from here.
    /// </summary>
    private Vector3 bloodStepPosition;
    public bool inTargetList;
    public GameObject smoke;
    public bool inSmoke;

    public bool isBloodTrack;
    public GameObject forWheel1, forWheel2, forWheel3, forWheel4, wheel, wheel_green, forBloodTrack;

    public bool isBloodTrackBody;
    public GameObject bloodTrackBody, bloodTrackBody_green;
    public Transform centerOfMass;
    public bool isOnBack;
    public bool onFloar;

    /// <summary>
    /// Opacity of the next blood print; each print lowers it by 0.1 and prints stop once it falls
    /// below 0, so from 1 the trail fades out after about ten prints.
    /// </summary>
    public float alphaStep = 1f;
    public GameObject audioForLevel;

    public AudioClip death;
    /// <summary>
    /// Shared by WakeUpingBot2 and GetUp as the random wait before their next step; each start
    /// overwrites it.
    /// </summary>
    private float randomSlip;
    public GameObject headParts, headPartsGreen, bigParts, bigPartsGreen;
    public bool isHitSound;

    /// <summary>
    /// Counts the target points this person has reached.
    /// </summary>
    public int count;

    public AudioClip headShot, bodyShot;
    /// <summary>
    /// Start removes the ammo prefabs of the listed weapons that do not match the active weapon,
    /// and Die draws its drops from what remains.
    /// </summary>
    public List<GameObject> ammoFromBots = new List<GameObject>();
    private Camera cam;

    public GameObject revolver, riffle, thompson, autogun, gattling, launcher;
    /// <summary>
    /// Per-frame darkening step for burning body parts; Update subtracts a tenth of it above 30
    /// life and all of it at 30 or below.
    /// </summary>
    public float speedFire = 0.00082f;

    /// <summary>
    /// The material colour of personParts[0] stands for the burn level of the whole body in Update
    /// and Die.
    /// </summary>
    public List<GameObject> personParts = new List<GameObject>();
    public List<AudioClip> hits = new List<AudioClip>();
    public List<AudioClip> takingItem = new List<AudioClip>();
    public List<AudioClip> footSteps = new List<AudioClip>();
    /// <summary>
    /// Blocks a new SetStep while one is waiting, so footsteps play at most once per 0.3 seconds.
    /// </summary>
    private bool isStepSound = true;
    private bool isLookTarget = true;
    public int countToDo;
    private SphereCollider sphereCol;

    void Awake()
    {
        // GameObject.Find returns null when no object has that exact name, and GetComponent on
        // null throws, so the scene needs an object named LEVEL_CONTROLLER with a LevelController.
        levelController = GameObject.Find("LEVEL_CONTROLLER").GetComponent<LevelController>();
        cam = Camera.main;

        // The int overload of Random.Range excludes 100, so percent is 0 to 99: 0–50 (51 values)
        // gives 3, 51–89 (39 values) gives 2 and 90–99 (10 values) gives 1, about 51%, 39% and
        // 10%.
        float percent = UnityEngine.Random.Range(0, 100);

        if (percent >= 0 & percent <= 50)
            countToDo = 3;
        else if (percent > 50 & percent < 90)
            countToDo = 2;
        else if (percent >= 90)
            countToDo = 1;

    }



    protected virtual void Start()
    {

        // Rigidbody.centerOfMass is in this body's local space, while localPosition is relative to
        // centerOfMass's parent, so the two agree when centerOfMass is a direct child.
        transform.GetComponent<Rigidbody>().centerOfMass = centerOfMass.localPosition;
        navMeshAgent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        // Requires a child named Shadow; Die hides it.
        shadow = transform.Find("Shadow").gameObject;

        // Unless flagged as new, the person is placed on a point from the LevelController:
        // setTarget takes one point, generateRandTarget hands it back through setTarget and takes
        // another, and the transform is moved onto that second point.
        if (!isNewPerson)
        {
            setTarget(levelController.generateTargetPoint());
            generateRandTarget();
            transform.position = target.transform.position;
            isNewPerson = false;
        }

        // walk starts false and life above 0, so this call takes effect: the animator's isWalk is
        // set and the agent speed becomes 2.
        setWalk(true);
        // A first print is laid at the spawn position at full opacity, and the next one goes on
        // the other side once the person has moved 0.5 units.
        if (isBloodStep)
        {
            if (PlayerPrefs.GetString("Blood") == "red")
            {
                GameObject newStep = GameObjectPool.Spawn(bloodStep, transform.position, transform.rotation);
                newStep.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
            }
            if (PlayerPrefs.GetString("Blood") == "green")
            {
                GameObject newStepGreen = GameObjectPool.Spawn(bloodStepGreen, transform.position, transform.rotation);
                newStepGreen.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
            }
            alphaStep -= 0.1f;
            bloodStepPosition = transform.position;
            leftOrRight = "right";
        }

        // Finds the first active child among the first weapons.Count children, which assumes the
        // weapon objects are the leading children in the same order as the weapons list. If none
        // is active, weaponActive stays 0 and the first weapon's name decides the ammo drops.
        int weaponActive = 0;
        for (int i = 0; i < weapons.Count; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                weaponActive = i;
                break;
            }
        }

        // Each check removes one prefab unless the active weapon has that exact name; for a
        // Thompson carrier, revolver, riffle, autogun, gattling and launcher are removed and
        // thompson stays. List.Remove just returns false for an item not in the list.
        if (weapons[weaponActive].name != "Revolver")
            ammoFromBots.Remove(revolver);

        if (weapons[weaponActive].name != "Rifle")
            ammoFromBots.Remove(riffle);
        if (weapons[weaponActive].name != "Thompson")
            ammoFromBots.Remove(thompson);
        if (weapons[weaponActive].name != "Autogun")
            ammoFromBots.Remove(autogun);
        if (weapons[weaponActive].name != "Machinegun")
            ammoFromBots.Remove(gattling);
        if (weapons[weaponActive].name != "Launcher")
            ammoFromBots.Remove(launcher);


    }
    /// <summary>
    /// Marks the person as burning for five seconds and attaches a random fire effect as a child,
    /// 0.05 above the origin at 1.5 scale.
    /// </summary>
    IEnumerator DeactiveFire()
    {
        isFire = true;

        GameObject fire = GameObjectPool.Spawn(fireOnPerson[Random.Range(0, fireOnPerson.Count)], transform.position, Quaternion.Euler(-90, 0, 0));
        fire.transform.parent = transform;
        fire.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        fire.transform.localPosition = new Vector3(0, 0.05F, 0);
        fire.transform.localRotation = Quaternion.Euler(-90, 0, 0);

        yield return new WaitForSeconds(5);
        isFire = false;


    }



    void OnTriggerEnter(Collider other)
    {
    }

    /// <summary>
    /// Waits 0.3 s, then plays a random footstep at the person's position through InstMusic;
    /// isStepSound keeps only one of these pending.
    /// </summary>
    IEnumerator SetStep()
    {
        isStepSound = false;
        yield return new WaitForSeconds(0.3f);
        InstMusic(footSteps[UnityEngine.Random.Range(0, footSteps.Count)]);
        isStepSound = true;



    }
    protected void Update()
    {


        // Reads the animator's isWalk flag rather than the walk field, so footsteps follow the
        // animation state.
        if (animator.GetBool("isWalk") == true & isStepSound == true)
            StartCoroutine("SetStep");

        if (isFire)
        {
            // Per frame, not per second: a five-second DeactiveFire at 60 frames per second costs
            // about 300 × 0.1 = 30 life.
            life -= 0.1f;

            // Darkening continues while the first part's red channel is above 0.4, or above 0.2
            // once life is gone, so a body that keeps burning after death ends darker.
            if (personParts[0].GetComponent<SkinnedMeshRenderer>().material.color.r > 0.4f || (life <= 0 & personParts[0].GetComponent<SkinnedMeshRenderer>().material.color.r > 0.2f))
            {
                for (int i = 0; i < personParts.Count; i++)
                {
                    // At 30 life or less each channel drops by speedFire per frame, otherwise by a
                    // tenth of it; with 0.00082, lowering red by 0.6 takes about 730 frames at the
                    // fast rate. Alpha stays 1.
                    if (life <= 30f)
                        personParts[i].GetComponent<SkinnedMeshRenderer>().material.color = new Color(personParts[i].GetComponent<SkinnedMeshRenderer>().material.color.r - 1 * speedFire, personParts[i].GetComponent<SkinnedMeshRenderer>().material.color.g - 1 * speedFire, personParts[i].GetComponent<SkinnedMeshRenderer>().material.color.b - 1 * speedFire, 1);
                    else
                        personParts[i].GetComponent<SkinnedMeshRenderer>().material.color = new Color(personParts[i].GetComponent<SkinnedMeshRenderer>().material.color.r - 0.1f * speedFire, personParts[i].GetComponent<SkinnedMeshRenderer>().material.color.g - 0.1f * speedFire, personParts[i].GetComponent<SkinnedMeshRenderer>().material.color.b - 0.1f * speedFire, 1);

                }
            }
        }


        if (target != null)
        {
            // A NoCart target is swapped at once for a new point.
            if (target.CompareTag("NoCart"))
            {
                generateRandTarget();
            }
            else if (target.CompareTag("Player"))
            {
                // The player counts toward timeTarget while out of a cart and toward timeToShoot
                // while in one.
                if (!target.GetComponent<PlayerController>().isCart)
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
                // Untagged targets are expected to carry BasePersonController; isCarting plays the
                // same role as the player's isCart.
                if (!target.GetComponent<BasePersonController>().isCarting)
                {
                    timeTarget += Time.deltaTime;
                }
                else
                {
                    timeToShoot += Time.deltaTime;
                }
            }
            else if (timeTarget != 0 || timeToShoot != 0 || isStartShoot)
            {
                timeTarget = 0;
                timeToShoot = 0;
                isStartShoot = false;
            }
            // After more than 115 s on a target not in a cart, a person target is sent wandering
            // with its own timeTarget reset, and this person picks a new point too.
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

            // Once any time is logged on a carting target, isStartShoot stays true until the
            // target changes to a tag not handled above.
            if (timeToShoot > 0)
            {
                isStartShoot = true;
            }
        }

        // Viewport coordinates run from 0 to 1 across the camera view, so both values inside that
        // range means the person is visible.
        float xPosition = cam.WorldToViewportPoint(transform.position).x;
        float yPosition = cam.WorldToViewportPoint(transform.position).y;

        // Added once on entering the view while alive; the else branch removes it every frame
        // while off-screen or dead, and List.Remove on an absent item does nothing.
        if ((xPosition <= 1 & xPosition >= 0 & yPosition <= 1 & yPosition >= 0) & onScreen == false & life > 0)
        {
            onScreen = true;
            levelController.enemyOnScreen.Add(transform.gameObject);
        }
        else if (xPosition > 1 || xPosition < 0 || yPosition > 1 || yPosition < 0 || life <= 0)
        {
            onScreen = false;
            levelController.enemyOnScreen.Remove(transform.gameObject);
        }
        // Stops the agent and shooting as soon as life runs out, even while getDawn holds back the
        // call to Die below.
        if (life <= 0)
        {
            navMeshAgent.enabled = false;
            isWeaponShoot = false;
        }


        // Everything in this block is skipped while getDawn is set, including the death check.
        if (!getDawn)
        {
            // With a TargetPoint or any other non-person target the attack flags are cleared;
            // isWeaponShoot is cleared whichever way the inner test goes.
            if (target != null && !target.CompareTag("Untagged") & !target.CompareTag("Player"))
            {
                if (isEnemyAttack || isWeaponShoot)
                    isEnemyAttack = false;
                isWeaponShoot = false;

            }

            // A missing target is replaced with a new point from the LevelController.
            if (target == null)
            {
                setWalk(true);
                setTarget(levelController.generateTargetPoint());
            }
            if (target != null)
                distance = (transform.position - target.transform.position).sqrMagnitude;
            // A person target that has died is dropped for a new point.
            if (target != null && target.CompareTag("Untagged") && target.GetComponent<BasePersonController>().life <= 0)
            {
                setWalk(true);
                isWeaponShoot = false;
                generateRandTarget();
            }

            // animationDie makes this a single call.
            if (life <= 0 & !animationDie)
            {
                Die();
            }

            if (!isDie() & target != null)
            {

                // A print needs blood-stepping on, more than 0.5 units of movement since the last
                // print and a non-negative alphaStep.
                if (isBloodStep == true & (bloodStepPosition - transform.position).sqrMagnitude > 0.25f & alphaStep >= 0)
                {
                    // Each print lies flat (x rotation 90), turns with the body and is placed 0.1
                    // units off the body by a formula chosen per 90-degree yaw quadrant; at yaw 0
                    // this print lands at x − 0.1 and the "right" one at x + 0.1, both at height
                    // 0.1.
                    if (leftOrRight == "left")
                    {
                        GameObject step = null;
                        if (PlayerPrefs.GetString("Blood") == "red")
                        {
                            // eulerAngles.y is reported from 0 up to 360, the range the four
                            // quadrant tests split.
                            if (transform.rotation.eulerAngles.y >= 0 && transform.rotation.eulerAngles.y < 90)
                                step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f * Mathf.Cos(transform.rotation.eulerAngles.y * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Sin(transform.rotation.eulerAngles.y * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            else if (transform.rotation.eulerAngles.y >= 180 && transform.rotation.eulerAngles.y < 270)
                                step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 180) * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 180) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            else if (transform.rotation.eulerAngles.y >= 90 && transform.rotation.eulerAngles.y < 180)
                                step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            else if (transform.rotation.eulerAngles.y >= 270 && transform.rotation.eulerAngles.y < 360)
                                step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            // step is null if the Blood setting is neither red nor green is not
                            // reached here, but it is also null if the yaw quadrant fails to
                            // match.
                            step.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
                        }
                        else if (PlayerPrefs.GetString("Blood") == "green")
                        {
                            if (transform.rotation.eulerAngles.y >= 0 && transform.rotation.eulerAngles.y < 90)
                                step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f * Mathf.Cos(transform.rotation.eulerAngles.y * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Sin(transform.rotation.eulerAngles.y * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            else if (transform.rotation.eulerAngles.y >= 180 && transform.rotation.eulerAngles.y < 270)
                                step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 180) * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 180) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            else if (transform.rotation.eulerAngles.y >= 90 && transform.rotation.eulerAngles.y < 180)
                                step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            else if (transform.rotation.eulerAngles.y >= 270 && transform.rotation.eulerAngles.y < 360)
                                step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            step.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
                        }
                        // The fade and the side flip happen whatever the Blood setting is.
                        alphaStep -= 0.1f;
                        leftOrRight = "right";
                    }
                    else if (leftOrRight == "right")
                    {
                        GameObject step = null;
                        // Same quadrant formulas as the left case with the signs of the sideways
                        // offset reversed.
                        if (PlayerPrefs.GetString("Blood") == "red")
                        {
                            if (transform.rotation.eulerAngles.y >= 0 && transform.rotation.eulerAngles.y < 90)
                                step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f * Mathf.Cos(transform.rotation.eulerAngles.y * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Sin(transform.rotation.eulerAngles.y * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            else if (transform.rotation.eulerAngles.y >= 180 && transform.rotation.eulerAngles.y < 270)
                                step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 180) * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 180f) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            else if (transform.rotation.eulerAngles.y >= 90 && transform.rotation.eulerAngles.y < 180)
                                step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            else if (transform.rotation.eulerAngles.y >= 270 && transform.rotation.eulerAngles.y < 360)
                                step = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            step.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
                        }
                        else if (PlayerPrefs.GetString("Blood") == "green")
                        {
                            if (transform.rotation.eulerAngles.y >= 0 && transform.rotation.eulerAngles.y < 90)
                                step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f * Mathf.Cos(transform.rotation.eulerAngles.y * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Sin(transform.rotation.eulerAngles.y * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            else if (transform.rotation.eulerAngles.y >= 180 && transform.rotation.eulerAngles.y < 270)
                                step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 180) * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 180f) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            else if (transform.rotation.eulerAngles.y >= 90 && transform.rotation.eulerAngles.y < 180)
                                step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180), 0.1f, transform.position.z + 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 90) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            else if (transform.rotation.eulerAngles.y >= 270 && transform.rotation.eulerAngles.y < 360)
                                step = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f * Mathf.Sin((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180), 0.1f, transform.position.z - 0.1f * Mathf.Cos((transform.rotation.eulerAngles.y - 270) * Mathf.PI / 180)), Quaternion.Euler(90, transform.rotation.eulerAngles.y, 0));
                            step.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
                        }
                        alphaStep -= 0.1f;
                        leftOrRight = "left";
                    }
                    // The next print is measured from here whether or not one was spawned.
                    bloodStepPosition = transform.position;
                }


                // Behaviour per target tag; other tags fall through with no action.
                switch (target.tag)
                {
                    case "TargetPoint":

                        // A point that is not ready is exchanged at once for another.
                        if (target.GetComponent<SpawnPointFollow>().isReady)
                        {
                            if (animator.GetBool("isWalk") == false)
                            {
                                setWalk(true);
                                animator.SetBool("isWalk", true);
                            }
                            // Assigning destination makes the agent plan a new path, so it is set
                            // only when it differs.
                            if (navMeshAgent.enabled == true && navMeshAgent.destination != target.transform.position && navMeshAgent.enabled == true && navMeshAgent.destination != target.transform.position)
                            {
                                navMeshAgent.destination = target.transform.position;

                            }

                            // Within 1 unit (squared distance 1) the point counts as reached: a
                            // new one is taken and count goes up.
                            if ((transform.position - target.transform.position).sqrMagnitude <= 1)
                            {
                                isWeaponShoot = false;
                                setWalk(true);
                                animator.SetBool("isWalk", true);
                                generateRandTarget();
                                count++;
                            }
                        }
                        else
                        {
                            generateRandTarget();
                        }
                        break;
                    case "Player":

                        // The player is chased only when in a cart or when isEnemyAttack is set,
                        // and not while this person is in smoke; otherwise the person wanders off.
                        if ((target.GetComponent<PlayerController>().isCart || isEnemyAttack == true) & !inSmoke)
                        {
                            float distanceToPlayer = (transform.position - target.transform.position).sqrMagnitude;
                            // Squared distances: 9 and 100 are 3 and 10 units, so 3 to 10 units
                            // means chase, 10 or more means give up, 3 or less means stand and
                            // face.
                            if (distanceToPlayer > 9 && distanceToPlayer < 100)
                            {

                                setWalk(true);
                                animator.SetBool("isWalk", true);


                                if (navMeshAgent.destination != target.transform.position && navMeshAgent.enabled == true)
                                {
                                    navMeshAgent.destination = target.transform.position;
                                    animator.SetBool("isWalk", true);
                                }

                                // Shows the mesh of the first active weapon only.
                                for (int i = 0; i < weapons.Count; i++)
                                {
                                    if (weapons[i].activeSelf)
                                    {
                                        weapons[i].GetComponent<MeshRenderer>().enabled = true;
                                        break;
                                    }
                                }

                                // A player in a cart is fired at only once isStartShoot has been
                                // set by the timeToShoot timer; a player on foot is fired at
                                // straight away.
                                if (target.GetComponent<PlayerController>().isCart == true)
                                {
                                    if (isStartShoot)
                                        isWeaponShoot = true;
                                }
                                else
                                    isWeaponShoot = true;


                                setWalk(true);
                                animator.SetBool("isWalk", true);

                            }
                            else if (distanceToPlayer >= 100)
                            {

                                // At 10 units or more the chase ends and the person heads for a
                                // new point.
                                isWeaponShoot = false;
                                setWalk(true);
                                animator.SetBool("isWalk", true);
                                generateRandTarget();

                            }
                            else if (distanceToPlayer <= 9)
                            {

                                // walk false sets the agent speed to 0; the turn toward the player
                                // covers a fraction 10 × deltaTime of the remaining angle each
                                // frame, about 0.17 at 60 frames per second.
                                setWalk(false);
                                Quaternion rotation = Quaternion.LookRotation(target.transform.position - transform.position);
                                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 10f * Time.deltaTime);

                                for (int i = 0; i < weapons.Count; i++)
                                {
                                    if (weapons[i].activeSelf)
                                    {
                                        weapons[i].GetComponent<MeshRenderer>().enabled = true;
                                        break;
                                    }
                                }

                                if (target.GetComponent<PlayerController>().isCart == true)
                                {
                                    if (isStartShoot)
                                        isWeaponShoot = true;
                                }
                                else
                                    isWeaponShoot = true;

                            }
                        }
                        else
                        {
                            generateRandTarget();
                        }

                        break;
                    // Other people are engaged without the cart, attack or smoke conditions, using
                    // the same 3 and 10 unit bands.
                    case "Untagged":
                        float distanceToPerson = (transform.position - target.transform.position).sqrMagnitude;
                        if (distanceToPerson > 9 && distanceToPerson < 100)
                        {
                            setWalk(true);
                            animator.SetBool("isWalk", true);

                            if (navMeshAgent.destination != target.transform.position && navMeshAgent.enabled == true)
                            {
                                navMeshAgent.destination = target.transform.position;

                            }

                            if (target.GetComponent<BasePersonController>().isCarting == true)
                            {

                                if (isStartShoot)
                                    isWeaponShoot = true;
                            }
                            else
                                isWeaponShoot = true;
                        }
                        else if (distanceToPerson >= 100)
                        {
                            isWeaponShoot = false;
                            setWalk(true);
                            animator.SetBool("isWalk", true);
                            generateRandTarget();

                        }
                        else
                        {
                            setWalk(false);
                            // LookRotation has no direction for a zero vector, so turning is
                            // skipped when the positions coincide; the rate 7 × deltaTime is
                            // slower than the 10 used for the player.
                            if (target.transform.position - transform.position != Vector3.zero)
                            {
                                Quaternion rotation = (Quaternion.LookRotation(target.transform.position - transform.position));

                                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 7f * Time.deltaTime);
                            }
                            for (int i = 0; i < weapons.Count; i++)
                            {
                                if (weapons[i].activeSelf)
                                {
                                    weapons[i].GetComponent<MeshRenderer>().enabled = true;
                                    break;
                                }
                            }
                            if (target.GetComponent<BasePersonController>().isCarting == true)
                            {

                                if (isStartShoot)
                                    isWeaponShoot = true;
                            }
                            else
                                isWeaponShoot = true;
                        }
                        break;
                }
            }
        }
    }

    public bool isDie()
    {
        return die;
    }

    protected bool isWepoin()
    {
        return (weapoin == null) ? false : true;
    }

    /// <summary>
    /// After 1 s, lays a random blood pool under the body, flat with a random yaw, and returns it
    /// to the pool 120 s later.
    /// </summary>
    IEnumerator trowFloorBlood()
    {
        yield return new WaitForSeconds(1);
        int rndBlood = Random.Range(0, floorBlood.Count);
        // The scene with build index 6 uses height 15.6 instead of 0.1, as the ammo drops in Die
        // do.
        if (SceneManager.GetActiveScene().buildIndex == 6)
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
        else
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
        yield return new WaitForSeconds(120);
        GameObjectPool.Unspawn(bloodOnFloor);
    }

    /// <summary>
    /// Switches to the given enemy only while the current target is a TargetPoint or Cart and
    /// weapoin is set.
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
    /// Does nothing when dead or when the state is unchanged, so Update also sets the animator's
    /// isWalk directly in places where the animator may differ from walk.
    /// </summary>
    protected void setWalk(bool walk)
    {
        if (life > 0 && this.walk != walk)
        {
            this.walk = walk;
            animator.SetBool("isWalk", walk);
            if (walk)
                navMeshAgent.speed = 2f;
            else
                navMeshAgent.speed = 0f;
        }
    }

    /// <summary>
    /// Plays a clip at this position on a pooled audio object with the Volume setting from
    /// PlayerPrefs; DestroyMusic returns the object after 5 s, which cuts longer clips short.
    /// </summary>
    public void InstMusic(AudioClip music)
    {
        GameObject newAudio=GameObjectPool.Spawn(audioForLevel, transform.position, transform.rotation);
       
        newAudio.transform.position = transform.position;
        newAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Volume");
        newAudio.GetComponent<AudioSource>().clip = music;
        newAudio.GetComponent<AudioSource>().Play();
        StartCoroutine("DestroyMusic", newAudio);

    }

    IEnumerator DestroyMusic(GameObject newAudio)
    {

        yield return new WaitForSeconds(5f);

        GameObjectPool.Unspawn(newAudio);
    }
    /// <summary>
    /// Clears this person's flag in the LevelController, turns off physics, colliders and shadow,
    /// plays a death animation and sound, starts the blood and removal coroutines and may drop
    /// ammo.
    /// </summary>
    public void Die()
    {
        int weaponActive = 0;



        // Instance names choose the list, and the agent's avoidance priority serves as the index:
        // priority 1 maps to FatPersons[0], and with countBots 10 priority 11 maps to
        // NotFatPersons[0].
        if (transform.name == "FatMan(Clone)" || transform.name == "FatWoman(Clone)")
        {
            levelController.FatPersons[transform.GetComponent<NavMeshAgent>().avoidancePriority - 1] = false;
        }
        else if (transform.name == "Man(Clone)" || transform.name == "Woman(Clone)")
        {
            levelController.NotFatPersons[transform.GetComponent<NavMeshAgent>().avoidancePriority - (levelController.countBots + 1)] = false;
        }


        levelController.enemyOnScreen.Remove(transform.gameObject);
        animator.SetBool("isWalk", false);
        isWeaponShoot = false;
        shadow.SetActive(false);

        // With a kinematic body and the box, sphere and child capsule colliders off, the corpse no
        // longer moves under physics or collides.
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

        // A person on its back gets no death trigger or sound here. The integer roll is 0–99: 0–70
        // (71 values) plays Die1 and 71–99 (29 values) plays Die2.
        if (isOnBack == false)
        {
            int rnd = UnityEngine.Random.Range(0, 100);
            if (rnd <= 70)
                animator.SetTrigger("Die1");
            else
                animator.SetTrigger("Die2");
            InstMusic(death);
        }


        // Smoke appears only when the body was burning and already darkened to 0.4 red or less,
        // and Destroy removes it after 30 s.
        if (isFire == true & personParts[0].GetComponent<SkinnedMeshRenderer>().material.color.r <= 0.4f)
        {

            Destroy(Instantiate(smoke, transform.position, transform.rotation), 30f);
        }

        // Hides the first child of every active weapon.
        for (int i = 0; i < weapons.Count; i++)
        {
            if (weapons[i].activeSelf)
            {
                weapons[i].transform.GetChild(0).gameObject.SetActive(false);
                weaponActive = i;
            }
        }

        animationDie = true;
        StartCoroutine("trowFloorBlood");
        StartCoroutine("DeleteMob", this.gameObject);
        navMeshAgent.enabled = false;
        // setTarget(null) hands a held TargetPoint back to the LevelController before clearing it.
        setTarget(null);


        // lootRoll is 0–9. Above 500 Money only a 7 drops ammo (1 in 10), a random entry of
        // ammoFromBots with the rotation of a second random pick; otherwise 0–4 drop (5 in 10) and
        // it is always the last entry.
        int lootRoll = UnityEngine.Random.Range(0, 10);
        if (PlayerPrefs.GetInt("Money") > 500)
        {
            if (lootRoll == 7)
            {
                if (SceneManager.GetActiveScene().buildIndex == 6)
                {
                    GameObjectPool.Spawn(ammoFromBots[UnityEngine.Random.Range(0, ammoFromBots.Count)], new Vector3(transform.position.x, 15.6f, transform.position.z), ammoFromBots[UnityEngine.Random.Range(0, ammoFromBots.Count)].transform.rotation);
                }
                else
                {
                    GameObjectPool.Spawn(ammoFromBots[UnityEngine.Random.Range(0, ammoFromBots.Count)], new Vector3(transform.position.x, 0.1f, transform.position.z), ammoFromBots[UnityEngine.Random.Range(0, ammoFromBots.Count)].transform.rotation);
                }
            }
        }
        else if (lootRoll < 5)
        {
            if (SceneManager.GetActiveScene().buildIndex == 6)
            {
                GameObjectPool.Spawn(ammoFromBots[ammoFromBots.Count - 1], new Vector3(transform.position.x, 15.6f, transform.position.z), ammoFromBots[ammoFromBots.Count - 1].transform.rotation);
            }
            else
            {
                GameObjectPool.Spawn(ammoFromBots[ammoFromBots.Count - 1], new Vector3(transform.position.x, 0.1f, transform.position.z), ammoFromBots[ammoFromBots.Count - 1].transform.rotation);

            }
        }
    }

    /// <summary>
    /// Returns a spawned piece to the pool after 30 s.
    /// </summary>
    IEnumerator DeleteHeadParts(GameObject obj)
    {
        yield return new WaitForSeconds(30f);
        GameObjectPool.Unspawn(obj);
    }

    /// <summary>
    /// Waits one frame, spawns the burst in the chosen blood colour at the hit object's parent
    /// position, then hides every child of this person.
    /// </summary>
    IEnumerator bloodExplosion(GameObject shootHit)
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
    /// Destroy takes effect at the end of the frame, so the next line still reaches the
    /// BasePersonController on obj.
    /// </summary>
    IEnumerator DeleteMob(GameObject obj)
    {
        yield return new WaitForSeconds(30f);
        Destroy(obj);
        obj.GetComponent<BasePersonController>().life = 100;
    }



    /// <summary>
    /// The new point becomes the target; the agent gets it as destination only when enabled,
    /// otherwise Update's TargetPoint branch sets it once the agent is on.
    /// </summary>
    public void generateRandTarget()
    {
        setTarget(levelController.generateTargetPoint());
        if (navMeshAgent.enabled)
            navMeshAgent.destination = target.transform.position;
    }

    /// <summary>
    /// A TargetPoint being replaced is handed back through addTargetPoint before the new target is
    /// stored.
    /// </summary>
    public void setTarget(GameObject target)
    {
        if (this.target != null && this.target.CompareTag("TargetPoint"))
            levelController.addTargetPoint(this.target);
        this.target = target;
    }

    /// <summary>
    /// First of three timed steps that stand a knocked-down person back up: after 1 s it clears
    /// isCart and turns off the agent, then WakeUpingBot2 follows.
    /// </summary>
    IEnumerator WakeUpingBot(GameObject obj)
    {

        yield return new WaitForSeconds(1f);
        obj.GetComponent<Animator>().SetBool("isCart", false);
        obj.GetComponent<NavMeshAgent>().enabled = false;
        StartCoroutine("WakeUpingBot2", obj);
    }

    /// <summary>
    /// Waits a random 1.2 to 2.4 s, then starts the get-up-from-back animation and ends isSlip.
    /// </summary>
    IEnumerator WakeUpingBot2(GameObject obj)
    {
        randomSlip = Random.Range(1.2f, 2.4f);

        yield return new WaitForSeconds(randomSlip);
        obj.GetComponent<Animator>().SetBool("GetUpFromBack", true);
        obj.GetComponent<Animator>().SetBool("isSlip", false);
        StartCoroutine("WakeUpingBot3", obj);
    }

    /// <summary>
    /// After another second, detaches the first blood-track child so it stays behind, gives obj a
    /// new target, re-enables its agent, reactivates its weapon children at the indexes of its
    /// active weapons and resets its floor, blood-track and water flags; since the agent is off
    /// during generateRandTarget, the destination is left to Update.
    /// </summary>
    IEnumerator WakeUpingBot3(GameObject obj)
    {
        yield return new WaitForSeconds(1f);
        if (obj.GetComponent<BasePersonController>().isBloodTrackBody && obj.GetComponent<BasePersonController>().forBloodTrack.transform.childCount > 0)
            obj.GetComponent<BasePersonController>().forBloodTrack.transform.GetChild(0).transform.parent = null;
        obj.GetComponent<BasePersonController>().generateRandTarget();
        obj.GetComponent<Animator>().SetBool("GetUpFromBack", false);
        obj.GetComponent<Animator>().SetBool("isWalk", true);
        obj.GetComponent<NavMeshAgent>().enabled = true;
        for (int i = 0; i < obj.GetComponent<BasePersonController>().weapons.Count; i++)
        {
            if (obj.GetComponent<BasePersonController>().weapons[i].activeSelf)
            {
                obj.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        obj.GetComponent<BasePersonController>().personPartBody.GetComponent<CapsuleCollider>().enabled = true;
        obj.GetComponent<BasePersonController>().onFloar = false;
        obj.GetComponent<BasePersonController>().isBloodTrackBody = false;
        obj.GetComponent<BasePersonController>().isWater = false;
        obj.GetComponent<BasePersonController>().enabled = true;
    }

    /// <summary>
    /// After a random 2.5 to 5 s, starts the get-up animation, freezes the Rigidbody, re-enables
    /// the child capsule colliders and hands over to EnableNavMesh, which after 1 s ends the
    /// animation and calls StartNavMesh.
    /// </summary>
    IEnumerator GetUp(GameObject obj)
    {
        randomSlip = Random.Range(2.5f, 5f);
        yield return new WaitForSeconds(randomSlip);
        obj.GetComponent<Animator>().SetBool("isCart", false);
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

    IEnumerator EnableNavMesh(GameObject obj)
    {
        yield return new WaitForSeconds(1f);
        obj.GetComponent<Animator>().SetBool("GetUpFromBack", false);
        StartCoroutine("StartNavMesh", obj);
      
    }

    /// <summary>
    /// After 0.5 s, re-enables obj's controller and agent, puts it on layer 9, walks it at speed 2,
    /// reactivates its weapon children and resets its knock-down flags with shooting on; counted
    /// from GetUp the whole chain takes 4 to 6.5 s.
    /// </summary>
    IEnumerator StartNavMesh(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);

        obj.GetComponent<BasePersonController>().enabled = true;
        obj.GetComponent<NavMeshAgent>().enabled = true;
        obj.layer = 9;
        obj.GetComponent<Animator>().SetBool("isWalk", true);
        obj.GetComponent<NavMeshAgent>().speed = 2f;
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
    /// After the delay, the active weapon's magazine is filled from the reserve, or with what is
    /// left of it when that is less than a magazine. When the reserve is 0, nothing is loaded.
    /// isReload is cleared in every case.
    /// </summary>
    IEnumerator Reload(float reloadTime)
    {
        yield return new WaitForSeconds(reloadTime);

        for (int i = 0; i < weapons.Count; i++)
        {
            if (weapons[i].activeSelf)
            {
                // For example, with allAmmo 25 and ammoInWeapon 10 the magazine gets 10 and 15
                // stay in reserve; with allAmmo 4 it gets 4 and the reserve drops to 0.
                if (transform.GetChild(i).GetComponent<Shooting>().allAmmo >= transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon)
                {
                    transform.GetChild(i).GetComponent<Shooting>().curAmmo = transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon;
                    transform.GetChild(i).GetComponent<Shooting>().allAmmo -= transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon;
                }
                else if (transform.GetChild(i).GetComponent<Shooting>().allAmmo < transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon & transform.GetChild(i).GetComponent<Shooting>().allAmmo > 0)
                {
                    transform.GetChild(i).GetComponent<Shooting>().curAmmo = transform.GetChild(i).GetComponent<Shooting>().allAmmo;
                    transform.GetChild(i).GetComponent<Shooting>().allAmmo = 0;
                }
                transform.GetChild(i).GetComponent<Shooting>().isReload = false;
                break;
            }
        }

    }
}
