/*
 * Builds a level's world objects at run time and wires them into a new LevelController, taking
 * shared effects, audio and UI from LevelPlayer.Player, so the player must already exist or the
 * first read of its fields throws. Build places the markers: a ring of target points, holes,
 * waypoints, shelves, cart and balloon spawns, cash desks and corpse points. It fills the
 * controller's lists with them, then calls the prefab builders and finally Turret, People, Staff
 * and Effects. Zombie, PersonPrefab and Cart each make a prefab whose children and fields are the
 * references their controllers read. Goods reach the controller through reflection on field names
 * built from each kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using static Level;

/// <summary>
/// A level's world side: "LEVEL_CONTROLLER" with LevelController and its inspector data — the
/// zombie and shopper prefabs, goods and their shelves, carts, cash desks, target points, spawn
/// points, corpses and balloon carts — and "MainTurret" in scenes 4 and up.
/// </summary>
public static partial class LevelWorld
{
    /// <summary>Goods: the LevelController field suffix (Refr → Refr, countRefr, spawnRefr, sellRefr), box image, mass, price, count on the shelves.</summary>
    public static readonly (string kind, string image, int mass, float sell, int count)[] Goods =
    {
        ("Refr", "fridge_m", 4, 800f, 1), ("Wash", "washer_m", 6, 600f, 1), ("TV", "tv_m", 2, 500f, 2),
        ("Micro", "Microwave_m", 2, 150f, 1), ("Cooc", "cookinghobs_m", 2, 300f, 1), ("MultiCooc", "multicooker_m", 1, 120f, 2),
        ("Toster", "toaster_m", 1, 60f, 1), ("Teapot", "kettle_m", 1, 40f, 2), ("Iron", "iron_m", 1, 50f, 1),
        ("Sub", "speakers_m", 2, 200f, 2), ("Dryer", "hairdryer_m", 1, 70f, 1), ("PS", "playstation_m", 2, 400f, 1),
        ("Ipad", "tablet_m", 1, 350f, 1), ("Mixer", "mixer_m", 1, 80f, 1),
    };

    /// <summary>
    /// The weapons a person can hold (children 0..6 and weapons[0..6]): shoppers draw from the
    /// first three, raiders hold 3 or 4, the boss scene - 1 and the bomber scene - 2.
    /// </summary>
    public static readonly string[] PersonWeapons = { "Hand", "Revolver", "Rifle", "Thompson", "Autogun", "Machinegun", "Launcher" };

    /// <summary>
    /// Set by every Build, so it always holds the controller of the latest level built.
    /// </summary>
    public static LevelController Controller;
    public static GameObject StartSpawnPoint;
    /// <summary>
    /// Build clears both lists before refilling them, so a second level does not append to the
    /// first's; the old GameObjects are not destroyed here.
    /// </summary>
    public static List<GameObject> TargetPoints = new List<GameObject>(), Holes = new List<GameObject>();

    public static void Build(int scene)
    {
        GameObject go = Obj("LEVEL_CONTROLLER", null);
        LevelController lc = Controller = Art(go.AddComponent<LevelController>(), 3);
        // The canvases and health UI are shared with the player rather than built again, so the
        // level's HUD is the player's HUD.
        PlayerController pc = LevelPlayer.Player;
        lc.canvas = pc.canvas;
        lc.canvas1 = pc.canvas1;
        lc.healthCircle = pc.healthCircle;
        lc.healthLenght = pc.healthLenght;
        lc.security_die = Prefab("SecurityDie", typeof(RectTransform), typeof(UnityEngine.UI.Text));

        TargetPoints.Clear();
        // Eight points 45 degrees apart on a circle of radius 8 about the origin: i = 0 gives (8,
        // 0, 0), i = 2 about (0, 0, 8), i = 4 (-8, 0, 0).
        for (int i = 0; i < 8; i++)
        {
            float a = i * Mathf.PI / 4f;
            GameObject point = Obj("TargetPoint", null, typeof(SpawnPointFollow));
            point.tag = "TargetPoint";
            point.transform.position = new Vector3(8f * Mathf.Cos(a), 0f, 8f * Mathf.Sin(a));
            TargetPoints.Add(point);
        }
        // ConvertAll keeps the ring order, so pointsEnemy[i] is the point at angle i * 45 degrees.
        lc.pointsEnemy = TargetPoints.ConvertAll(p => p.transform).ToArray();
        StartSpawnPoint = lc.startSpawnPoint = Point("StartSpawnPoint", 0f, -12f);
        Holes.Clear();
        // The two holes sit at x = -10 and x = 10 on z = 0, and the same objects become the zombie
        // spawns.
        Holes.Add(Point("ZombieHole", -10f, 0f));
        Holes.Add(Point("ZombieHole", 10f, 0f));
        lc.spawnZombies.AddRange(Holes);
        // Three waypoints at x = -6, 0 and 6 on z = -4, tagged like the ring points, so a search
        // by the "TargetPoint" tag finds all eleven.
        for (int i = 0; i < 3; i++) lc.waypoints.Add(Point("Waypoint", -6f + 6f * i, -4f));
        lc.waypoints.ForEach(w => w.tag = "TargetPoint");

        // Zombies: one of each kind at the start point, one from a hole, one on a target point.
        lc.zombieMan = Zombie("ZombieMan", z => z.isMan = true);
        lc.zombieWoman = Zombie("ZombieWoman", z => z.isWoman = true);
        lc.zombieFatMan = Zombie("ZombieFatMan", z => z.isFatMan = true);
        lc.zombieFatWoman = Zombie("ZombieFatWoman", z => z.isFatWoman = true);
        // Chained assignment sets all four counts to 1; the next two lines do the same for the
        // hole and level counts.
        lc.countZombiesMan = lc.countZombiesWoman = lc.countZombiesFatMan = lc.countZombiesFatWoman = 1;
        lc.countZombiesFromHoleMan = lc.countZombiesFromHoleWoman = lc.countZombiesFromHoleFatMan = lc.countZombiesFromHoleFatWoman = 1;
        lc.countZombiesLevelMan = lc.countZombiesLevelWoman = lc.countZombiesLevelFatMan = lc.countZombiesLevelFatWoman = 1;

        // Shoppers: two of each kind, each with a weapon drawn from its list.
        lc.man = PersonPrefab("Man", typeof(BasePersonController), Person.Man);
        lc.woman = PersonPrefab("Woman", typeof(WomanPersonController), Person.Woman);
        lc.fatMan = PersonPrefab("FatMan", typeof(FatManPersonController), Person.FatMan);
        lc.fatWoman = PersonPrefab("FatWoman", typeof(FatWomanPersonController), Person.FatWoman);
        lc.newCharacter.AddRange(new[] { lc.man, lc.woman, lc.fatMan, lc.fatWoman });
        lc.countMan = lc.countWoman = lc.countFatMan = lc.countFatWoman = 2;
        lc.countBots = 6;
        lc.countOnLevelNotZombieMust = 4;
        // Each kind gets indices 0, 1 and 2, which in PersonWeapons are Hand, Revolver and Rifle.
        foreach (List<int> list in new[] { lc.manWeapons, lc.womanWeapons, lc.fatManWeapons, lc.fatWomanWeapons }) list.AddRange(new[] { 0, 1, 2 });
        lc.pManCap = lc.pWomanCap = lc.pFatManCap = lc.pFatWomanCap = 30;
        lc.pManGlasses = lc.pWomanGlasses = lc.pFatManGlasses = lc.pFatWomanGlasses = 30;

        // Goods on their shelves (one slot more than the count, for restocking).
        for (int k = 0; k < Goods.Length; k++)
        {
            // For "TV" the loop writes the prefab to field TV, the 2 to countTV and the 500 to
            // sellTV, then fills the list in spawnTV.
            var g = Goods[k];
            // Each goods prefab is named by its kind and carries the "Sale" particle child made on
            // the next lines.
            GameObject box = Prefab(g.kind, typeof(ForBox), typeof(BoxCollider), typeof(NavMeshObstacle));
            box.tag = "Box";
            Obj("Sale", box.transform, typeof(ParticleSystem), typeof(ParticleSystemRenderer));
            ForBox forBox = box.GetComponent<ForBox>();
            // The sprite carries only the image name from Goods and has no texture.
            forBox.boxImage = new Sprite { name = g.image };
            forBox.massBox = g.mass;
            // The three values add up to 100.
            forBox.pers30 = 50; forBox.pers50 = 30; forBox.pers70 = 20;
            // GetField returns null when LevelController has no public field with exactly that
            // name, and the SetValue or GetValue on null then throws, so every kind in Goods must
            // match its four field names.
            Type t = typeof(LevelController);
            t.GetField(g.kind).SetValue(lc, box);
            t.GetField("count" + g.kind).SetValue(lc, g.count);
            t.GetField("sell" + g.kind).SetValue(lc, g.sell);
            // The list is read from the controller by reference, so adding to shelf fills the
            // controller's own field.
            var shelf = (List<GameObject>)t.GetField("spawn" + g.kind).GetValue(lc);
            // The loop runs count + 1 times; for TV (k = 2, count 2) the shelves stand at x = -13
            // + 4 = -9 on z = 12, 13 and 14.
            for (int j = 0; j <= g.count; j++) shelf.Add(Point("Shelf" + g.kind, -13f + 2f * k, 12f + j, typeof(ForSpawnItems)));
        }

        // Carts: eight taken from ten points, then the big cart on one more; balloon carts.
        lc.cart = Cart("Cart", 6, false);
        // Masses are 6 for the plain and balloon carts and 9 for the big cart.
        lc.bigCart = Cart("BigCart", 9, false);
        lc.cartWithBallon = Cart("CartWithBallon", 6, true);
        // Ten cart spawns at x = -9 to 9 in steps of 2 on z = 6, and two balloon spawns at x = -4
        // and 4 on z = 3.
        for (int i = 0; i < 10; i++) lc.cartSpawn.Add(Point("CartSpawn", -9f + 2f * i, 6f));
        for (int i = 0; i < 2; i++) lc.spawnBallons.Add(Point("BallonSpawn", -4f + 8f * i, 3f));

        // Cash desks; Start hides some of them.
        for (int i = 0; i < 3; i++)
        {
            // Desks at x = -5, 0 and 5 on z = -7, each tagged "Casses" and with a collider.
            GameObject desk = Point("Cass", -5f + 5f * i, -7f, typeof(GetPoints), typeof(BoxCollider));
            desk.tag = "Casses";
            lc.pointsCassList.Add(desk);
        }

        // Corpses.
        GameObject corpse = Prefab("DeadMan", typeof(ForDeadMan), typeof(Animator));
        // The head and body stay active; the four places made after them start inactive.
        ForDeadMan dead = Art(corpse.GetComponent<ForDeadMan>());
        dead.headPart = Obj("Head", corpse.transform, typeof(SkinnedMeshRenderer));
        dead.bodyParts.Add(Obj("Body", corpse.transform, typeof(SkinnedMeshRenderer)));
        dead.bodyPart = Obj("BodyPart", corpse.transform);
        dead.bloodPlace = Obj("Blood", corpse.transform);
        dead.firePlace = Obj("Fire", corpse.transform);
        dead.afterExplosionPlace = Obj("AfterExplosion", corpse.transform);
        foreach (GameObject place in new[] { dead.bodyPart, dead.bloodPlace, dead.firePlace, dead.afterExplosionPlace }) place.SetActive(false);
        lc.deadManPrefabs.Add(corpse);
        // Four corpse points at x = -10, -4, 2 and 8 on z = -2.
        for (int i = 0; i < 4; i++) lc.deadManPoints.Add(Point("DeadManPoint", -10f + 6f * i, -2f));

        // The turret is built for every scene number except 3, and before People, Staff and
        // Effects run.
        if (scene != 3) Turret();
        People(lc);
        Staff();
        Effects(lc);
    }

    /// <summary>
    /// Every marker stands at height 0; the components are passed on to Obj to be added to the new
    /// object.
    /// </summary>
    static GameObject Point(string name, float x, float z, params Type[] components)
    {
        GameObject point = Obj(name, null, components);
        point.transform.position = new Vector3(x, 0f, z);
        return point;
    }

    /// <summary>
    /// The kind callback sets the one flag for this variety on the new Zombie before any of its
    /// parts are made.
    /// </summary>
    static GameObject Zombie(string name, Action<Zombie> kind)
    {
        PlayerController pc = LevelPlayer.Player;
        GameObject prefab = Prefab(name, typeof(Animator), typeof(NavMeshAgent), typeof(SphereCollider), typeof(BoxCollider), typeof(Rigidbody));
        // The root is tagged "ZombieFull" and the body child "Zombie", so a tag check tells the
        // whole zombie from the body that was hit.
        prefab.tag = "ZombieFull";
        Zombie zombie = prefab.AddComponent<Zombie>();
        kind(zombie);
        zombie.body = Obj("Body", prefab.transform, typeof(SkinnedMeshRenderer), typeof(CapsuleCollider));
        zombie.body.tag = "Zombie";
        zombie.head = Obj("Head", prefab.transform, typeof(SkinnedMeshRenderer));
        zombie.personParts.AddRange(new[] { zombie.body, zombie.head });
        // Children come out as Arm0, Leg0, Arm1, Leg1, while the arms and legs lists each keep
        // their own two in order.
        for (int i = 0; i < 2; i++)
        {
            zombie.arms.Add(Obj("Arm" + i, prefab.transform, typeof(SkinnedMeshRenderer)));
            zombie.legs.Add(Obj("Leg" + i, prefab.transform, typeof(SkinnedMeshRenderer)));
        }
        zombie.bloodWithoutLegs = Obj("BloodWithoutLegs", prefab.transform);
        zombie.bloodWithoutLegs.SetActive(false);
        Obj("Invisible", prefab.transform, typeof(SkinnedMeshRenderer), typeof(ZombieInvisible));
        zombie.speed_walk = 1f; zombie.speed_walk_arm = 0.8f; zombie.speed_walk_jump = 1.5f; zombie.speed_walk_down = 0.5f;
        zombie.audioForLevel = pc.audioForLevel;
        zombie.bloodOnFloarGreen = pc.bloodGreen;
        zombie.blood = pc.blood;
        zombie.bloodOnPerson = pc.bloodOnPerson;
        zombie.bloodStep = Prefab("ZombieBloodStep", typeof(SpriteRenderer), typeof(ForBloodStep));
        zombie.bloodStepGreen = Prefab("ZombieBloodStepGreen", typeof(SpriteRenderer), typeof(ForBloodStep));
        // AddRange copies the player's current list items, so later changes to the player's lists
        // do not reach the zombie.
        zombie.floorBloodGreen.AddRange(pc.floorBloodGreen);
        zombie.fireOnPerson.AddRange(pc.fireOnPerson);
        zombie.smoke = pc.smoke;
        zombie.headPartsZombie = Prefab("HeadPartsZombie");
        zombie.arms_legs_PartsZombie = Prefab("ArmsLegsPartsZombie");
        zombie.bigParts = Prefab("BigPartsZombie");
        // Art runs last, after every field of the zombie has been set.
        Art(zombie);
        return prefab;
    }

    /// <summary>
    /// A shopper (or guard) prefab: the weapon holders as children 0..2 (the guns in the hand are
    /// weapons[0..2]), "Shadow", the body parts, the cart hold "Aim" and the trail points.
    /// </summary>
    public static GameObject PersonPrefab(string name, Type controller, Person person)
    {
        PlayerController pc = LevelPlayer.Player;
        GameObject prefab = Prefab(name, typeof(NavMeshAgent), typeof(Animator), typeof(Rigidbody), typeof(BoxCollider), typeof(SphereCollider), typeof(AudioSource));
        // Both root colliders are triggers (what the person touches and notices); rays meet the tagged body.
        prefab.GetComponent<SphereCollider>().isTrigger = true;
        prefab.GetComponent<SphereCollider>().radius = 4f;
        prefab.GetComponent<BoxCollider>().isTrigger = true;
        // The hand starts without a parent and is attached after the weapon loop, so the seven
        // holders come first in the prefab's child order.
        GameObject hand = Obj("Bip001", null);
        var bpc = (BasePersonController)prefab.AddComponent(controller);
        bpc.person = person;
        foreach (string weapon in PersonWeapons)
        {
            GameObject holder = Obj("FlashPoint" + weapon, prefab.transform, typeof(AudioSource));
            Shooting shooting = holder.AddComponent<Shooting>();
            // weapons.Count is read before the gun is added, so holder i and weapons[i] share
            // index i, from 0 for Hand to 6 for Launcher.
            shooting.weapon_number = bpc.weapons.Count;
            shooting.animNameProc = "isShoot";
            shooting.animNameStart = "Shoot";
            shooting.ammoInWeapon = shooting.curAmmo = 10;
            shooting.allAmmo = 50;
            shooting.damage = 5f;
            shooting.fireRate = 0.5f;
            // Only the launcher borrows a rocket, from the player's "FlashPointLauncher" child; if
            // Find returns null, the GetComponent call throws.
            if (weapon == "Launcher") shooting.rocket = pc.transform.Find("FlashPointLauncher").GetComponent<Shooting>().rocket;
            holder.SetActive(false);
            GameObject gun = Obj(weapon, hand.transform, typeof(MeshRenderer));
            Obj("Flash", gun.transform);
            gun.SetActive(false);
            bpc.weapons.Add(gun);
        }
        // With worldPositionStays false the hand keeps its local position and rotation under the
        // prefab.
        hand.transform.SetParent(prefab.transform, false);
        Obj("Shadow", prefab.transform);
        // Parts made with listed true go into personParts; the extras for each variety below are
        // kept only in their own fields.
        GameObject Part(string part, bool listed = true)
        {
            GameObject go = Obj(part, prefab.transform, typeof(SkinnedMeshRenderer));
            if (listed) bpc.personParts.Add(go);
            return go;
        }
        bpc.body = bpc.personPartBody = Part("Body");
        bpc.body.AddComponent<CapsuleCollider>();
        bpc.body.tag = "Enemy";
        bpc.head = bpc.personPartHead = Part("Head");
        bpc.personPartArm = Part("Arm");
        bpc.personPartFoots = Part("Foots");
        bpc.personPartCap = Part("Cap");
        bpc.personPartGlasses = Part("Glasses");
        // A plain BasePersonController, as used for Man, matches none of the three checks and gets
        // no extra parts.
        if (bpc is FatManPersonController fatMan)
        {
            fatMan.personPartBottom = Part("Bottom", false);
            fatMan.personPartArms = Part("Arms", false);
        }
        else if (bpc is FatWomanPersonController fatWoman)
        {
            fatWoman.personPartBottom = Part("Bottom", false);
            fatWoman.personPartTailLeft = Part("FatWoman_Tail Left", false);
            fatWoman.personPartTailRight = Part("FatWoman_Tail Right", false);
            fatWoman.personPartTailCenter = Part("FatWoman_Tail Center", false);
        }
        else if (bpc is WomanPersonController woman)
        {
            woman.personPartBottom = Part("Bottom", false);
            woman.personPartHead1 = Part("Head1", false);
            woman.personPartHead2 = Part("Head2", false);
            woman.personPartHead3 = Part("Head3", false);
            woman.personPartHead4 = Part("Head4", false);
        }
        bpc.aim = Obj("Aim", prefab.transform).transform;
        // The aim point is 0.6 units in front of the person and the AntiZombie point 3 units
        // behind.
        bpc.aim.localPosition = new Vector3(0f, 0f, 0.6f);
        bpc.centerOfMass = Obj("CenterOfMass", prefab.transform).transform;
        bpc.forWheel1 = Obj("Wheel1", prefab.transform);
        bpc.forWheel2 = Obj("Wheel2", prefab.transform);
        bpc.forWheel3 = Obj("Wheel3", prefab.transform);
        bpc.forWheel4 = Obj("Wheel4", prefab.transform);
        bpc.forBloodTrack = Obj("ForBloodTrack", prefab.transform);
        bpc.antiZombie = Obj("AntiZombie", prefab.transform);
        bpc.antiZombie.transform.localPosition = new Vector3(0f, 0f, -3f);
        bpc.forEatingBrain = Obj("Brain", prefab.transform, typeof(BoxCollider)).GetComponent<BoxCollider>();
        bpc.forEatingBrain.tag = "ForBrain";
        // Layer 2 is Unity's built-in Ignore Raycast layer; the brain collider also starts
        // disabled.
        bpc.forEatingBrain.gameObject.layer = 2;
        bpc.forEatingBrain.enabled = false;

        bpc.revolver = Pickup("AmmoRevolver", "ammoRevolver");
        bpc.riffle = Pickup("AmmoRiffle", "ammoRiffle");
        // The revolver and rifle pickups are also kept in their own fields; the money pickup is
        // held only in this list.
        bpc.ammoFromBots.AddRange(new[] { bpc.revolver, bpc.riffle, Pickup("Baks", "ammoBaks") });
        bpc.audioForLevel = pc.audioForLevel;
        bpc.floorBlood.AddRange(pc.floorBlood);
        bpc.floorBloodGreen.AddRange(pc.floorBloodGreen);
        bpc.fireOnPerson.AddRange(pc.fireOnPerson);
        bpc.bloodStep = Prefab("PersonBloodStep", typeof(SpriteRenderer), typeof(ForBloodStep));
        bpc.bloodStepGreen = Prefab("PersonBloodStepGreen", typeof(SpriteRenderer), typeof(ForBloodStep));
        bpc.wheel = pc.wheel;
        bpc.wheel_green = pc.wheel_green;
        bpc.bloodTrackBody = pc.bloodTrackBody;
        bpc.bloodTrackBody_green = pc.bloodTrackBody_green;
        bpc.smoke = pc.smoke;
        bpc.coin = Prefab("Coin", typeof(SpriteRenderer), typeof(ForCoin));
        // One "Parts" prefab is shared by all four fields.
        bpc.headParts = bpc.headPartsGreen = bpc.bigParts = bpc.bigPartsGreen = Prefab("Parts");
        Art(bpc, 3);
        return prefab;
    }

    /// <summary>
    /// The tag goes on the child that has the collider and ForAmmoAndHealth, not on the returned
    /// root.
    /// </summary>
    static GameObject Pickup(string name, string tag)
    {
        GameObject pickup = Prefab(name);
        GameObject item = Obj(name, pickup.transform, typeof(SpriteRenderer), typeof(SphereCollider), typeof(ForAmmoAndHealth));
        item.tag = tag;
        item.GetComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return pickup;
    }

    /// <summary>A cart: ForCart/ForCartMass, the box detector with its drop points, the wheels, the item slots by size, (the balloon) and the aura last.</summary>
    static GameObject Cart(string name, int mass, bool balloon)
    {
        GameObject cart = Prefab(name, typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(ForCart), typeof(ForDetect));
        cart.tag = "Cart";
        ForCartMass load = Art(cart.AddComponent<ForCartMass>());
        // A cart starts at its full capacity, with startMass equal to maxMass.
        load.startMass = load.maxMass = mass;
        load.mat = new PhysicMaterial();
        load.matDrop = new PhysicMaterial();
        load.forGetOutBoxes = Obj("ForGetOutBoxes", cart.transform, typeof(SphereCollider), typeof(ForDetectBoxes));
        // The box detector's collider and script both start disabled; its nine drop points are
        // made as its children.
        load.forGetOutBoxes.GetComponent<SphereCollider>().enabled = false;
        load.forGetOutBoxes.GetComponent<ForDetectBoxes>().enabled = false;
        for (int i = 0; i < 9; i++) load.forDroppedItems.Add(Obj("DropPoint", load.forGetOutBoxes.transform));
        load.forWheel1 = Obj("Wheel1", cart.transform);
        load.forWheel2 = Obj("Wheel2", cart.transform);
        // Slots are made in this order, 4 + 3 + 2 + 1 + 1 = 11 of them, each with its renderer
        // hidden.
        foreach (var (slots, count) in new[] { (load.verySmallItemsInCart, 4), (load.smallItemsInCart, 3), (load.mediumItemsInCart, 2), (load.veryBigItemsInCart, 1), (load.bigItemsInCart, 1) })
            for (int i = 0; i < count; i++)
            {
                GameObject slot = Obj("Slot", cart.transform, typeof(MeshRenderer));
                slot.GetComponent<MeshRenderer>().enabled = false;
                slots.Add(slot);
            }
        if (balloon)
        {
            // A balloon cart gets a 30-health balloon tagged "GasBallon" that uses the player's
            // fire grenade explosions.
            load.isExploid = true;
            load.ballon = Obj("Ballon", cart.transform, typeof(Health), typeof(SphereCollider));
            load.ballon.tag = "GasBallon";
            Health health = load.ballon.GetComponent<Health>();
            health.health = 30;
            health.explosion = LevelPlayer.Player.prefGrenadeFire.GetComponent<ForGrenade>().explosion;
            health.afterExplosion = LevelPlayer.Player.prefGrenadeFire.GetComponent<ForGrenade>().afterExplosion;
            // This reads index 0 of the player's fireOnPerson, so that list must not be empty.
            health.fire.Add(LevelPlayer.Player.fireOnPerson[0]);
        }
        Obj("Aura", cart.transform, typeof(ParticleSystem));
        return cart;
    }

    /// <summary>"MainTurret" under its stand, whose child 1/0 is the range trigger.</summary>
    static void Turret()
    {
        // The stand is placed at (0, 0, 15) and MainTurret becomes its first child.
        GameObject stand = Obj("Turret", null);
        stand.transform.position = new Vector3(0f, 0f, 15f);
        GameObject turret = Obj("MainTurret", stand.transform, typeof(Animator), typeof(AudioSource));
        GameObject tracer = Obj("Tracer", turret.transform, typeof(LineRenderer));
        Obj("Muzzle", tracer.transform);
        Obj("Shot", tracer.transform).SetActive(false);
        GameObject laser = Obj("Laser", turret.transform, typeof(LineRenderer));
        GameObject flash = Obj("Flash", turret.transform);
        Obj("Idle", turret.transform).SetActive(false);
        ForTurret forTurret = Art(turret.AddComponent<ForTurret>());
        forTurret.laserStart = laser;
        forTurret.flash = flash;
        forTurret.blood = LevelPlayer.Player.blood;
        forTurret.bloodGreen = LevelPlayer.Player.bloodGreen;
        // The flash is switched off only after ForTurret holds the reference to it.
        flash.SetActive(false);
        // The inner Obj call runs first, so "Detect" becomes the stand's second child and "Range"
        // its only child, a trigger whose ForDetectTarget is pointed at this turret.
        GameObject range = Obj("Range", Obj("Detect", stand.transform).transform, typeof(SphereCollider), typeof(ForDetectTarget));
        range.GetComponent<SphereCollider>().isTrigger = true;
        range.GetComponent<ForDetectTarget>().turret = forTurret;
    }
}
