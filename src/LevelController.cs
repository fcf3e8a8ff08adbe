/*
 * Runs one shop level. Awake finds the player and, outside scene 3, the turret, and builds the
 * enemy-point list and avoidance-slot flags that Start and the spawn helpers read, so it must run
 * before them. Start then places zombies of four body types, dead bodies, balloon carts, shopping
 * carts, discounted stock and armed shoppers, with counts and spots set in the Inspector and by
 * the scene's build index. Each frame, Update compares the saved money with a per-scene threshold
 * and, once per level, starts a delayed wave of wild persons that switches the turret off until
 * the wave's list is empty. The remaining public helpers give other scripts random looks, points
 * and spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene component that owns the level's spawn configuration and runtime lists. Other scripts read
/// its fields and call its public helpers, so it is expected once per level scene.
/// </summary>
public class LevelController : MonoBehaviour {

    /// <summary>
    /// Percent chances for caps and glasses. A generate method draws an int from 0 to 99 and
    /// succeeds when the draw is at most the value, so 30 gives 31 chances in 100, 0 still gives 1
    /// in 100, and 99 or more always succeeds.
    /// </summary>
    public int pFatWomanCap;
    public int pFatWomanGlasses;
    public int pWomanCap;
    public int pWomanGlasses;
    public int pFatManCap;
    public int pFatManGlasses;
    public int pManCap;
    public int pManGlasses;

    /// <summary>
    /// Public list that no method here fills or reads; its contents come from the Inspector or
    /// other scripts.
    /// </summary>
    public List<GameObject> newCharacter = new List<GameObject>();

    public int colEnemy;
    public int colChart;
    public int colBox;

    /// <summary>
    /// Inspector arrays of scene points. Only pointsEnemy is used here, and it is copied into
    /// pointsEnemyList in Awake.
    /// </summary>
    public Transform[] pointsChart;
    public Transform[] pointsEnemy;
    public Transform[] pointsBox;
    /// <summary>
    /// Material pools picked at random by generateManTexture, generateFatManTexture and
    /// generateFatWoomanTexture. Each array must hold at least one entry, or the index from
    /// Random.Range falls outside it.
    /// </summary>
    public Material[] fatWomanTextures;
    public Material[] fatManTextures;
    public Material[] manTextures;
    public Material[] womanTextures1;
    public Material[] womanHeadTextures1;

    public Transform pointStart, pointFinish;

    /// <summary>
    /// Prefabs for the four shopper kinds that NewPersons instantiates in Start.
    /// </summary>
    public GameObject fatWoman, fatMan, woman, man, chart;

    /// <summary>
    /// Runtime copy of pointsEnemy, built in Awake and grown by addTargetPoint. Enemy spawns,
    /// shopper spawns and generateTargetPoint all draw from it, so it needs at least one point
    /// before Start runs.
    /// </summary>
    private List<Transform> pointsEnemyList;
    private List<Transform> pointsChartList;
    private List<Transform> pointsBoxList;

    public GameObject startSpawnPoint;

    /// <summary>
    /// generateCapColor and generateGlassesColor pick from these arrays uniformly. Color.gray and
    /// Color.grey are the same value, so gray comes up 2 times in 6 for caps and 2 in 7 for
    /// glasses.
    /// </summary>
    private Color[] capColors = { Color.black, Color.blue, Color.cyan, Color.gray, Color.green, Color.grey};
    private Color[] glassesColors = { Color.black, Color.blue, Color.cyan, Color.gray, Color.green, Color.grey, Color.red};

    /// <summary>
    /// countBots sets how many false entries Awake adds to FatPersons and to NotFatPersons. That
    /// caps how many shoppers of each group get an avoidance slot in NewPersons, and it offsets the
    /// non-fat priorities.
    /// </summary>
    public int countBots, countWoman, countMan, countFatWoman, countFatMan;

    /// <summary>
    /// Pooled item prefabs, each paired with a spawn list, a count and a sell price below.
    /// SetItemsOnLevel spawns them through GameObjectPool.
    /// </summary>
    public GameObject Refr, Wash, TV, Micro, Cooc, MultiCooc, Toster, Teapot, Iron, Sub, Dryer, PS, Ipad, Mixer;
    /// <summary>
    /// Field initialisers that apply only when the Inspector leaves the values unchanged. The
    /// counts without initialisers start at 0, so those items spawn only when the Inspector sets a
    /// count.
    /// </summary>
    public int countRefr = 1, countTV = 2, countMultiCooc = 4, countTeapot = 5, countSub = 7, countIpad = 1;

    public int countWash, countMicro, countCooc, countToster, countIron, countDryer, countPS, countMixer;

    /// <summary>
    /// Shelf points for each item kind. Each point needs a ForSpawnItems component, whose isEmpty
    /// flag SetItemsOnLevel reads to find a free point and then clears.
    /// </summary>
    public List<GameObject> spawnRefr = new List<GameObject>();
    public List<GameObject> spawnWash = new List<GameObject>();
    public List<GameObject> spawnTV = new List<GameObject>();
    public List<GameObject> spawnMicro = new List<GameObject>();
    public List<GameObject> spawnCooc = new List<GameObject>();
    public List<GameObject> spawnMultiCooc = new List<GameObject>();
    public List<GameObject> spawnToster = new List<GameObject>();
    public List<GameObject> spawnTeapot = new List<GameObject>();
    public List<GameObject> spawnIron = new List<GameObject>();
    public List<GameObject> spawnSub = new List<GameObject>();
    public List<GameObject> spawnDryer = new List<GameObject>();
    public List<GameObject> spawnPS = new List<GameObject>();
    public List<GameObject> spawnIpad = new List<GameObject>();
    public List<GameObject> spawnMixer = new List<GameObject>();

    /// <summary>
    /// Particle materials that SetSaleOff puts on an item's first child to match a 30, 50 or 70
    /// percent discount.
    /// </summary>
    public Material mat30, mat50, mat70;
    /// <summary>
    /// Sale prices copied into the spawned item's ForBox.sell, one field per item kind.
    /// </summary>
    public float sellRefr, sellWash, sellTV, sellMicro, sellCooc, sellMultiCooc, sellToster, sellTeapot, sellIron, sellSub, sellDryer, sellPS, sellIpad, sellMixer;

    /// <summary>
    /// Weapon choices per shopper kind. NewPersons uses a drawn entry both as the child index to
    /// activate and as the index into BasePersonController.weapons, so every entry must be valid
    /// for both.
    /// </summary>
    public List<int> manWeapons = new List<int>();
    public List<int> womanWeapons = new List<int>();
    public List<int> fatManWeapons = new List<int>();
    public List<int> fatWomanWeapons = new List<int>();

    /// <summary>
    /// Cart points. Start removes each point it uses for the eight regular carts and then draws one
    /// more for the big cart, so the list needs at least nine entries when FirstGame is "no".
    /// </summary>
    public List<GameObject> cartSpawn = new List<GameObject>();
    public GameObject cart;
    public int countSpawnPoints;

    /// <summary>
    /// Latch set by Update when the money threshold is first reached, so StartWildBot starts at
    /// most once per level load.
    /// </summary>
    public bool isWildFirst;

    /// <summary>
    /// wildPersons are the prefabs StartWildBot instantiates, one of each. wildPersonsOnLevel holds
    /// the live instances, and Update re-enables the turret once that list is empty.
    /// </summary>
    public List<GameObject> wildPersons = new List<GameObject>();
    public List<GameObject> waypoints = new List<GameObject>();
    public List<GameObject> wildPersonsOnLevel = new List<GameObject>();

    /// <summary>
    /// Looked up by name in Awake except in scene 3, where it stays null. Only code behind the
    /// scene &gt;= 4 check in Update, and StartWildBot, use it.
    /// </summary>
    private GameObject turret;
    public GameObject cartWithBallon;
    /// <summary>
    /// Points for balloon carts. Start removes each point it uses, so countOfBallonsInCart must not
    /// exceed the list's length.
    /// </summary>
    public List<GameObject> spawnBallons = new List<GameObject>();
    public int countOfBallonsInCart = 1;

    /// <summary>
    /// Build index of the active scene, cached in Awake. Start, Update, StartBossNew, StartWildBot
    /// and SetSaleOff all branch on it, and scenes 3 to 7 have their own behaviour.
    /// </summary>
    int scene;

    /// <summary>
    /// Start places 2, 3 or 4 dead-body prefabs at these points, depending on the scene, so both
    /// lists must be non-empty in those scenes.
    /// </summary>
    public List<GameObject> deadManPoints = new List<GameObject>();
    public List<GameObject> deadManPrefabs = new List<GameObject>();
    public GameObject bigCart;
    public GameObject boss;
    /// <summary>
    /// Health-bar prefabs cloned for each boss or wild person. Each clone is parented to canvas1
    /// and given the person in HealthBarBoss.boss.
    /// </summary>
    public GameObject healthCircle;
    public GameObject healthLenght;
    public GameObject canvas;
    public GameObject security_die;
    public GameObject canvas1;
    /// <summary>
    /// Found in Awake by the object name "Player". Update uses its task panel, task button and
    /// music when the wild wave is first triggered.
    /// </summary>
    public PlayerController player;

    public GameObject zombieMan;
    public GameObject zombieWoman;
    public GameObject zombieFatMan;
    public GameObject zombieFatWoman;
    /// <summary>
    /// How many zombies of each kind NewZombieOnLevel places at random enemy points during Start.
    /// </summary>
    public int countZombiesLevelMan;
    public int countZombiesLevelWoman;
    public int countZombiesLevelFatMan;
    public int countZombiesLevelFatWoman;

    public int countOnLevelNotZombieMust;
    public int countOnLevelNotZombie;

    /// <summary>
    /// How many zombies Start sends from the start spawn point (countZombies...) and from the holes
    /// (countZombiesFromHole...). Each count defaults to 10 unless the Inspector changes it.
    /// </summary>
    public int countZombiesMan = 10;
    public int countZombiesWoman = 10;
    public int countZombiesFatMan = 10;
    public int countZombiesFatWoman = 10;
    public int countZombiesFromHoleMan = 10;
    public int countZombiesFromHoleWoman = 10;
    public int countZombiesFromHoleFatMan = 10;
    public int countZombiesFromHoleFatWoman = 10;

    /// <summary>
    /// Zombie skin materials. The spawners draw one index per zombie; the Woman branches also use
    /// that index in zombiesWomanHead, so that list must be at least as long as the range drawn.
    /// </summary>
    public List<Material> zombiesMan = new List<Material>();
    public List<Material> zombiesWoman = new List<Material>();
    public List<Material> zombiesWomanHead = new List<Material>();
    public List<Material> zombiesFatMan = new List<Material>();
    public List<Material> zombiesFatWoman = new List<Material>();
    /// <summary>
    /// Hole points for NewZombieFromHole, which picks one at random for each zombie.
    /// </summary>
    public List<GameObject> spawnZombies = new List<GameObject>();

    private void Awake()
    {
        // Cached once, so later scene checks cost nothing per frame.
        scene = SceneManager.GetActiveScene().buildIndex;
        // Scene 3 has no turret lookup. Every later use of turret is guarded by scene >= 4, so the
        // null value there is never dereferenced.
        if(scene != 3)
            turret = GameObject.Find("MainTurret").gameObject;
        // Gives each group countBots free slots. For example, countBots 20 means at most 20
        // non-fat and 20 fat shoppers get a priority in NewPersons.
        for (int i = 0; i < countBots; ++i)
        {
            FatPersons.Add(false);
            NotFatPersons.Add(false);
        }
        // Copied into a list so addTargetPoint can append points at runtime without changing the
        // Inspector array.
        pointsEnemyList = new List<Transform>();
        pointsEnemyList.AddRange(pointsEnemy);
        // Throws if no active object named "Player" with a PlayerController exists when the level
        // loads.
        player = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    /// <summary>
    /// Spawns a zombie of the named kind at the given pose, marked isTransformToZombie. Each spawn
    /// gets its own two Material copies with _Progress set to 0, so changing one zombie's shader
    /// progress does not touch the shared asset. Names other than "Man", "Woman", "FatMan" and
    /// "FatWoman" spawn nothing.
    /// </summary>
    public void NewZombieReborn(Vector3 position, Quaternion rotation, string nameZombie)
    {
        if (nameZombie == "Man")
        {
            GameObject newZombie = Instantiate(zombieMan, position, rotation);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            // Walk styles 0 to 3 choose the agent speed. Any other walk value leaves the prefab's
            // speed unchanged.
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;
            // Unlike NewZombie and NewZombieOnLevel, this path does not call SetWalkAnimations.
            zombieX.isTransformToZombie = true;
            // For Man, both materials are copies of the same drawn entry. One copy goes to skinned
            // renderers and the other to plain mesh renderers, so each can be driven separately.
            int rand = Random.Range(0, zombiesMan.Count);

            zombieX.tempZombiesDisHead = new Material(zombiesMan[rand]);
            zombieX.tempZombiesDisHead.SetFloat("_Progress", 0);
            zombieX.tempZombiesDisOther = new Material(zombiesMan[rand]);
            zombieX.tempZombiesDisOther.SetFloat("_Progress", 0);

            // Every part that has a SkinnedMeshRenderer gets the head copy. Parts with only a
            // MeshRenderer get the other copy, and parts with neither are skipped.
            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombieX.tempZombiesDisHead;
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombieX.tempZombiesDisOther;
                }
            }

            // Turns every leg and arm back on. The arms list is indexed by the legs count, so it
            // must have at least as many entries.
            for (int i = 0; i < zombieX.legs.Count; ++i)
            {
                zombieX.legs[i].SetActive(true);
                zombieX.arms[i].SetActive(true);
            }
        }
        else
            if (nameZombie == "Woman")
        {
            GameObject newZombie = Instantiate(zombieWoman, position, rotation);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
            {
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
                zombieX.isWildWoman = true;
            }
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;
            zombieX.isTransformToZombie = true;
            // The same index selects both the body material and the head material, so a woman's
            // head and body come from matching list positions.
            int rand = Random.Range(0, zombiesWoman.Count);

            zombieX.tempZombiesDisHead = new Material(zombiesWomanHead[rand]);
            zombieX.tempZombiesDisHead.SetFloat("_Progress", 0);
            zombieX.tempZombiesDisOther = new Material(zombiesWoman[rand]);
            zombieX.tempZombiesDisOther.SetFloat("_Progress", 0);
            // Body parts get the body copy. The head renderer is assigned on each pass through
            // this loop, so it is set only when personParts is non-empty.
            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombieX.tempZombiesDisOther;
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombieX.tempZombiesDisOther;
                }

                if (zombieX.head.GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.head.GetComponent<SkinnedMeshRenderer>().material = zombieX.tempZombiesDisHead;
                }
                else
                    if (zombieX.head.GetComponent<MeshRenderer>())
                {
                    zombieX.head.GetComponent<MeshRenderer>().material = zombieX.tempZombiesDisHead;
                }
            }

            for (int i = 0; i < zombieX.legs.Count; ++i)
            {
                zombieX.legs[i].SetActive(true);
                zombieX.arms[i].SetActive(true);
            }
        }
        else
            if (nameZombie == "FatMan")
        {
            GameObject newZombie = Instantiate(zombieFatMan, position, rotation);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
            {
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
                zombieX.isWildWoman = true;
            }
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;
            zombieX.isTransformToZombie = true;
            int rand = Random.Range(0, zombiesFatMan.Count);

            zombieX.tempZombiesDisHead = new Material(zombiesFatMan[rand]);
            zombieX.tempZombiesDisHead.SetFloat("_Progress", 0);
            zombieX.tempZombiesDisOther = new Material(zombiesFatMan[rand]);
            zombieX.tempZombiesDisOther.SetFloat("_Progress", 0);
            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombieX.tempZombiesDisHead;
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombieX.tempZombiesDisOther;
                }
            }

            for (int i = 0; i < zombieX.legs.Count; ++i)
            {
                zombieX.legs[i].SetActive(true);
                zombieX.arms[i].SetActive(true);
            }
        }
        else
            if (nameZombie == "FatWoman")
        {
            GameObject newZombie = Instantiate(zombieFatWoman, position, rotation);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
            {
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
                zombieX.isWildWoman = true;
            }
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;
            zombieX.isTransformToZombie = true;
            int rand = Random.Range(0, zombiesFatWoman.Count);

            zombieX.tempZombiesDisHead = new Material(zombiesFatWoman[rand]);
            zombieX.tempZombiesDisHead.SetFloat("_Progress", 0);
            zombieX.tempZombiesDisOther = new Material(zombiesFatWoman[rand]);
            zombieX.tempZombiesDisOther.SetFloat("_Progress", 0);
            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombieX.tempZombiesDisHead;
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombieX.tempZombiesDisOther;
                }
            }

            for (int i = 0; i < zombieX.legs.Count; ++i)
            {
                zombieX.legs[i].SetActive(true);
                zombieX.arms[i].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Spawns a zombie of the named kind at startSpawnPoint, sets its speed from the walk style and
    /// applies walk animations. Every renderer gets the drawn list material, with no per-zombie
    /// copy and no _Progress setup. Unknown names spawn nothing.
    /// </summary>
    public void NewZombie(string nameZombie)
    {
        if (nameZombie == "Man")
        {
            GameObject newZombie = Instantiate(zombieMan, startSpawnPoint.transform.position, startSpawnPoint.transform.rotation);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            if(zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;
            // Runs after the speed is set.
            zombieX.SetWalkAnimations();
            // Draws one material index for the whole body, so every part of this zombie matches.
            int rand = Random.Range (0, zombiesMan.Count);

            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombiesMan[rand];
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombiesMan[rand];
                }
            }
        }
        else
            if (nameZombie == "Woman")
        {
            GameObject newZombie = Instantiate(zombieWoman, startSpawnPoint.transform.position, startSpawnPoint.transform.rotation);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
            {
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
                zombieX.isWildWoman = true;
            }
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;
            zombieX.SetWalkAnimations();
            int rand = Random.Range(0, zombiesWoman.Count);

            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombiesWoman[rand];
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombiesWoman[rand];
                }

                if (zombieX.head.GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.head.GetComponent<SkinnedMeshRenderer>().material = zombiesWomanHead[rand];
                }
                else
                    if (zombieX.head.GetComponent<MeshRenderer>())
                {
                    zombieX.head.GetComponent<MeshRenderer>().material = zombiesWomanHead[rand];
                }
            }
        }
        else
            if (nameZombie == "FatMan")
        {
            GameObject newZombie = Instantiate(zombieFatMan, startSpawnPoint.transform.position, startSpawnPoint.transform.rotation);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
            {
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
                zombieX.isWildWoman = true;
            }
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;
            zombieX.SetWalkAnimations();
            int rand = Random.Range(0, zombiesFatMan.Count);

            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombiesFatMan[rand];
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombiesFatMan[rand];
                }
            }
        }
        else
            if (nameZombie == "FatWoman")
        {
            GameObject newZombie = Instantiate(zombieFatWoman, startSpawnPoint.transform.position, startSpawnPoint.transform.rotation);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
            {
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
                zombieX.isWildWoman = true;
            }
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;
            zombieX.SetWalkAnimations();
            int rand = Random.Range(0, zombiesFatWoman.Count);

            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombiesFatWoman[rand];
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombiesFatWoman[rand];
                }
            }
        }
    }
    /// <summary>
    /// Same as NewZombie, except each zombie appears at a random point from pointsEnemyList, so it
    /// depends on Awake having filled that list.
    /// </summary>
    public void NewZombieOnLevel(string nameZombie)
    {
        if (nameZombie == "Man")
        {
            // The point is drawn independently for each zombie, so two zombies can share a point.
            Transform point = pointsEnemyList[Random.Range(0, pointsEnemyList.Count)];
            GameObject newZombie = Instantiate(zombieMan, point.position, point.rotation);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;
            zombieX.SetWalkAnimations();
            int rand = Random.Range(0, zombiesMan.Count);

            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombiesMan[rand];
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombiesMan[rand];
                }
            }
        }
        else
            if (nameZombie == "Woman")
        {
            // Woman branch at a random enemy point. The head material uses the same index as the
            // body material.
            Transform point = pointsEnemyList[Random.Range(0, pointsEnemyList.Count)];
            GameObject newZombie = Instantiate(zombieWoman, point.position, point.rotation);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
            {
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
                zombieX.isWildWoman = true;
            }
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;
            zombieX.SetWalkAnimations();
            int rand = Random.Range(0, zombiesWoman.Count);

            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombiesWoman[rand];
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombiesWoman[rand];
                }

                if (zombieX.head.GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.head.GetComponent<SkinnedMeshRenderer>().material = zombiesWomanHead[rand];
                }
                else
                    if (zombieX.head.GetComponent<MeshRenderer>())
                {
                    zombieX.head.GetComponent<MeshRenderer>().material = zombiesWomanHead[rand];
                }
            }
        }
        else
            if (nameZombie == "FatMan")
        {
            // FatMan branch at a random enemy point.
            Transform point = pointsEnemyList[Random.Range(0, pointsEnemyList.Count)];
            GameObject newZombie = Instantiate(zombieFatMan, point.position, point.rotation);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
            {
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
                zombieX.isWildWoman = true;
            }
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;
            zombieX.SetWalkAnimations();
            int rand = Random.Range(0, zombiesFatMan.Count);

            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombiesFatMan[rand];
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombiesFatMan[rand];
                }
            }
        }
        else
            if (nameZombie == "FatWoman")
        {
            // FatWoman branch at a random enemy point.
            Transform point = pointsEnemyList[Random.Range(0, pointsEnemyList.Count)];
            GameObject newZombie = Instantiate(zombieFatWoman, point.position, point.rotation);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
            {
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
                zombieX.isWildWoman = true;
            }
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;
            zombieX.SetWalkAnimations();
            int rand = Random.Range(0, zombiesFatWoman.Count);

            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombiesFatWoman[rand];
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombiesFatWoman[rand];
                }
            }
        }
    }
    //////////////свежие зомби////////////
    public void NewZombieFromHole(string nameZombie)
    {

        // Each hole zombie is created at a random hole with zero scale, its body capsule collider
        // off, its Zombie component disabled and its NavMeshAgent disabled. As spawned, it is
        // invisible and does not collide, think or move; count is then set to 1.
        if (nameZombie == "Man")
        {
            // The material index is drawn before the hole, and all parts of this zombie share it.
            int rand = Random.Range(0, zombiesMan.Count);
            // The int overload of Random.Range excludes the maximum, so holeIndex can pick any hole.
            int holeIndex = Random.Range(0, spawnZombies.Count);
            GameObject newZombie = Instantiate(zombieMan, spawnZombies[holeIndex].transform.position, spawnZombies[holeIndex].transform.rotation);
            // Zero scale keeps the new zombie invisible at the hole.
            newZombie.transform.localScale = new Vector3(0, 0, 0);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            // Throws if the zombie's body has no CapsuleCollider.
            zombieX.body.GetComponent<CapsuleCollider>().enabled = false;
            // The speed below is still written to navMeshAgent even though the agent and the
            // component are both disabled.
            zombieX.enabled = false;
            newZombie.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;

            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombiesMan[rand];
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombiesMan[rand];
                }
            }
            // count is set only in this hole path, after the materials are applied.
            zombieX.count = 1;
        }
        else
            if (nameZombie == "Woman")
        {
            // Woman hole zombie. The head uses zombiesWomanHead at the body's index, and walk 2
            // also sets isWildWoman.
            int rand = Random.Range(0, zombiesWoman.Count);
            int holeIndex = Random.Range(0, spawnZombies.Count);
            GameObject newZombie = Instantiate(zombieWoman, spawnZombies[holeIndex].transform.position, spawnZombies[holeIndex].transform.rotation);
            newZombie.transform.localScale = new Vector3(0, 0, 0);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            zombieX.body.GetComponent<CapsuleCollider>().enabled = false;
            zombieX.enabled = false;
            newZombie.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
            {
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
                zombieX.isWildWoman = true;
            }
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;

            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombiesWoman[rand];
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombiesWoman[rand];
                }

                if (zombieX.head.GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.head.GetComponent<SkinnedMeshRenderer>().material = zombiesWomanHead[rand];
                }
                else
                    if (zombieX.head.GetComponent<MeshRenderer>())
                {
                    zombieX.head.GetComponent<MeshRenderer>().material = zombiesWomanHead[rand];
                }
            }
            zombieX.count = 1;
        }
        else
            if (nameZombie == "FatMan")
        {
            // FatMan hole zombie, built like the Man one apart from the isWildWoman flag.
            int rand = Random.Range(0, zombiesFatMan.Count);
            int holeIndex = Random.Range(0, spawnZombies.Count);
            GameObject newZombie = Instantiate(zombieFatMan, spawnZombies[holeIndex].transform.position, spawnZombies[holeIndex].transform.rotation);
            newZombie.transform.localScale = new Vector3(0, 0, 0);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            zombieX.body.GetComponent<CapsuleCollider>().enabled = false;
            zombieX.enabled = false;
            newZombie.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
            {
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
                zombieX.isWildWoman = true;
            }
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;

            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombiesFatMan[rand];
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombiesFatMan[rand];
                }
            }
            zombieX.count = 1;
        }
        else
            if (nameZombie == "FatWoman")
        {
            // FatWoman hole zombie, built like the FatMan one.
            int rand = Random.Range(0, zombiesFatWoman.Count);
            int holeIndex = Random.Range(0, spawnZombies.Count);
            GameObject newZombie = Instantiate(zombieFatWoman, spawnZombies[holeIndex].transform.position, spawnZombies[holeIndex].transform.rotation);
            newZombie.transform.localScale = new Vector3(0, 0, 0);
            Zombie zombieX = newZombie.GetComponent<Zombie>();
            zombieX.body.GetComponent<CapsuleCollider>().enabled = false;
            zombieX.enabled = false;
            newZombie.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            if (zombieX.walk == 0)
                zombieX.navMeshAgent.speed = zombieX.speed_walk;
            else
            if (zombieX.walk == 1)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_arm;
            else
            if (zombieX.walk == 2)
            {
                zombieX.navMeshAgent.speed = zombieX.speed_walk_jump;
                zombieX.isWildWoman = true;
            }
            else
            if (zombieX.walk == 3)
                zombieX.navMeshAgent.speed = zombieX.speed_walk_down;

            for (int i = 0; i < zombieX.personParts.Count; ++i)
            {
                if (zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<SkinnedMeshRenderer>().material = zombiesFatWoman[rand];
                }
                else
                    if (zombieX.personParts[i].GetComponent<MeshRenderer>())
                {
                    zombieX.personParts[i].GetComponent<MeshRenderer>().material = zombiesFatWoman[rand];
                }
            }
            zombieX.count = 1;
        }
    }
    /// <summary>
    /// Runs after Awake, so the enemy-point list and slot flags exist. The order below is zombies,
    /// dead bodies, balloon carts, then stock, carts and cash points when FirstGame is "no", and
    /// shoppers last.
    /// </summary>
    void Start ()
    {
        // Zombies spawn in scene 3 only when the saved FirstGame string is "no", and always in
        // scenes 4 to 7. Other scenes get none.
        if (((scene == 3 && PlayerPrefs.GetString("FirstGame") == "no") || (scene == 4) || (scene == 5) || (scene == 6) || (scene == 7)))
        {
            for (int i = 0; i < countZombiesMan; ++i)
            {
                NewZombie("Man");
            }

            for (int i = 0; i < countZombiesWoman; ++i)
            {
                NewZombie("Woman");
            }

            for (int i = 0; i < countZombiesFatMan; ++i)
            {
                NewZombie("FatMan");
            }

            for (int i = 0; i < countZombiesFatWoman; ++i)
            {
                NewZombie("FatWoman");
            }

            // Hole zombies follow, using the hole counts and spawnZombies.
            for (int i = 0; i < countZombiesFromHoleMan; ++i)
            {
                NewZombieFromHole("Man");
            }

            for (int i = 0; i < countZombiesFromHoleWoman; ++i)
            {
                NewZombieFromHole("Woman");
            }

            for (int i = 0; i < countZombiesFromHoleFatMan; ++i)
            {
                NewZombieFromHole("FatMan");
            }

            for (int i = 0; i < countZombiesFromHoleFatWoman; ++i)
            {
                NewZombieFromHole("FatWoman");
            }
           
            // Zombies at random enemy points come last.
            for (int i = 0; i < countZombiesLevelMan; ++i)
            {
                NewZombieOnLevel("Man");
            }

            for (int i = 0; i < countZombiesLevelWoman; ++i)
            {
                NewZombieOnLevel("Woman");
            }

            for (int i = 0; i < countZombiesLevelFatMan; ++i)
            {
                NewZombieOnLevel("FatMan");
            }

            for (int i = 0; i < countZombiesLevelFatWoman; ++i)
            {
                NewZombieOnLevel("FatWoman");
            }
        }
        // Dead-body count by scene: 2 in scene 3 (only when FirstGame is "no"), 3 in scene 4, and
        // 4 in scenes 5 to 7.
        if (scene == 3 && PlayerPrefs.GetString("FirstGame") == "no")
        {
            for (int i = 0; i < 2; ++i)
            {
                // Prefab, position point and rotation point are three separate draws, and the same
                // point can be drawn again in later passes.
                GameObject deadMan = Instantiate(deadManPrefabs[Random.Range(0,deadManPrefabs.Count)], deadManPoints[Random.Range(0, deadManPoints.Count)].transform.position, deadManPoints[Random.Range(0, deadManPoints.Count)].transform.rotation);
                // Replaces the yaw with a random int angle from 0 to 359, keeping only the pitch
                // and roll of the drawn rotation.
                deadMan.transform.eulerAngles = new Vector3(deadMan.transform.eulerAngles.x, Random.Range(0, 360), deadMan.transform.eulerAngles.z);
            }
        }
        else
            if (scene == 4)
        {
            for (int i = 0; i < 3; ++i)
            {
                GameObject deadMan = Instantiate(deadManPrefabs[Random.Range(0, deadManPrefabs.Count)], deadManPoints[Random.Range(0, deadManPoints.Count)].transform.position, deadManPoints[Random.Range(0, deadManPoints.Count)].transform.rotation);
                deadMan.transform.eulerAngles = new Vector3(deadMan.transform.eulerAngles.x, Random.Range(0, 360), deadMan.transform.eulerAngles.z);
            }
        }
        else
            if (scene == 5 || scene == 6 || scene == 7)
        {
            for (int i = 0; i < 4; ++i)
            {
                GameObject deadMan = Instantiate(deadManPrefabs[Random.Range(0, deadManPrefabs.Count)], deadManPoints[Random.Range(0, deadManPoints.Count)].transform.position, deadManPoints[Random.Range(0, deadManPoints.Count)].transform.rotation);
                deadMan.transform.eulerAngles = new Vector3(deadMan.transform.eulerAngles.x, Random.Range(0, 360), deadMan.transform.eulerAngles.z);
            }
        }

        // Runs in every scene. Each balloon cart gets a random point, facing at Euler x 270 with a
        // random yaw.
        for (int i = 0; i < countOfBallonsInCart; ++i)
        {
            int rand = Random.Range(0, spawnBallons.Count);
             Instantiate(cartWithBallon, spawnBallons[rand].transform.position, Quaternion.Euler(270, Random.Range(0, 360), 0));
            // Removing the used point means no two balloon carts share a spot. The list shrinks by
            // one per cart, and the removal changes the Inspector list for the rest of the level.
            spawnBallons.Remove(spawnBallons[rand].gameObject);
        }

        // Stock, carts and cash points are set up only when the saved FirstGame string is "no".
        if (PlayerPrefs.GetString("FirstGame") == "no")
        {
            // Runs before the carts, so every item placement finishes first.
            SetItemsOnLevel();
            int count = 0;
            // Eight regular carts, each taken from the pool at a distinct point because each
            // chosen point is removed.
            for (int i = 0; i < 8; ++i)
            {
                int rand = Random.Range(0, cartSpawn.Count);
                GameObjectPool.Spawn(cart, cartSpawn[rand].transform.position, Quaternion.Euler(270, Random.Range(0, 360), 0));
                cartSpawn.Remove(cartSpawn[rand].gameObject);
            }

            // The big cart's point is drawn from the points left after the eight removals and is
            // not removed itself.
            int bigCartIndex = Random.Range(0, cartSpawn.Count);
           GameObjectPool.Spawn(bigCart, cartSpawn[bigCartIndex].transform.position, Quaternion.Euler(270, Random.Range(0, 360), 0));

            // For each entry reached, a draw from 0 to 99 above 50 (51 to 99, 49 chances in 100)
            // deactivates that cash point and removes it from the list. Otherwise count goes up.
            for (int i = 0; i < pointsCassList.Count; ++i)
            {
                int rand = Random.Range(0, 100);
                if (rand > 50)
                {
                    pointsCassList[i].SetActive(false);
                    pointsCassList.Remove(pointsCassList[i].gameObject);
                }
                else
                    ++count;
            }
            // When every kept point was counted, one random remaining point is set active. If the
            // list is empty at this point, Random.Range(0, 0) returns 0 and the index is out of
            // range.
            if (count == pointsCassList.Count)
            {
                pointsCassList[Random.Range(0, pointsCassList.Count)].SetActive(true);
            }
        }

        // Non-fat priorities start at countBots + 1, so with countBots 20 they run 21 to 40 while
        // fat ones run 1 to 20. The two groups never share a priority value.
        NewPersons(man, countMan, manWeapons, NotFatPersons, countBots + 1);
        NewPersons(woman, countWoman, womanWeapons, NotFatPersons, countBots + 1);
        // Fat shoppers share the FatPersons slots, so fat men fill slots first and fat women take
        // the rest.
        NewPersons(fatMan, countFatMan, fatManWeapons, FatPersons, 1);
        NewPersons(fatWoman, countFatWoman, fatWomanWeapons, FatPersons, 1);
    }

    /// <summary>
    /// The shoppers the level starts with, at random target points. Each holds a weapon drawn from
    /// its kind's list and takes the first free avoidance slot, numbered from firstPriority, which
    /// Die and StartNewBot read back.
    /// </summary>
    void NewPersons(GameObject prefab, int count, List<int> weaponIndices, List<bool> slots, int firstPriority)
    {
        // Each shopper gets its own random point, so several can share one.
        for (int i = 0; i < count; ++i)
        {
            Transform point = pointsEnemyList[Random.Range(0, pointsEnemyList.Count)];
            GameObject Newperson = Instantiate(prefab, point.position, point.rotation);
            // One weapon index per shopper, drawn uniformly from the kind's list. The list must be
            // non-empty.
            int weapon = weaponIndices[Random.Range(0, weaponIndices.Count)];
            // The same index turns on both a direct child of the prefab and the matching entry in
            // BasePersonController.weapons.
            Newperson.transform.GetChild(weapon).gameObject.SetActive(true);
            Newperson.GetComponent<BasePersonController>().weapons[weapon].SetActive(true);
            // Linear search for the first free slot. If all slots are taken, the agent keeps its
            // prefab avoidance priority and no slot is marked.
            for (int j = 0; j < slots.Count; j++)
            {
                if (slots[j] == false)
                {
                    // Unity's NavMeshAgent avoidance priority runs from 0 to 99, so countBots * 2
                    // should stay within that range. With countBots 50, the last non-fat slot
                    // would be 100.
                    Newperson.GetComponent<UnityEngine.AI.NavMeshAgent>().avoidancePriority = j + firstPriority;
                    slots[j] = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Scenes below 4 do nothing here, which also keeps the null turret of scene 3 untouched.
    /// </summary>
    public void Update()
    {
        if (scene >= 4)
        {
            if (scene == 4)
            {
                // Thresholds per scene: 5000 for scene 4, 7500 for 5, 10000 for 6 and 12500 for 7,
                // which is 5000 + 2500 * (scene - 4). The money is read from PlayerPrefs every
                // frame.
                if (PlayerPrefs.GetInt("Money") >= 5000 && !isWildFirst)
                {
                    isWildFirst = true;
                    // The task panel, button sprite and music appear only while wildprepareBoss1
                    // is 0. StartWildBot sets it to 1, so on later plays this scene skips the
                    // prompt but still starts the wave.
                    if (PlayerPrefs.GetInt("wildprepareBoss1") == 0)
                    {
                        player.tasks_wild.SetActive(true);
                        player.task_button.GetComponent<changeSprite>().enabled = true;
                        player.InstMusic(player.newWeapon_music);
                    }
                    // Started by name, so the string must match the coroutine's method name.
                    StartCoroutine("StartWildBot");
                }

            }
            else
            if (scene == 5)
            {
                // Scene 5 follows the same pattern, with the 7500 threshold and the
                // wildprepareBoss2 key.
                if (PlayerPrefs.GetInt("Money") >= 7500 && !isWildFirst)
                {
                    isWildFirst = true;
                    if (PlayerPrefs.GetInt("wildprepareBoss2") == 0)
                    {
                        player.tasks_wild.SetActive(true);
                        player.task_button.GetComponent<changeSprite>().enabled = true;
                        player.InstMusic(player.newWeapon_music);
                    }
                    StartCoroutine("StartWildBot");
                }

            }
            else
            if (scene == 6)
            {
                // Scene 6: 10000 threshold and wildprepareBoss3 key.
                if (PlayerPrefs.GetInt("Money") >= 10000 && !isWildFirst)
                {
                    isWildFirst = true;
                    if (PlayerPrefs.GetInt("wildprepareBoss3") == 0)
                    {
                        player.tasks_wild.SetActive(true);
                        player.task_button.GetComponent<changeSprite>().enabled = true;
                        player.InstMusic(player.newWeapon_music);
                    }
                    StartCoroutine("StartWildBot");
                }

            }
            else
                if (scene == 7)
                {
                    // Scene 7: 12500 threshold and wildprepareBoss4 key.
                    if (PlayerPrefs.GetInt("Money") >= 12500 && !isWildFirst)
                    {
                        isWildFirst = true;
                        if (PlayerPrefs.GetInt("wildprepareBoss4") == 0)
                        {
                            player.tasks_wild.SetActive(true);
                            player.task_button.GetComponent<changeSprite>().enabled = true;
                            player.InstMusic(player.newWeapon_music);
                        }
                        StartCoroutine("StartWildBot");
                    }
                }

            // Undoes what StartWildBot switched off once no wild persons remain. Before the wave
            // starts, ForTurret is still enabled, so this block does nothing.
            if (wildPersonsOnLevel.Count == 0 && (!turret.GetComponent<ForTurret>().enabled))
            {
                turret.GetComponent<ForTurret>().enabled = true;
                turret.GetComponent<Animator>().enabled = true;
                turret.GetComponent<AudioSource>().enabled = true;
                // Child 1 of the turret and the ForDetectTarget on its parent's second child are
                // turned back on, and child 3 is hidden again. This mirrors StartWildBot step for
                // step.
                turret.transform.GetChild(1).gameObject.SetActive(true);
                turret.transform.parent.GetChild(1).GetChild(0).GetComponent<ForDetectTarget>().enabled = true;
                turret.transform.GetChild(3).gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Saves the boss flags first, waits 1 to 9 seconds, then spawns the boss at startSpawnPoint.
    /// The boss's child and weapon index come from the scene, and health goes into both life and
    /// allLife. It then adds the two health bars and saves the unlock and prepare keys.
    /// </summary>
    IEnumerator StartBossNew(float health)
    {
        // Scene 3 saves Boss1. Other scenes derive the key from health: 700 gives 700 / 100 - 5 =
        // 2, so Boss2. Health values that are not 600 or more, in whole hundreds, give other key
        // suffixes.
        if (scene == 3)
        {
            PlayerPrefs.SetInt("Boss1", 1);
        }
        else
            PlayerPrefs.SetInt("Boss"+((int)health/100 - 5).ToString(), 1);
        PlayerPrefs.Save();

        // The float overload of Random.Range can return both ends, so the delay is 1 to 9 seconds
        // inclusive.
        yield return new WaitForSeconds(Random.Range(1f, 9f));
        GameObject newBoss = Instantiate(boss, startSpawnPoint.transform.position, startSpawnPoint.transform.rotation);
        // Scene 3 activates child 2 and weapons[2], and each later scene moves one index up. The
        // boss prefab needs enough children and weapons for the highest scene used.
        newBoss.transform.GetChild(scene - 1).gameObject.SetActive(true);
        newBoss.GetComponent<BasePersonController>().weapons[scene-1].gameObject.SetActive(true);
        // Scene 3 gives boss number 1, matching the "unlock1" and "prepareBoss1" keys saved below.
        newBoss.GetComponent<BasePersonController>().numberBoss = scene - 2;
        newBoss.GetComponent<BasePersonController>().life = health;
        newBoss.GetComponent<BasePersonController>().allLife = health;
        // Two bars are made for each boss, a circle and a line, both parented to canvas1 and
        // pointed at the boss through HealthBarBoss.boss. Only their local rotations differ.
        GameObject healthCircleBar = Instantiate(healthCircle, transform.position, Quaternion.Euler(0, 0, 0));
        healthCircleBar.transform.parent = canvas1.transform;
        healthCircleBar.GetComponent<HealthBarBoss>().boss = newBoss.gameObject;
        healthCircleBar.GetComponent<RectTransform>().localRotation = Quaternion.Euler(90, 0, 0);

        GameObject healthLineBar = Instantiate(healthLenght, transform.position, Quaternion.Euler(0, 0, 0));
        healthLineBar.transform.parent = canvas1.transform;
        healthLineBar.GetComponent<HealthBarBoss>().boss = newBoss.gameObject;
        healthLineBar.GetComponent<RectTransform>().localRotation = Quaternion.Euler(45, 316, 357);

        PlayerPrefs.SetInt("unlock" + (scene - 2).ToString(), 1);
        PlayerPrefs.SetInt("prepareBoss" + (scene - 2).ToString(), 1);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// Waits 1 to 9 seconds, then disables the turret parts that Update later restores. It spawns
    /// one instance of each wild prefab with health bars and starts their audio, with the first at
    /// full volume. Last, it saves the wild unlock flags for this scene.
    /// </summary>
    IEnumerator StartWildBot()
    {
        yield return new WaitForSeconds(Random.Range(1f, 9f));

        // No yield separates these disables from the spawns below, so Update never sees a disabled
        // turret with an empty wildPersonsOnLevel in between, unless wildPersons itself is empty.
        turret.GetComponent<ForTurret>().enabled = false;
        turret.GetComponent<Animator>().enabled = false;
        turret.GetComponent<AudioSource>().enabled = false;
        turret.transform.GetChild(1).gameObject.SetActive(false);
        turret.transform.parent.GetChild(1).GetChild(0).GetComponent<ForDetectTarget>().enabled = false;
        // Tilts the turret to -10 degrees on x and zeroes z, keeping its current yaw.
        turret.transform.localEulerAngles = new Vector3(-10, turret.transform.localEulerAngles.y, 0);
        turret.transform.GetChild(3).gameObject.SetActive(true);

        GameObject wildPerson = null;
        for (int i = 0; i < wildPersons.Count; ++i)
        {
            // The int overload excludes the top value, so each wild person gets weapon 3 or 4,
            // used as both the child index and the weapons index.
            int rand = Random.Range(3, 5);
            wildPerson = Instantiate(wildPersons[i], startSpawnPoint.transform.position, startSpawnPoint.transform.rotation);
            wildPerson.transform.GetChild(rand).gameObject.SetActive(true);
            wildPerson.GetComponent<BasePersonController>().weapons[rand].gameObject.SetActive(true);
            // Health grows by 50 per scene after 4: 300 in scene 4, 350 in 5, 400 in 6 and 450 in
            // 7. allLife gets the same value, so the bars start full.
            wildPerson.GetComponent<BasePersonController>().life = 300 + 50 * (scene - 4);
            wildPerson.GetComponent<BasePersonController>().allLife = 300 + 50 * (scene - 4);
            // Each instance joins the list that Update watches to restore the turret.
            wildPersonsOnLevel.Add(wildPerson.gameObject);

            // One circle bar and one line bar per wild person, set up like the boss bars.
            GameObject healthCircleBar = Instantiate(healthCircle, transform.position, Quaternion.Euler(0, 0, 0));
            healthCircleBar.transform.parent = canvas1.transform;
            healthCircleBar.GetComponent<HealthBarBoss>().boss = wildPerson.gameObject;
            healthCircleBar.GetComponent<RectTransform>().localRotation = Quaternion.Euler(90, 0, 0);

            GameObject healthLineBar = Instantiate(healthLenght, transform.position, Quaternion.Euler(0, 0, 0));
            healthLineBar.transform.parent = canvas1.transform;
            healthLineBar.GetComponent<HealthBarBoss>().boss = wildPerson.gameObject;
            healthLineBar.GetComponent<RectTransform>().localRotation = Quaternion.Euler(45, 316, 357);
        }
        // Every wild person's AudioSource plays, but only the first one's volume is set, to 1. The
        // others keep their prefab volume.
        for (int i = 0; i < wildPersonsOnLevel.Count; ++i)
        {
            wildPersonsOnLevel[i].GetComponent<AudioSource>().Play();
            if (i == 0)
            {
                wildPersonsOnLevel[i].GetComponent<AudioSource>().volume = 1;
            }
        }
        // Keys are numbered from scene - 3, so scene 4 writes "wildunlock1" and
        // "wildprepareBoss1", the key Update checks before showing the prompt.
        PlayerPrefs.SetInt("wildunlock" + (scene - 3).ToString(), 1);
        PlayerPrefs.SetInt("wildprepareBoss" + (scene - 3).ToString(), 1);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// Gives an item a discount tier (sprite, percent and particle look) and then activates it.
    /// Every item SetItemsOnLevel places passes through here.
    /// </summary>
    public void SetSaleOff(GameObject item)
    {
        // Random tiers apply only when scene minus the saved CountShops equals 2. Every other case
        // gets the fixed 30 percent tier in the else branch.
        if ((scene - PlayerPrefs.GetInt("CountShops")) == 2)
        {
            // The draw runs from 0 to 99. With pers30 30 and pers50 40, values 0 to 30 give 30
            // off, 31 to 69 give 50 off, and 70 to 99 give 70 off.
            int rand = Random.Range(0, 100);
            float pers30, pers50, pers70;
            pers30 = item.GetComponent<ForBox>().pers30;
            pers50 = item.GetComponent<ForBox>().pers50;
            pers70 = item.GetComponent<ForBox>().pers70;
            // The first tier includes the pers30 boundary, so it covers pers30 + 1 values. pers70
            // is read but not used in the tests, so the 70 tier takes whatever the first two
            // leave.
            if ((rand >= 0) && (rand <= pers30))
            {
                item.GetComponent<ForBox>().imageSaleOff = Resources.Load<Sprite>("-30");
                item.GetComponent<ForBox>().saleOff = 30;
                item.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = Color.yellow;
                item.transform.GetChild(0).GetComponent<ParticleSystemRenderer>().sharedMaterial = mat30;
            }
                else if ((rand > pers30) && (rand < (pers30 + pers50)))
            {
                item.GetComponent<ForBox>().imageSaleOff = Resources.Load<Sprite>("-50");
                item.GetComponent<ForBox>().saleOff = 50;
                item.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = new Color(1, 0.56f, 0, 1);
                item.transform.GetChild(0).GetComponent<ParticleSystemRenderer>().sharedMaterial = mat50;
            }
            else if (rand >= (pers30 + pers50))
            {
                item.GetComponent<ForBox>().imageSaleOff = Resources.Load<Sprite>("-70");
                item.GetComponent<ForBox>().saleOff = 70;
                item.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = Color.red;
                item.transform.GetChild(0).GetComponent<ParticleSystemRenderer>().sharedMaterial = mat70;
            }
        }
        else
        {
                // Fixed tier: 30 percent, yellow particles and mat30.
                item.GetComponent<ForBox>().imageSaleOff = Resources.Load<Sprite>("-30");
                item.GetComponent<ForBox>().saleOff = 30;
                item.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = Color.yellow;
                item.transform.GetChild(0).GetComponent<ParticleSystemRenderer>().sharedMaterial = mat30;
        }
        // Activation comes last, after the discount, sprite and particle settings are in place.
        item.SetActive(true);
    }

    /// <summary>
    /// For each item kind, places up to its count at the first free points in its spawn list, in
    /// list order. Each placement marks the point as taken, so the next pass moves on. When no free
    /// point remains, that pass spawns nothing.
    /// </summary>
    public void SetItemsOnLevel()
    {
        // Each outer pass places at most one item because of the break below. countRefr 1 fills
        // only the first empty fridge point.
        for (int i = 0; i < countRefr; ++i)
        {
            for (int j = 0; j < spawnRefr.Count; ++j)
            {
                if (spawnRefr[j].GetComponent<ForSpawnItems>().isEmpty == true)
                {
                    // Taken from GameObjectPool at the point's position, but with the prefab's own
                    // rotation rather than the point's.
                    GameObject itemX = GameObjectPool.Spawn(Refr, spawnRefr[j].transform.position, Refr.transform.rotation);
                    // Marking the point taken here is what makes the next outer pass choose a
                    // different point.
                    spawnRefr[j].GetComponent<ForSpawnItems>().isEmpty = false;
                    // The collider is switched on explicitly, since a pooled object may come back
                    // with it disabled.
                    itemX.GetComponent<BoxCollider>().enabled = true;
                    // The item keeps a link to its shelf point in ForBox.point.
                    itemX.GetComponent<ForBox>().point = spawnRefr[j].gameObject;
                    itemX.GetComponent<ForBox>().sell = sellRefr;
                    // SetSaleOff also activates the item, so it stays inactive until its discount
                    // is chosen.
                    SetSaleOff(itemX);
                    break;
                }
            }
        }

        // Washers, placed the same way as fridges. countWash has no initialiser, so none spawn
        // unless the Inspector sets it.
        for (int i = 0; i < countWash; ++i)
        {
            for (int j = 0; j < spawnWash.Count; ++j)
            {
                if (spawnWash[j].GetComponent<ForSpawnItems>().isEmpty == true)
                {
                    GameObject itemX = GameObjectPool.Spawn(Wash, spawnWash[j].transform.position, Wash.transform.rotation);
                    spawnWash[j].GetComponent<ForSpawnItems>().isEmpty = false;
                    itemX.GetComponent<BoxCollider>().enabled = true;
                    itemX.GetComponent<ForBox>().point = spawnWash[j].gameObject;
                    itemX.GetComponent<ForBox>().sell = sellWash;
                    SetSaleOff(itemX);
                    break;
                }
            }
        }

        // TVs, placed the same way, default count 2.
        for (int i = 0; i < countTV; ++i)
        {
            for (int j = 0; j < spawnTV.Count; ++j)
            {
                if (spawnTV[j].GetComponent<ForSpawnItems>().isEmpty == true)
                {
                    GameObject itemX = GameObjectPool.Spawn(TV, spawnTV[j].transform.position, TV.transform.rotation);
                    spawnTV[j].GetComponent<ForSpawnItems>().isEmpty = false;
                    itemX.GetComponent<BoxCollider>().enabled = true;
                    itemX.GetComponent<ForBox>().point = spawnTV[j].gameObject;
                    itemX.GetComponent<ForBox>().sell = sellTV;
                    SetSaleOff(itemX);
                    break;
                }
            }
        }

        // Microwaves. The count has no initialiser, so it defaults to 0.
        for (int i = 0; i < countMicro; ++i)
        {
            for (int j = 0; j < spawnMicro.Count; ++j)
            {
                if (spawnMicro[j].GetComponent<ForSpawnItems>().isEmpty == true)
                {
                    GameObject itemX = GameObjectPool.Spawn(Micro, spawnMicro[j].transform.position, Micro.transform.rotation);
                    spawnMicro[j].GetComponent<ForSpawnItems>().isEmpty = false;
                    itemX.GetComponent<BoxCollider>().enabled = true;
                    itemX.GetComponent<ForBox>().point = spawnMicro[j].gameObject;
                    itemX.GetComponent<ForBox>().sell = sellMicro;
                    SetSaleOff(itemX);
                    break;
                }
            }
        }

        // Cookers. The count defaults to 0.
        for (int i = 0; i < countCooc; ++i)
        {
            for (int j = 0; j < spawnCooc.Count; ++j)
            {
                if (spawnCooc[j].GetComponent<ForSpawnItems>().isEmpty == true)
                {
                    GameObject itemX = GameObjectPool.Spawn(Cooc, spawnCooc[j].transform.position, Cooc.transform.rotation);
                    spawnCooc[j].GetComponent<ForSpawnItems>().isEmpty = false;
                    itemX.GetComponent<BoxCollider>().enabled = true;
                    itemX.GetComponent<ForBox>().point = spawnCooc[j].gameObject;
                    itemX.GetComponent<ForBox>().sell = sellCooc;
                    SetSaleOff(itemX);
                    break;
                }
            }
        }

        // Multicookers, default count 4.
        for (int i = 0; i < countMultiCooc; ++i)
        {
            for (int j = 0; j < spawnMultiCooc.Count; ++j)
            {
                if (spawnMultiCooc[j].GetComponent<ForSpawnItems>().isEmpty == true)
                {
                    GameObject itemX = GameObjectPool.Spawn(MultiCooc, spawnMultiCooc[j].transform.position, MultiCooc.transform.rotation);
                    spawnMultiCooc[j].GetComponent<ForSpawnItems>().isEmpty = false;
                    itemX.GetComponent<BoxCollider>().enabled = true;
                    itemX.GetComponent<ForBox>().point = spawnMultiCooc[j].gameObject;
                    itemX.GetComponent<ForBox>().sell = sellMultiCooc;
                    SetSaleOff(itemX);
                    break;
                }
            }
        }

        // Toasters. The count defaults to 0.
        for (int i = 0; i < countToster; ++i)
        {
            for (int j = 0; j < spawnToster.Count; ++j)
            {
                if (spawnToster[j].GetComponent<ForSpawnItems>().isEmpty == true)
                {
                    GameObject itemX = GameObjectPool.Spawn(Toster, spawnToster[j].transform.position, Toster.transform.rotation);
                    spawnToster[j].GetComponent<ForSpawnItems>().isEmpty = false;
                    itemX.GetComponent<BoxCollider>().enabled = true;
                    itemX.GetComponent<ForBox>().point = spawnToster[j].gameObject;
                    itemX.GetComponent<ForBox>().sell = sellToster;
                    SetSaleOff(itemX);
                    break;
                }
            }
        }

        // Teapots, default count 5.
        for (int i = 0; i < countTeapot; ++i)
        {
            for (int j = 0; j < spawnTeapot.Count; ++j)
            {
                if (spawnTeapot[j].GetComponent<ForSpawnItems>().isEmpty == true)
                {
                    GameObject itemX = GameObjectPool.Spawn(Teapot, spawnTeapot[j].transform.position, Teapot.transform.rotation);
                    spawnTeapot[j].GetComponent<ForSpawnItems>().isEmpty = false;
                    itemX.GetComponent<BoxCollider>().enabled = true;
                    itemX.GetComponent<ForBox>().point = spawnTeapot[j].gameObject;
                    itemX.GetComponent<ForBox>().sell = sellTeapot;
                    SetSaleOff(itemX);
                    break;
                }
            }
        }
        // Irons. The count defaults to 0.
        for (int i = 0; i < countIron; ++i)
        {
            for (int j = 0; j < spawnIron.Count; ++j)
            {
                if (spawnIron[j].GetComponent<ForSpawnItems>().isEmpty == true)
                {
                    GameObject itemX = GameObjectPool.Spawn(Iron, spawnIron[j].transform.position, Iron.transform.rotation);
                    spawnIron[j].GetComponent<ForSpawnItems>().isEmpty = false;
                    itemX.GetComponent<BoxCollider>().enabled = true;
                    itemX.GetComponent<ForBox>().point = spawnIron[j].gameObject;
                    itemX.GetComponent<ForBox>().sell = sellIron;
                    SetSaleOff(itemX);
                    break;
                }
            }
        }

        // Sub items, default count 7.
        for (int i = 0; i < countSub; ++i)
        {
            for (int j = 0; j < spawnSub.Count; ++j)
            {
                if (spawnSub[j].GetComponent<ForSpawnItems>().isEmpty == true)
                {
                    GameObject itemX = GameObjectPool.Spawn(Sub, spawnSub[j].transform.position, Sub.transform.rotation);
                    spawnSub[j].GetComponent<ForSpawnItems>().isEmpty = false;
                    itemX.GetComponent<BoxCollider>().enabled = true;
                    itemX.GetComponent<ForBox>().point = spawnSub[j].gameObject;
                    itemX.GetComponent<ForBox>().sell = sellSub;
                    SetSaleOff(itemX);
                    break;
                }
            }
        }

        // Dryers. The count defaults to 0.
        for (int i = 0; i < countDryer; ++i)
        {
            for (int j = 0; j < spawnDryer.Count; ++j)
            {
                if (spawnDryer[j].GetComponent<ForSpawnItems>().isEmpty == true)
                {
                    GameObject itemX = GameObjectPool.Spawn(Dryer, spawnDryer[j].transform.position, Dryer.transform.rotation);
                    spawnDryer[j].GetComponent<ForSpawnItems>().isEmpty = false;
                    itemX.GetComponent<BoxCollider>().enabled = true;
                    itemX.GetComponent<ForBox>().point = spawnDryer[j].gameObject;
                    itemX.GetComponent<ForBox>().sell = sellDryer;
                    SetSaleOff(itemX);
                    break;
                }
            }
        }

        // PS items. The count defaults to 0.
        for (int i = 0; i < countPS; ++i)
        {
            for (int j = 0; j < spawnPS.Count; ++j)
            {
                if (spawnPS[j].GetComponent<ForSpawnItems>().isEmpty == true)
                {
                    GameObject itemX = GameObjectPool.Spawn(PS, spawnPS[j].transform.position, PS.transform.rotation);
                    spawnPS[j].GetComponent<ForSpawnItems>().isEmpty = false;
                    itemX.GetComponent<BoxCollider>().enabled = true;
                    itemX.GetComponent<ForBox>().point = spawnPS[j].gameObject;
                    itemX.GetComponent<ForBox>().sell = sellPS;
                    SetSaleOff(itemX);
                    break;
                }
            }
        }
        // Ipad items, default count 1.
        for (int i = 0; i < countIpad; ++i)
        {
            for (int j = 0; j < spawnIpad.Count; ++j)
            {
                if (spawnIpad[j].GetComponent<ForSpawnItems>().isEmpty == true)
                {
                    GameObject itemX = GameObjectPool.Spawn(Ipad, spawnIpad[j].transform.position, Ipad.transform.rotation);
                    spawnIpad[j].GetComponent<ForSpawnItems>().isEmpty = false;
                    itemX.GetComponent<BoxCollider>().enabled = true;
                    itemX.GetComponent<ForBox>().point = spawnIpad[j].gameObject;
                    itemX.GetComponent<ForBox>().sell = sellIpad;
                    SetSaleOff(itemX);
                    break;
                }
            }
        }

        // Mixers come last. The count defaults to 0.
        for (int i = 0; i < countMixer; ++i)
        {
            for (int j = 0; j < spawnMixer.Count; ++j)
            {
                if (spawnMixer[j].GetComponent<ForSpawnItems>().isEmpty == true)
                {
                    GameObject itemX = GameObjectPool.Spawn(Mixer, spawnMixer[j].transform.position, Mixer.transform.rotation);
                    spawnMixer[j].GetComponent<ForSpawnItems>().isEmpty = false;
                    itemX.GetComponent<BoxCollider>().enabled = true;
                    itemX.GetComponent<ForBox>().point = spawnMixer[j].gameObject;
                    itemX.GetComponent<ForBox>().sell = sellMixer;
                    SetSaleOff(itemX);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns a uniformly random material from the array. The array must be non-empty.
    /// </summary>
    public Material generateFatWoomanTexture()
    {
        return fatWomanTextures[Random.Range(0, fatWomanTextures.Length)];
    }
    public Material generateManTexture()
    {
        return manTextures[Random.Range(0, manTextures.Length)];
    }
    public Material generateFatManTexture()
    {
        return fatManTextures[Random.Range(0, fatManTextures.Length)];
    }

    /// <summary>
    /// Cap roll for fat women. Draw 0 to 99, true when the draw is at most pFatWomanCap; 25 gives
    /// 26 in 100.
    /// </summary>
    public bool generateFatWoonamCap()
    {
        int rand = Random.Range(0, 100);
        if (rand <= pFatWomanCap)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Cap roll for women, against pWomanCap.
    /// </summary>
    public bool generateWoonamCap()
    {
        int rand = Random.Range(0, 100);
        if (rand <= pWomanCap)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Cap roll against pManCap. generateCap also uses it for FatMan.
    /// </summary>
    public bool generateManCap()
    {
        int rand = Random.Range(0, 100);
        if (rand <= pManCap)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Glasses roll against pFatWomanGlasses.
    /// </summary>
    public bool generateFatWoonamGlasses()
    {
        int rand = Random.Range(0, 100);
        if (rand <= pFatWomanGlasses)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Glasses roll against pWomanGlasses.
    /// </summary>
    public bool generateWoonamGlasses()
    {
        int rand = Random.Range(0, 100);
        if (rand <= pWomanGlasses)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Glasses roll against pManGlasses.
    /// </summary>
    public bool generateManGlasses()
    {
        int rand = Random.Range(0, 100);
        if (rand <= pManGlasses)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Glasses roll against pFatManGlasses. generateGlasses also uses it for any kind not matched
    /// before it.
    /// </summary>
    public bool generateFatManGlasses()
    {
        int rand = Random.Range(0, 100);
        if (rand <= pFatManGlasses)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Uniform pick from the six cap colors.
    /// </summary>
    public Color generateCapColor()
    {
        return capColors[Random.Range(0, capColors.Length)];
    }

    /// <summary>
    /// Uniform pick from the seven glasses colors, red being the only one not among the cap colors.
    /// </summary>
    public Color generateGlassesColor()
    {
        return glassesColors[Random.Range(0, glassesColors.Length)];
    }

    /// <summary>
    /// Random point from pointsEnemyList, including any added by addTargetPoint.
    /// </summary>
    public GameObject generateTargetPoint()
    {
        int rand = Random.Range(0, pointsEnemyList.Count);
        return pointsEnemyList[rand].gameObject;
    }

    /// <summary>
    /// Random entry from pointsCassList. After Start's trimming, the list holds only the cash
    /// points that survived.
    /// </summary>
    public GameObject generateCassPoint()
    {
        int rand = Random.Range(0, pointsCassList.Count);
        return pointsCassList[rand].gameObject;
    }
    /// <summary>
    /// Appends to the runtime list only. Duplicates are not checked, so adding a point twice
    /// doubles its odds in later draws.
    /// </summary>
    public void addTargetPoint(GameObject target)
    {
        pointsEnemyList.Add(target.transform);
    }

    /// <summary>
    /// Woman and FatWoman use their own chances. Man, FatMan and any other value fall through to
    /// pManCap.
    /// </summary>
    public bool generateCap(Person person)
    {
        if (person == Person.Woman)
        {
            return generateWoonamCap();
        }
        else if (person == Person.FatWoman)
        {
            return generateFatWoonamCap();
        }

        return generateManCap();
    }

    /// <summary>
    /// Woman, Man and FatWoman are checked in turn. FatMan and anything else use pFatManGlasses.
    /// </summary>
    public bool generateGlasses(Person person)
    {
        if (person == Person.Woman)
        {
            return generateWoonamGlasses();
        }
        else if (person == Person.Man)
        {
            return generateManGlasses();
        }
        else if (person == Person.FatWoman)
        {
            return generateFatWoonamGlasses();
        }
        return generateFatManGlasses();
    }

    /// <summary>
    /// Returns a body material for Man, FatWoman or FatMan. womanTextures1 and womanHeadTextures1
    /// are not consulted.
    /// </summary>
    public Material generateTexture(Person person)
    {
        if (person == Person.Man)
        {
            return generateManTexture();
        }
        else if (person == Person.FatWoman)
        {
            return generateFatWoomanTexture();
        }
        else if (person == Person.FatMan)
        {
            return generateFatManTexture();
        }
        // Woman and any unmatched value get null, so callers must handle a null material.
        return null;
    }
    /// <summary>
    /// Cash-point objects. Start may deactivate and remove some of them, and generateCassPoint
    /// draws from what remains.
    /// </summary>
    public List<GameObject> pointsCassList = new List<GameObject>();
    public List<GameObject> enemyOnScreen = new List<GameObject>();
    public List<GameObject> arrows = new List<GameObject>();
    /// <summary>
    /// Slot flags for NewPersons. Awake adds countBots false entries to each list, and an entry
    /// becomes true once a shopper takes that avoidance priority.
    /// </summary>
    public List<bool> FatPersons = new List<bool>();
    public List<bool> NotFatPersons = new List<bool>();
}
