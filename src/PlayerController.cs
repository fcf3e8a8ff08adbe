/*
 * Sets up the player for a level from saved preferences: the two carried weapons, health and speed
 * multipliers, consumable counters and any hired guards. It also drives the tasks panel, the
 * rewarded-video offers and the ways back to the menu. Saved values are read from PlayerPrefs in
 * Start and written back by SaveBulletCount and by the money changes made before some exits. For
 * rewarded videos, Appodeal calls back into this object. A ShowVideo method may set isEmergency
 * first, and the finished callback turns that into one of three request flags. Leaving for the
 * menu sets the time scale back to 1, because WillBeZombieOpen pauses the game by setting it to 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook;
using Facebook.Unity;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public partial class PlayerController : MonoBehaviour, IRewardedVideoAdListener
{
    public Sprite active;
    public Transform aim;
    public RectTransform aimRect;
    public GameObject aimTexture;
    public float allHealth;
    public GameObject allTasks;
    /// <summary>
    /// Slot indices firstWeapon and secondWeapon point into this list and also serve as child
    /// indices of the player in Start; index 0 is never chosen, so 0 means an empty slot.
    /// </summary>
    public List<GameObject> allWeapons = new List<GameObject>();
    public GameObject ammo;
    public GameObject ammoNormButton;
    public Animator animator;
    public GameObject armor;
    public ForLearning arrow;
    /// <summary>
    /// Handle of the menu load started by ExitToMainMenu; it stays null until then.
    /// </summary>
    private AsyncOperation AsOp;
    public GameObject audioForLevel;
    public bool autoAim;
    public GameObject backgroundExit;
    public GameObject backgroundExitDie;
    public GameObject backgroundShowAds;
    public GameObject backgroundShowEmergency;
    public GameObject backgroundShowNewWeapon;
    public List<AudioClip> baks = new List<AudioClip>();
    public GameObject blood;
    public GameObject bloodGreen;
    public GameObject bloodOnPerson;
    public GameObject bloodOnPersonGreen;
    public GameObject bloodTrackBody;
    public GameObject bloodTrackBody_green;
    public GameObject brain;
    public AudioClip buttonClick;
    public GameObject buttonTake;
    public GameObject buttonTakeItem;
    public GameObject buttonTakeItemsFromCart;
    public Camera cam;
    public GameObject canvas;
    public GameObject canvas1;
    public GameObject cart;
    public Vector3 cartPosirionInArmBig;
    public Vector3 cartPosition;
    public Vector3 cartPositionInArm;
    public Vector3 cartRotation;
    public GameObject change;
    public AudioClip changeWeapon_sound;
    public AudioClip coin;
    public int countToZombie;
    private int countWeapon;
    public List<AudioClip> die = new List<AudioClip>();
    public List<AudioClip> dieWoman = new List<AudioClip>();
    public GameObject dropCart;
    public List<GameObject> dropedBoxes = new List<GameObject>();
    public GameObject eating;
    public List<GameObject> emergencyGrenade = new List<GameObject>();
    public List<GameObject> emergencyWeapon = new List<GameObject>();
    private Vector2 endPositionLeftJoystick;
    private Vector2 endPositionRightJoystick;
    private bool fading;
    public List<AudioClip> fireInTheHole = new List<AudioClip>();
    public List<GameObject> fireOnPerson = new List<GameObject>();
    public GameObject FirstBuying;
    /// <summary>
    /// Index into allWeapons of the weapon in the first slot, found in Start; it stays 0 when the
    /// saved icon name matches no child.
    /// </summary>
    private int firstWeapon;
    public GameObject flashlight;
    public GameObject flashpoint;
    public List<GameObject> floorBlood = new List<GameObject>();
    public List<GameObject> floorBloodGreen = new List<GameObject>();
    public GameObject forBloodTrack;
    public GameObject forGetOutBoxes;
    public GameObject forRainbow;
    public GameObject forZombieAttack;
    public GameObject forZombieMove;
    public GameObject forZombiePlace;
    public List<AudioClip> fromEnemyCart = new List<AudioClip>();
    public bool genderMan;
    public GameObject grenadeFire;
    public GameObject grenadeFlash;
    public GameObject grenadeStart;
    public GameObject handGunCopy;
    public List<AudioClip> happyItem = new List<AudioClip>();
    public float health;
    public GameObject health_big;
    public GameObject health_little;
    public GameObject healthCircle;
    public GameObject healthLenght;
    public AudioClip healthUse;
    public GameObject healthZombie;
    public GameObject heroHealth;
    public Image heroHealthImage;
    public List<AudioClip> hitsDown = new List<AudioClip>();
    public List<AudioClip> hitsDownWoman = new List<AudioClip>();
    public Sprite home;
    public Sprite homeLight;
    public Image imageSale;
    public bool inTargetList;
    private bool isAttackAsZombie;
    private bool isAttackAsZombieByTime;
    public bool isBloodStep;
    public bool isBloodStepZombie;
    public bool isBloodTrack;
    public bool isBloodTrackBody;
    public bool isBuying;
    public bool isCart;
    private bool isChange;
    public bool isCloseFinger;
    public bool isDie;
    private bool isEatOneTime;
    /// <summary>
    /// Chooses which reward onRewardedVideoFinished flags while the hero is alive:
    /// ShowVideoEmergency sets it, ShowVideoMoney clears it, and ShowVideoRestart leaves it as it
    /// was.
    /// </summary>
    private bool isEmergency;
    private bool isExit;
    public bool isExploid;
    public bool isFire;
    private bool isFreeEmergency;
    private bool isFreeMoney;
    private bool isFromCart;
    private bool isGrenadeFire;
    private bool isGrenadeFlash;
    private bool isHealthBig;
    private bool isHealthLittle;
    private bool isLaser;
    private bool isMine;
    private bool isNeedAmmo;
    private bool isNeedAmmo2;
    private bool isNormAmmo;
    private bool isRestart;
    private bool isVoice;
    public bool isWater;
    public bool isWeaponShoot;
    public bool isZombie;
    public GameObject item;
    public GameObject itemForSale;
    public GameObject itemNew;
    public GameObject itemsCount;
    public Sprite itemsCount_sprite;
    public GameObject itemsCountBlack;
    public Sprite itemsCountLight_sprite;
    public GameObject itemsShop;
    public Image joystick;
    public Joystick joystick_left;
    public Joystick joystick_right;
    public LineRenderer laser;
    public GameObject laserPoint;
    public GameObject laserStart;
    public LevelController levelController;
    public List<GameObject> levelsTasks = new List<GameObject>();
    private float loadingProgress;
    public GameObject lose;
    public GameObject mainAim;
    public List<AudioClip> mainTheme = new List<AudioClip>();
    public GameObject makeZombie;
    public GameObject menuButton;
    public GameObject mine;
    public AudioClip minePlant;
    public GameObject minusMoney;
    public GameObject missionCompleteMoney;
    private float mistake;
    public GameObject money;
    /// <summary>
    /// Penalty taken from the saved money when the player confirms the exit after death in
    /// YesExitGameDie.
    /// </summary>
    private int money_minus_temp;
    /// <summary>
    /// Amount added to the saved money by RestartFromVideo.
    /// </summary>
    private int money_plus_temp;
    public int moneyForShop;
    public Image moneyProgress;
    public GameObject moneyStatus;
    public List<AudioClip> needAmmo = new List<AudioClip>();
    public AudioClip needAmmo2;
    public GameObject newAutoAim;
    public AudioClip newShop_music;
    public AudioClip newWeapon_music;
    public GameObject nextWeaponSprite;
    public GameObject noCart;
    public GameObject normAmmo;
    public GameObject NormAmmo;
    public Sprite notActive;
    private bool OnCasses;
    public GameObject persent;
    public GameObject persentImage;
    public List<GameObject> personParts = new List<GameObject>();
    public AudioClip pickUp;
    public AudioClip pickUpAmmo;
    public Rigidbody playerRigidbody;
    public GameObject plusAmmoAndHealth;
    public GameObject pointLaser;
    public GameObject prefGrenadeFire;
    public GameObject prefGrenadeFlash;
    public GameObject prefMine;
    public GameObject prevWeaponSprite;
    public GameObject rainbowEmpty;
    public GameObject rainbowFull;
    private bool regen;
    public bool regenFromBrain;
    public Image reloadImageRed;
    private int roundLoad;
    public GameObject saleImage;
    public Text saleNew;
    public Text saleOld;
    /// <summary>
    /// Build index of the level; task keys use scene minus 2, so scene 3 reads keys starting with
    /// "Tasks1_".
    /// </summary>
    private int scene;
    public GameObject scroll;
    public GameObject secondCart;
    private int secondWeapon;
    /// <summary>
    /// After Start it holds only the spawned guards, in the order of their prefabs; unhired entries
    /// are removed.
    /// </summary>
    public List<GameObject> securitys = new List<GameObject>();
    public GameObject securityTarget;
    private RaycastHit shootHit;
    private RaycastHit shootHitZombie;
    private Ray shootRay;
    private Ray shootRayZombie;
    public GameObject shopingList;
    public GameObject showItems;
    public GameObject smoke;
    public float speed;
    public float speedFire;
    public Vector3 startAimPosition;
    public Vector2 startPositionLeftJoystick;
    public Vector2 startPositionRightJoystick;
    private bool startShoot;
    public AudioClip takeCart;
    public List<AudioClip> takingItem = new List<AudioClip>();
    public GameObject target;
    public GameObject task_button;
    public GameObject tasks_boss;
    public GameObject tasks_wild;
    public AudioClip throwGrenade;
    private float timeShooting;
    public Material traccer;
    /// <summary>
    /// SaveBulletCount treats a weapon's position in this list as its child index on the player, so
    /// the order must match the children.
    /// </summary>
    public List<GameObject> weapons = new List<GameObject>();
    public GameObject weaponSprite;
    public GameObject wheel;
    public GameObject wheel_green;
    public GameObject win;
    public GameObject womanWithBomb;
    public Sprite zombAttack;
    public Sprite zombHealth;
    public List<AudioClip> zombieAttack = new List<AudioClip>();
    public float zombieDamage;
    public List<AudioClip> zombieEating = new List<AudioClip>();
    public List<Material> zombieTrump = new List<Material>();
    public List<Material> zombieTrump_FatMan = new List<Material>();
    public List<Material> zombieTrump_FatMan_Freddy = new List<Material>();
    public List<Material> zombieTrump_FatWoman = new List<Material>();
    public List<Material> zombieTrump_FatWoman_Cat = new List<Material>();
    public List<Material> zombieTrumpRambo = new List<Material>();
    public List<AudioClip> zombieVoice = new List<AudioClip>();
    public Sprite zombMove;
    public Sprite zombPlace;
    // The image name of the box being restocked (setNewItemsOnLevel, SetupItem); a field of its
    // own, so that the Player object keeps its name.
    private string name;

    void Start()
    {
        // GetComponent is called on the result of Find, so a scene without an object of that name
        // throws here.
        levelController = GameObject.Find("LEVEL_CONTROLLER").GetComponent<LevelController>();
        scene = SceneManager.GetActiveScene().buildIndex;
        // The menu saves a weapon by its icon's name; an unowned "_black" icon matches no child
        // and leaves the slot empty (0).
        for (int i = 1; i < allWeapons.Count; i++)
        {
            // Both comparisons run on each child, so if two children share an icon name, the later
            // index wins.
            if (transform.GetChild(i).GetComponent<Shooting>().weaponSprite.name == PlayerPrefs.GetString("firstWeapon")) firstWeapon = i;
            if (transform.GetChild(i).GetComponent<Shooting>().weaponSprite.name == PlayerPrefs.GetString("secondWeapon")) secondWeapon = i;
        }
        // Runs only after the loop, so both slot indices are final when it is called.
        SetWeapons();

        // Scales the inspector value in place, and health starts full. For example, 100 with a
        // saved multiplier of 1.5 gives 150, and the bar fill starts at 150/150 = 1.
        allHealth *= PlayerPrefs.GetFloat("HeroHelath");
        health = allHealth;
        heroHealth.GetComponent<Image>().fillAmount = health / allHealth;
        // Product of two saved factors; for example, 4 and 1.25 give a speed of 5.
        speed = PlayerPrefs.GetFloat("MooveSpeed") * PlayerPrefs.GetFloat("HeroSpeed");

        money.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Money").ToString();
        // Counters and keys are paired by position, so the two arrays must stay in the same order.
        GameObject[] counters = { health_little, health_big, mine, grenadeFire, grenadeFlash };
        string[] keys = { "Health_little", "Health_big", "Mine", "GrenadeFire", "GrenadeFlash" };
        for (int i = 0; i < counters.Length; i++)
        {
            counters[i].transform.GetChild(0).GetComponent<Text>().text = "x" + PlayerPrefs.GetInt(keys[i]).ToString();
            // An item with a count of 0 is hidden, and a missing key reads as 0.
            counters[i].SetActive(PlayerPrefs.GetInt(keys[i]) > 0);
        }
        // What the tills take in this level, paid back on a death (DieCharacter).
        PlayerPrefs.SetInt("SallingMoney", 0);
        // These flags all start true at each level load.
        isHealthLittle = isHealthBig = isMine = isGrenadeFire = isGrenadeFlash = true;
        regen = isNeedAmmo = isNeedAmmo2 = isVoice = true;
        // Registers this object as the rewarded-video listener; the onRewardedVideo methods below
        // are its callbacks.
        Appodeal.setRewardedVideoCallbacks(this);

        // securitys holds the guard prefabs Security_1..5; the guards taken in the menu come in
        // with the player, armed and dressed as hired, and take the prefabs' places.
        for (int i = securitys.Count - 1; i >= 0; i--)
        {
            if (PlayerPrefs.GetString("Security_" + (i + 1).ToString()) != "yes")
            {
                securitys.RemoveAt(i);
                continue;
            }
            // The guard spawns at the player's position and rotation.
            GameObject guard = Instantiate(securitys[i], transform.position, transform.rotation);
            BasePersonController guardController = guard.GetComponent<BasePersonController>();
            for (int k = 0; k < guardController.weapons.Count; k++)
            {
                // The key "<n>security" holds the name of the hired weapon; child k of the guard
                // is switched on together with weapons[k], so the two must line up.
                if (guardController.weapons[k].name == PlayerPrefs.GetString((i + 1).ToString() + "security"))
                {
                    guard.transform.GetChild(k).gameObject.SetActive(true);
                    guardController.weapons[k].SetActive(true);
                }
            }
            for (int k = 0; k < guardController.personParts.Count; k++)
            {
                // The texture named under "<n>securityMat" is loaded for every body part; if it is
                // not found, the cast yields null.
                guardController.personParts[k].GetComponent<Renderer>().material.mainTexture = Resources.Load(PlayerPrefs.GetString((i + 1).ToString() + "securityMat"), typeof(Texture2D)) as Texture2D;
            }
            // Links the guard to the player object.
            guardController.mrPresident = gameObject;
            SetHealthBar(guard);
            // The prefab entry is replaced by the live guard.
            securitys[i] = guard;
        }
    }

    public void OpenCloseTasks()
    {
        // The button's sprite animation is stopped and its first sprite restored, both when the
        // panel opens and when it closes.
        task_button.GetComponent<changeSprite>().enabled = false;
        task_button.GetComponent<Image>().sprite = task_button.GetComponent<changeSprite>().sprStart;

        if (allTasks.activeSelf == false)
        {
            // Other windows close before the task panel opens.
            CloseWindows();
            allTasks.SetActive(true);
            for (int i = 0; i < levelsTasks.Count; i++)
            {
                // Each row shows "progress/target". The target is read from the row's third child,
                // and the key is "Tasks<scene-2>_<row+1>"; for example, scene 4, row 0 reads
                // "Tasks2_1".
                levelsTasks[i].transform.GetChild(0).GetComponent<Text>().text = (PlayerPrefs.GetInt("Tasks" + (scene - 2).ToString() + "_" + (i + 1).ToString())).ToString() + "/" + levelsTasks[i].transform.GetChild(2).GetComponent<Text>().text;
                // The target text must parse as an integer, or int.Parse throws. The check is
                // exact equality, so a count above the target does not mark the row as done.
                if (PlayerPrefs.GetInt("Tasks" + (scene - 2).ToString() + "_" + (i + 1).ToString()) == int.Parse(levelsTasks[i].transform.GetChild(2).GetComponent<Text>().text))
                {
                    // Shows the done marker and hides the other state of the row; nothing here
                    // sets them back.
                    levelsTasks[i].transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
                    levelsTasks[i].transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
                }
            }
            // Per-level rows are shown only when their unlock key equals 1.
            if (scene == 3)
            {
                if (PlayerPrefs.GetInt("unlock1") != 1) levelsTasks[5].SetActive(false); else levelsTasks[5].SetActive(true);
            }
            else if (scene == 4)
            {
                if (PlayerPrefs.GetInt("wildunlock1") != 1) levelsTasks[1].SetActive(false); else levelsTasks[1].SetActive(true);
                if (PlayerPrefs.GetInt("unlock2") != 1) levelsTasks[7].SetActive(false); else levelsTasks[7].SetActive(true);
            }
            else if (scene == 5)
            {
                if (PlayerPrefs.GetInt("wildunlock2") != 1) levelsTasks[1].SetActive(false); else levelsTasks[1].SetActive(true);
                if (PlayerPrefs.GetInt("unlock3") != 1) levelsTasks[7].SetActive(false); else levelsTasks[7].SetActive(true);
            }
            else if (scene == 6)
            {
                if (PlayerPrefs.GetInt("wildunlock3") != 1) levelsTasks[2].SetActive(false); else levelsTasks[2].SetActive(true);
                if (PlayerPrefs.GetInt("unlock4") != 1) levelsTasks[7].SetActive(false); else levelsTasks[7].SetActive(true);
            }
            //инициализация заданий для 7 локации
            else if (scene == 7)
            {
                if (PlayerPrefs.GetInt("wildunlock4") != 1) levelsTasks[3].SetActive(false); else levelsTasks[3].SetActive(true);
                if (PlayerPrefs.GetInt("unlock5") != 1) levelsTasks[9].SetActive(false); else levelsTasks[9].SetActive(true);
                // In level 7, row 3 is rewritten from "Tasks5_4" as a tenth-rounded value out of
                // 100; task_counter is a float, so the division keeps the fraction. For example, a
                // stored 12345 shows as 12.3/100.
                float task_counter = PlayerPrefs.GetInt("Tasks5_4");
                task_counter = task_counter / 1000;
                levelsTasks[3].transform.GetChild(0).GetComponent<Text>().text = Math.Round(task_counter,1).ToString() + "/" + 100;
                // A finished row is swapped for the next one in the chains 1 to 2 to 10 to 11 and
                // 7 to 8. Because the checks run in order, one opening can advance several steps:
                // rows 1 and 2 both done end with row 10 shown.
                if (levelsTasks[1].transform.GetChild(1).GetChild(0).gameObject.activeSelf)
                {
                    levelsTasks[1].SetActive(false);
                    levelsTasks[2].SetActive(true);
                }
                if (levelsTasks[2].transform.GetChild(1).GetChild(0).gameObject.activeSelf)
                {
                    levelsTasks[2].SetActive(false);
                    levelsTasks[10].SetActive(true);
                }
                if (levelsTasks[10].transform.GetChild(1).GetChild(0).gameObject.activeSelf)
                {
                    levelsTasks[10].SetActive(false);
                    levelsTasks[11].SetActive(true);
                }
                if (levelsTasks[7].transform.GetChild(1).GetChild(0).gameObject.activeSelf)
                {
                    levelsTasks[7].SetActive(false);
                    levelsTasks[8].SetActive(true);
                }
            }
        }
        else { allTasks.SetActive(false); }
    }


    public void CloseFirstBuying()
    {
        FirstBuying.SetActive(false);
    }

    /// <summary>
    /// Adds two UI health bars for a guard under canvas1 and binds each one to the guard through
    /// HealthBarBoss.boss.
    /// </summary>
    public void SetHealthBar(GameObject security)
    {
        GameObject newCircle = Instantiate(healthCircle, transform.position, Quaternion.Euler(0, 0, 0));
        // Setting transform.parent keeps the world position taken from the player, so only the
        // local rotation is set afterwards.
        newCircle.transform.parent = canvas1.transform;
        newCircle.GetComponent<HealthBarBoss>().boss = security.gameObject;
        newCircle.GetComponent<RectTransform>().localRotation = Quaternion.Euler(90, 0, 0);

        GameObject newHeathLenght = Instantiate(healthLenght, transform.position, Quaternion.Euler(0, 0, 0));
        newHeathLenght.transform.parent = canvas1.transform;
        newHeathLenght.GetComponent<HealthBarBoss>().boss = security.gameObject;
        newHeathLenght.GetComponent<RectTransform>().localRotation = Quaternion.Euler(45, 316, 357);
    }

    // The rewarded videos of a level: the lose screen's bonus, the emergency panel's free kit and
    // the ads panel's money. The finished callback sets the flag of what was asked, and Update
    // acts on it (isRestart, isFreeEmergency, isFreeMoney).
    public void ShowVideoRestart()
    {
        InstMusic(buttonClick);
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    public void ShowVideoEmergency()
    {
        InstMusic(buttonClick);
        // Read by onRewardedVideoFinished to give the free kit instead of money.
        isEmergency = true;
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    public void ShowVideoMoney()
    {
        InstMusic(buttonClick);
        isEmergency = false;
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    /// <summary>
    /// These empty callbacks exist only to satisfy the listener interface.
    /// </summary>
    public void onRewardedVideoLoaded()
    {
    }

    public void onRewardedVideoFailedToLoad()
    {
    }

    public void onRewardedVideoShown()
    {
    }

    public void onRewardedVideoClosed()
    {
    }

    /// <summary>
    /// The checks are ordered so that a dead hero always gets the restart reward, whatever
    /// isEmergency holds. Only one flag is set per finished video.
    /// </summary>
    public void onRewardedVideoFinished(int amount, string name)
    {
        // Only the lose screen offers a video once the hero is dead.
        if (isDie)
        {
            isRestart = true;
        }
        else if (isEmergency)
        {
            isFreeEmergency = true;
        }
        else
        {
            isFreeMoney = true;
        }
    }

    /// <summary>
    /// The bonus is saved before anything else, and the green "+amount" label replaces the penalty
    /// text. The ammo is stored before the menu load begins.
    /// </summary>
    public void RestartFromVideo()
    {
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + money_plus_temp);
        PlayerPrefs.Save();
        money.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Money").ToString();
        minusMoney.GetComponentInChildren<Text>().color = Color.green;
        minusMoney.GetComponentInChildren<Text>().text = "+" + money_plus_temp.ToString();
        SaveBulletCount();
        ExitToMainMenu();
    }

    // The Yes answers of the exit panels; a death exit pays the penalty DieCharacter showed.
    public void YesExitGame()
    {
        InstMusic(buttonClick);
        // Ammo is saved at once, but the exit itself is only requested through isExit.
        SaveBulletCount();
        isExit = true;
    }

    public void YesExitGameDie()
    {
        InstMusic(buttonClick);
        // Subtracts the penalty shown at death and saves it before the exit is requested.
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - money_minus_temp);
        PlayerPrefs.Save();
        money.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Money").ToString();
        SaveBulletCount();
        isExit = true;
    }

    // Back to the menu: the load waits at 0.9 until Update allows its activation, and the
    // loading screen (the parent of the percentage label) counts meanwhile.
    public void ExitToMainMenu()
    {
        // Time.timeScale is global and outlives the scene, so a paused level would otherwise open
        // a frozen menu.
        Time.timeScale = 1;
        persent.transform.parent.gameObject.SetActive(true);
        // The menu is loaded by build index 2.
        AsOp = SceneManager.LoadSceneAsync(2);
        AsOp.allowSceneActivation = false;
    }

    public void MoneyFromVideo()
    {
        // The reward amount comes from the saved "AdsMoney" value and is also shown as the green
        // "+amount" label.
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + PlayerPrefs.GetInt("AdsMoney"));
        PlayerPrefs.Save();
        money.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Money").ToString();
        minusMoney.GetComponentInChildren<Text>().color = Color.green;
        minusMoney.GetComponentInChildren<Text>().text = "+" + PlayerPrefs.GetInt("AdsMoney").ToString();
        InstMusic(coin);
        // Closes the ads panel after the reward has been paid.
        CloseiTween(backgroundShowAds.gameObject);
    }

    // Both carried weapons' rounds (loaded and reserve) go back to what SetWeapons reads and to the
    // ammo key of the weapon's ammo icon, which the menu shows and sells.
    public void SaveBulletCount()
    {
        // Slots and keys are paired by position.
        int[] chosen = { firstWeapon, secondWeapon };
        string[] keys = { "firstWeaponBulletsCount", "secondWeaponBulletsCount" };
        for (int k = 0; k < chosen.Length; k++)
        {
            // An empty slot (0), or a weapon missing from weapons, gives -1 and is skipped, so
            // nothing is written for it.
            int i = chosen[k] == 0 ? -1 : weapons.IndexOf(allWeapons[chosen[k]]);
            if (i < 0)
            {
                continue;
            }
            Shooting shooting = transform.GetChild(i).GetComponent<Shooting>();
            // Loaded and reserve rounds are stored as one total; for example, 12 in the magazine
            // and 48 in reserve save 60.
            PlayerPrefs.SetInt(keys[k], shooting.curAmmo + shooting.allAmmo);
            // If both carried weapons use an ammo object of the same name, the second write
            // replaces the first.
            PlayerPrefs.SetInt(shooting.ammo.name, shooting.curAmmo + shooting.allAmmo);
        }
        // A single Save covers both slots.
        PlayerPrefs.Save();
    }

    // Infected past the point of return: the turning offer opens and the game waits, as in
    // SetZombie; IamZombie and IamNoZombie answer it.
    public void WillBeZombieOpen()
    {
        makeZombie.SetActive(true);
        // A time scale of 0 stops time-based play until an answer sets it again, or until
        // ExitToMainMenu resets it.
        Time.timeScale = 0;
    }
}
