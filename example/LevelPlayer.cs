/*
 * Builds the player's side of a level from code alone: the "Player" object, one weapon holder and
 * gun per row of the Weapons table, the camera, the HUD, the two sticks, and the prefabs the
 * player spawns, all wired into one PlayerController. Build fills the static Player, LeftStick and
 * RightStick fields, which later steps and the world side read. Order matters inside Build: the
 * weapon loop runs first so the holders are the player's children 0..12; BuildHud runs before
 * Sample reads the sticks; BuildZones runs after the canvas, flashlight and audio prefab exist.
 * Art(pc) comes last, so it only gives blank art to fields still unset. Window and Stick are small
 * helpers for BuildHud.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Level;

/// <summary>
/// A level's player side: "Player" with his weapons (holders with Shooting as children 0..12, in
/// the order allWeapons and SetWeapons use, the guns in the hand), the camera, the two sticks, the
/// HUD canvas "Canvas" and the world-space canvas for health bars, and the player's prefabs; the
/// places he uses (exit, cash machine, emergency shop, healing station...) in LevelPlayerZones.cs.
/// </summary>
public static partial class LevelPlayer
{
    /// <summary>Gun name, the menu's slot icon for it (what PP firstWeapon/secondWeapon hold), its ammo icon, rounds per magazine.</summary>
    public static readonly (string gun, string icon, string ammo, int magazine)[] Weapons =
    {
        ("HandGun", "weapons_Ico_1_1_glock", "ammo_Ico_1_1_glock", 12), ("Revolver", "weapons_Ico_1_2_revolver", "ammo_Ico_1_1_glock", 6),
        ("Desert", "Desert", "ammo_Desert", 7), ("Double", "Double", "ammo_Ico_3_1_shotgun", 2),
        ("Rifle", "weapons_Ico_3_1_shotgun", "ammo_Ico_3_1_shotgun", 8), ("Uzi", "Uzi", "ammo_Uzi", 30),
        ("Thompson", "weapons_Ico_2_2_tompson", "ammo_Ico_2_2_tompson", 50), ("M16", "M16", "ammo_M16", 30),
        ("AutoGun", "weapons_Ico_2_3_ak47", "ammo_Ico_2_3_ak47", 30), ("Gattling", "weapons_Ico_4_1_machingun", "ammo_Ico_4_1_machingun", 100),
        ("Launcher", "weapons_Ico_5_2_bazooka", "ammo_Ico_5_2_bazooka", 1), ("Gold_AK", "Gold_Ak-47_1", "ammo_Ico_gold_2_3_ak47", 30),
        ("Two", "Two", "ammo_Ico_2_1_uzi", 30),
    };

    /// <summary>
    /// Set by Build. LevelWorld's people and BuildTutorial read it, so LevelPlayer.Build has to run
    /// before them, as Level.Build does.
    /// </summary>
    public static PlayerController Player;
    /// <summary>
    /// Both stay null until BuildHud runs. Build copies them into Sample only after that call.
    /// </summary>
    public static Joystick LeftStick, RightStick;

    public static void Build(int scene)
    {
        // The kinematic Rigidbody and the trigger BoxCollider stop physics from pushing the
        // player, and his contacts arrive as trigger events. The NavMeshAgent starts disabled.
        GameObject player = Obj("Player", null, typeof(Rigidbody), typeof(Animator), typeof(AudioSource), typeof(BoxCollider), typeof(NavMeshAgent));
        player.tag = "Player";
        player.GetComponent<Rigidbody>().isKinematic = true;
        player.GetComponent<BoxCollider>().isTrigger = true;
        player.GetComponent<NavMeshAgent>().enabled = false;
        PlayerController pc = Player = player.AddComponent<PlayerController>();
        pc.animator = player.GetComponent<Animator>();
        pc.playerRigidbody = player.GetComponent<Rigidbody>();
        pc.allHealth = 100f;
        pc.genderMan = true;
        pc.zombieDamage = 10f;
        pc.speedFire = 0.01f;

        // Children 0..12: the weapon holders (Shooting, flash point); the guns sit in the hand.
        GameObject hand = Obj("Bip001", null);
        // Each holder is created directly under the player while the hand is still unparented.
        // This makes holder i exactly child i.
        for (int i = 0; i < Weapons.Length; i++)
        {
            GameObject holder = Obj("FlashPoint" + Weapons[i].gun, player.transform, typeof(AudioSource), typeof(MeshCollider));
            // Each gun gets three child parts, gun_0 to gun_2. Child 1 is the laser start point,
            // read here for each gun and again for HandGun further down.
            GameObject gun = Obj(Weapons[i].gun, hand.transform, typeof(MeshRenderer), typeof(LineRenderer));
            for (int k = 0; k < 3; k++) Obj(Weapons[i].gun + "_" + k, gun.transform, typeof(MeshRenderer));
            Shooting shooting = holder.AddComponent<Shooting>();
            // Each sprite is a new empty Sprite that carries only the icon name from the table.
            // Each weaponSpriteNext name ends in "_next".
            shooting.weaponSprite = new Sprite { name = Weapons[i].icon };
            shooting.weaponSpriteNext = new Sprite { name = Weapons[i].icon + "_next" };
            shooting.ammo = new Sprite { name = Weapons[i].ammo };
            // The magazine and the current ammo both start full. For example, the Uzi row gives 30
            // and 30, and the Launcher gives 1 and 1.
            shooting.ammoInWeapon = shooting.curAmmo = Weapons[i].magazine;
            shooting.weapon_number = i;
            shooting.animNameProc = "isShoot";
            shooting.animNameStart = "Shoot";
            shooting.animator = pc.animator;
            shooting.startLaserPositin = gun.transform.GetChild(1).gameObject;
            shooting.SellingAmmo = 100;
            shooting.countBuyingAmmo = Weapons[i].magazine;
            // Only row 0, HandGun, starts with its holder and gun active. Every other weapon
            // starts hidden.
            holder.SetActive(i == 0);
            gun.SetActive(i == 0);
            pc.allWeapons.Add(gun);
        }
        // The hand is attached only after the loop, so it becomes child 13. If it were attached
        // earlier it would be child 0, and flashpoint (GetChild(0) below) would pick the hand
        // instead of the HandGun holder.
        hand.transform.SetParent(player.transform, false);
        GameObject body = Obj("Body", hand.transform, typeof(SkinnedMeshRenderer), typeof(CapsuleCollider));
        body.tag = "Player";
        pc.personParts.Add(body);
        pc.personParts.Add(Obj("Head", hand.transform, typeof(SkinnedMeshRenderer)));
        pc.aim = Obj("Aim", player.transform).transform;
        // The cart offsets are derived from the aim point. The small offset is (0, 0, 0.6) and the
        // big one is 0.015 further out, at (0, 0, 0.615).
        pc.aim.localPosition = new Vector3(0f, 0f, 0.6f);
        pc.cartPositionInArm = pc.aim.localPosition;
        pc.cartPosirionInArmBig = pc.aim.localPosition + new Vector3(0f, 0f, 0.015f);
        pc.cartPosition = new Vector3(0f, 2.7f, 0f);
        pc.cartRotation = new Vector3(270f, 270f, 0f);
        pc.mainAim = Obj("MainAim", player.transform);
        pc.grenadeStart = Obj("GrenadeStart", player.transform);
        pc.flashlight = Obj("Flashlight", player.transform);
        pc.handGunCopy = Obj("HandGunCopy", player.transform);
        Obj("Muzzle", pc.handGunCopy.transform);
        pc.handGunCopy.SetActive(false);
        pc.forBloodTrack = Obj("ForBloodTrack", player.transform);
        pc.forGetOutBoxes = Obj("ForGetOutBoxes", player.transform);
        // Nine "DropPoint" children are made under ForGetOutBoxes, all at the local origin.
        for (int i = 0; i < 9; i++) pc.dropedBoxes.Add(Obj("DropPoint", pc.forGetOutBoxes.transform));
        pc.newAutoAim = Obj("ForAutoAim", player.transform, typeof(MeshCollider));
        pc.newAutoAim.GetComponent<MeshCollider>().isTrigger = true;
        pc.newAutoAim.AddComponent<AutoAim>();
        // The laser and its start point come from allWeapons[0], the HandGun, because that is the
        // only gun active at start.
        pc.laser = pc.allWeapons[0].GetComponent<LineRenderer>();
        pc.laserStart = pc.allWeapons[0].transform.GetChild(1).gameObject;
        // Child 0 is "FlashPointHandGun", because the weapon loop placed the holders first.
        pc.flashpoint = player.transform.GetChild(0).gameObject;
        pc.traccer = new Material();

        // The camera sits 12 up and 8 behind the origin and is pitched down 55 degrees.
        // CameraFollow then tracks the player's transform.
        GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(AudioSource), typeof(AudioListener));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 12f, -8f);
        cam.transform.rotation = Quaternion.Euler(55f, 0f, 0f);
        // Art gives CameraFollow a blank asset for each sprite, clip, material or texture field
        // that is still unset, and two blanks for each empty list or array of them.
        CameraFollow follow = Art(cam.AddComponent<CameraFollow>());
        follow.target = player.transform;
        follow.maxX = 1000f;
        pc.cam = cam.GetComponent<Camera>();

        // This call must come before Sample below: it sets LeftStick and RightStick, which are
        // null until then.
        BuildHud(pc);
        Sample sample = Art(player.AddComponent<Sample>());
        sample._JoystickLeft = LeftStick;
        sample._JoystickRight = RightStick;
        sample.bloodStep = Prefab("BloodStep", typeof(SpriteRenderer));
        sample.bloodStepGreen = Prefab("BloodStepGreen", typeof(SpriteRenderer));
        player.AddComponent<ForAim>();

        // A single AudioForLevel prefab is shared by the controller and Sample. The puddles and
        // the flash grenade below get it too.
        pc.audioForLevel = sample.audioForLevel = Prefab("AudioForLevel", typeof(AudioSource));
        pc.blood = Prefab("Blood", typeof(DestrouBlood));
        pc.bloodGreen = Prefab("BloodGreen", typeof(DestrouBlood));
        pc.bloodOnPerson = Prefab("BloodOnPerson", typeof(DestrouBlood));
        pc.bloodOnPersonGreen = Prefab("BloodOnPersonGreen", typeof(DestrouBlood));
        // Red blood gets a dark red colour (0.5, 0, 0). Zombie blood stays white.
        pc.floorBlood.Add(Puddle("FloorBlood", new Color(0.5f, 0f, 0f, 1f), pc.audioForLevel));
        pc.floorBloodGreen.Add(Puddle("FloorBloodGreen", Color.white, pc.audioForLevel));
        pc.bloodTrackBody = Prefab("BloodTrackBody", typeof(TrailRenderer));
        pc.bloodTrackBody_green = Prefab("BloodTrackBodyGreen", typeof(TrailRenderer));
        pc.wheel = Prefab("Wheel", typeof(TrailRenderer));
        pc.wheel_green = Prefab("WheelGreen", typeof(TrailRenderer));
        pc.fireOnPerson.Add(Prefab("FireOnPerson", typeof(ParticleSystem)));
        pc.smoke = Prefab("Smoke", typeof(ParticleSystem));
        pc.laserPoint = Prefab("LaserPoint");
        // The blast's trigger sphere is its reach; physics (the host) tells it what is inside.
        GameObject explosion = Prefab("Explosion", typeof(Explosion), typeof(SphereCollider));
        // The blast does 40 damage with 10 power. The trigger sphere's radius of 3 sets its reach.
        explosion.GetComponent<Explosion>().damage = 40;
        explosion.GetComponent<Explosion>().power = 10f;
        explosion.GetComponent<SphereCollider>().isTrigger = true;
        explosion.GetComponent<SphereCollider>().radius = 3f;
        explosion.layer = 2;
        GameObject afterExplosion = Prefab("AfterExplosion", typeof(SpriteRenderer));
        // The Launcher's rocket: the grenades' blast where it hits, and a scorch mark.
        RocketFly rocket = Prefab("Rocket", typeof(Rigidbody), typeof(CapsuleCollider)).AddComponent<RocketFly>();
        rocket.explosion = explosion;
        rocket.afterExplosion = afterExplosion;
        // This lookup relies on the holder name "FlashPoint" + "Launcher". If that row of Weapons
        // is renamed, Find returns null and this line throws.
        player.transform.Find("FlashPointLauncher").GetComponent<Shooting>().rocket = rocket.gameObject;
        // A single GrenadeTime label prefab serves both the fire grenade and the flash grenade.
        GameObject timeLabel = Prefab("GrenadeTime", typeof(RectTransform), typeof(Text));
        pc.prefGrenadeFire = Prefab("GrenadeFire", typeof(Rigidbody));
        // The fire grenade, the rocket and the mine share one Explosion prefab, so changing its
        // damage or radius changes all three. LevelWorld's bomber also takes its TNT blast from
        // this grenade.
        ForGrenade grenade = pc.prefGrenadeFire.AddComponent<ForGrenade>();
        grenade.explosion = explosion;
        grenade.afterExplosion = afterExplosion;
        grenade.grenadeTimeTexture = timeLabel;
        pc.prefGrenadeFlash = Prefab("GrenadeFlash", typeof(Rigidbody));
        ForFlashGrenade flash = Art(pc.prefGrenadeFlash.AddComponent<ForFlashGrenade>());
        flash.explosion = Prefab("FlashExplosion", typeof(ParticleSystem));
        flash.afterExplosion = afterExplosion;
        flash.grenadeTimeTexture = timeLabel;
        flash.audioForLevel = pc.audioForLevel;
        pc.prefMine = Prefab("Mine", typeof(SphereCollider));
        ForMine mineScript = pc.prefMine.AddComponent<ForMine>();
        mineScript.explosion = explosion;
        mineScript.afterExplosion = afterExplosion;
        // This makes five security prefabs, Security_1 to Security_5.
        for (int n = 1; n <= 5; n++) pc.securitys.Add(LevelWorld.PersonPrefab("Security_" + n, typeof(BasePersonController), Person.Man));
        // BuildZones reads pc.canvas, pc.flashlight and pc.audioForLevel, all of which are set
        // above.
        BuildZones(pc);
        // ItemTake draws one of three pick-up sounds.
        for (int i = 0; i < 3; i++) pc.takingItem.Add(new AudioClip { name = "taking_item_" + i });
        // Fields already set above are kept. Only unset art fields get blanks, and empty lists get
        // two each. takingItem already holds three clips, so it is left as is.
        Art(pc);
    }

    /// <summary>
    /// Everything except CanvasBars is placed under "Canvas". CanvasBars is a separate root, later
    /// used for the health bars and the light signs.
    /// </summary>
    static void BuildHud(PlayerController pc)
    {
        // The canvas field is assigned first, and the stick and helper calls below take c as their
        // parent.
        GameObject canvas = pc.canvas = UI("Canvas", null);
        Transform c = canvas.transform;
        pc.canvas1 = UI("CanvasBars", null);
        // FPSDisplay writes into the Canvas's first child.
        UI("FPS", c, typeof(Text)).AddComponent<FPSDisplay>();
        pc.aimTexture = UI("Aim", c, typeof(Image));
        pc.aimRect = pc.aimTexture.GetComponent<RectTransform>();
        // The Flash overlay starts hidden. Fade is left visible.
        UI("Flash", c, typeof(Image)).SetActive(false);
        UI("Fade", c, typeof(Image));

        // The left stick, at (150, 150), moves and rotates. The right stick, at (1130, 150), only
        // rotates.
        LeftStick = Stick("JoystickLeft", c, new Vector3(150f, 150f, 0f), true);
        RightStick = Stick("JoystickRight", c, new Vector3(1130f, 150f, 0f), false);
        pc.joystick_left = LeftStick;
        pc.joystick_right = RightStick;
        // This is the right stick's base Image, which is the parent that Stick creates.
        pc.joystick = RightStick.transform.parent.GetComponent<Image>();

        pc.money = UI("MoneyStatus", c);
        // At makes child 0 as a RectTransform object, because the parent is a UI object, and adds
        // a Text to it.
        At(pc.money, "0", typeof(Text));
        // The same object serves as both money and moneyStatus.
        pc.moneyStatus = pc.money;
        pc.minusMoney = UI("MoneyMinus", c);
        At(pc.minusMoney, "0", typeof(Text));
        pc.moneyProgress = UI("MoneyProgress", c, typeof(Image)).GetComponent<Image>();
        // The emergency shop's money target is set to 4000 here.
        pc.moneyForShop = 4000;
        pc.heroHealth = UI("HeroHealth", c, typeof(Image));
        pc.heroHealthImage = pc.heroHealth.GetComponent<Image>();
        pc.healthZombie = UI("HealthZombie", c, typeof(Image));
        pc.healthZombie.SetActive(false);
        // Kits, mine and grenades: child 0 the "xN" count, child 1 the cooldown overlay named as
        // SetFillAmountLess expects.
        GameObject Counter(string name, string overlay)
        {
            GameObject counter = UI(name, c, typeof(Image), typeof(Button));
            At(counter, "0", typeof(Text));
            At(counter, "1", typeof(Image)).name = overlay;
            // The overlay starts with fillAmount 0, so no cooldown shows at start.
            counter.transform.GetChild(1).GetComponent<Image>().fillAmount = 0f;
            return counter;
        }
        pc.health_little = Counter("health_little", "health_little1");
        pc.health_big = Counter("health_big", "health_big1");
        pc.mine = Counter("Mine", "Mine1");
        pc.grenadeFire = Counter("GrenadeFire", "GrenadeFire1");
        pc.grenadeFlash = Counter("GrenadeFlash", "GrenadeFlash1");

        pc.weaponSprite = UI("WeaponSprite", c, typeof(Image));
        pc.ammo = UI("Ammo", c, typeof(Image));
        pc.prevWeaponSprite = UI("PrevWeapon", c, typeof(Image), typeof(Button));
        At(pc.prevWeaponSprite, "0", typeof(Image));
        pc.nextWeaponSprite = UI("NextWeapon", c, typeof(Image), typeof(Button));
        At(pc.nextWeaponSprite, "0", typeof(Image));
        pc.reloadImageRed = UI("ReloadRed", c, typeof(Image)).GetComponent<Image>();
        pc.normAmmo = UI("NormAmmoButton", c, typeof(Image));
        pc.NormAmmo = UI("NormAmmo", c, typeof(Image));
        pc.ammoNormButton = UI("AmmoNorm", c, typeof(Button));
        pc.change = UI("Change", c, typeof(Button));
        pc.armor = UI("Armor", UI("ArmorPanel", c).transform, typeof(Image));

        pc.itemsCount = UI("ItemsCount", c, typeof(Image), typeof(changeSprite));
        // The item counter's label starts at "0", and its changeSprite starts disabled.
        At(pc.itemsCount, "0", typeof(Text)).GetComponent<Text>().text = "0";
        pc.itemsCount.GetComponent<changeSprite>().enabled = false;
        pc.itemsCountBlack = UI("ItemsCountBlack", c, typeof(Image));
        pc.itemsShop = UI("ItemsShop", c, typeof(Image));
        At(pc.itemsShop, "0");
        pc.scroll = UI("Scroll", pc.itemsShop.transform);
        pc.itemsShop.SetActive(false);
        pc.shopingList = UI("ShopingList", c);
        // Asking for child 3 makes children 0, 1 and 2 as plain fillers first. Only child 3 is
        // then hidden.
        At(pc.shopingList, "3").SetActive(false);
        pc.showItems = UI("ShowItems", c, typeof(Image));
        for (int i = 0; i < 9; i++)
        {
            // Nine rows, 0 to 8, each get a ForGetSetItems. Child 1 of each row is only the filler
            // that At makes on the way to child 2.
            GameObject row = At(pc.showItems, i.ToString(), typeof(ForGetSetItems));
            At(row, "0", typeof(Image)); At(row, "2", typeof(Image)); At(row, "3", typeof(Text)); At(row, "4", typeof(Text)); At(row, "5", typeof(Image));
        }
        // Child 9 comes after the nine rows and gets the Text.
        At(pc.showItems, "9", typeof(Text));
        pc.showItems.SetActive(false);
        pc.forRainbow = UI("ForRainbow", c, typeof(Image), typeof(Button));
        pc.rainbowEmpty = UI("RainbowEmpty", c, typeof(Image), typeof(changeSpriteBig));
        pc.rainbowEmpty.GetComponent<changeSpriteBig>().enabled = false;
        pc.rainbowFull = UI("RainbowFull", c, typeof(Image));
        pc.dropCart = UI("DropCart", c, typeof(Button));
        pc.buttonTake = UI("ButtonTake", c, typeof(Button));
        pc.buttonTakeItem = UI("ButtonTakeItem", c, typeof(Button));
        pc.imageSale = UI("ImageSale", pc.buttonTakeItem.transform, typeof(Image)).GetComponent<Image>();
        pc.saleOld = UI("SaleOld", pc.buttonTakeItem.transform, typeof(Text)).GetComponent<Text>();
        pc.saleNew = UI("SaleNew", pc.buttonTakeItem.transform, typeof(Text)).GetComponent<Text>();
        pc.buttonTakeItemsFromCart = UI("ButtonTakeItemsFromCart", c, typeof(Button));
        pc.noCart = UI("NoCart", c, typeof(Image));
        pc.eating = UI("Eating", c, typeof(Button));
        foreach (GameObject hidden in new[] { pc.forRainbow, pc.rainbowEmpty, pc.rainbowFull, pc.dropCart, pc.buttonTake, pc.buttonTakeItem, pc.buttonTakeItemsFromCart, pc.noCart, pc.eating })
            hidden.SetActive(false);
        pc.forZombieAttack = UI("Attack", c, typeof(Image));
        pc.forZombieMove = UI("Move", c, typeof(Image));
        pc.forZombiePlace = UI("Place", c, typeof(Image));
        pc.menuButton = UI("MenuButton", c, typeof(Image), typeof(Button));

        pc.task_button = UI("Tasks", c, typeof(Image), typeof(Button));
        changeSprite blink = pc.task_button.AddComponent<changeSprite>();
        // The starting sprite "tasks" is the button Image's own sprite. sprChange, "tasks_light",
        // is the alternate, and the swap runs only once the component is enabled.
        blink.sprStart = pc.task_button.GetComponent<Image>().sprite = new Sprite { name = "tasks" };
        blink.sprChange = new Sprite { name = "tasks_light" };
        blink.time = 0.2f;
        blink.enabled = false;
        pc.allTasks = UI("AllTasks", c, typeof(Image));
        // Twelve task rows are made, Task_1 to Task_12. Each has a text at 0, a pair of children
        // under 1 with 1/0 hidden, and a text at 2 that starts at "10".
        for (int i = 0; i < 12; i++)
        {
            GameObject task = UI("Task_" + (i + 1), pc.allTasks.transform);
            At(task, "0", typeof(Text));
            At(task, "1/0").SetActive(false);
            At(task, "1/1");
            At(task, "2", typeof(Text)).GetComponent<Text>().text = "10";
            pc.levelsTasks.Add(task);
        }
        pc.allTasks.SetActive(false);
        pc.tasks_boss = UI("TasksBoss", c);
        pc.tasks_wild = UI("TasksWild", c);
        pc.FirstBuying = UI("FirstBuying", c);
        pc.win = UI("Win", c);
        // The loading screen ExitToMainMenu shows.
        GameObject loading = UI("Loading", c, typeof(Image));
        pc.persent = UI("Persent", loading.transform, typeof(Text));
        pc.persentImage = UI("PersentImage", loading.transform, typeof(Image));
        pc.saleImage = UI("SaleImage", loading.transform, typeof(Image));
        loading.SetActive(false);

        // Windows: each animated one (SetiTween/CloseiTween) has its two layouts as children 0 and 1.
        pc.backgroundExit = Window("BackgroundExit", c);
        // The path "0/0/1/0" creates the whole chain, including the fillers 0/0/0 and 0/0/1 along
        // the way.
        pc.backgroundExitDie = Window("BackgroundExitDie", c, "0/0/1/0");
        pc.lose = Window("Lose", c, "0/2/0", "0/4/0");
        At(pc.lose, "0/4", typeof(Button));
        At(pc.lose, "0/4/1", typeof(Image));
        pc.makeZombie = Window("MakeZombie", c);
        pc.backgroundShowAds = Window("BackgroundShowAds", c, "0/0/1/0");
        At(pc.backgroundShowAds, "0/0/1", typeof(Button));
        At(pc.backgroundShowAds, "0/0/1/1", typeof(Image));
        pc.backgroundShowNewWeapon = Window("BackgroundShowNewWeapon", c);
        At(pc.backgroundShowNewWeapon, "0/0/6");
        pc.backgroundShowEmergency = Window("BackgroundShowEmergency", c);
        // Layout 0 (the *_2 offers, with the carried weapons' ammo) or layout 1: the video button 1
        // and the buy button 2, then the offers. A kit or grenade offer: 0 its unit price, 1 icon,
        // 2 badge, 3 cap overlay, 4 the "xN" amount; an ammo offer: 0-2 icons, 3 price, 4 rounds
        // per pack, 5 the "xN" amount.
        List<GameObject>[][] offers = { new[] { pc.emergencyHealth_2, pc.emergencyGrenade_2, pc.emergencyWeapon_2 }, new[] { pc.emergencyHealth, pc.emergencyGrenade, pc.emergencyWeapon } };
        for (int layout = 0; layout < 2; layout++)
        {
            // Within each panel, child 0 is a filler, 1 is the video button and 2 is the buy
            // button. The offers come after these, from child 3 on.
            GameObject panel = At(pc.backgroundShowEmergency, "0/0/" + layout);
            At(panel, "1/0", typeof(Image)).transform.parent.gameObject.AddComponent<Button>();
            At(panel, "2/0", typeof(Text));
            At(panel, "2/1", typeof(Image)).transform.parent.gameObject.AddComponent<Button>();
            for (int kind = 0; kind < 3; kind++)
                for (int i = 0; i < (kind == 1 ? 3 : 2); i++)
                {
                    GameObject offer = UI("Offer_" + kind + "_" + i, panel.transform);
                    // A kit or grenade price is 50 + 25i + 30 × kind. For example, grenade offer 2
                    // costs 50 + 50 + 30 = 130, and health offer 0 costs 50. Every ammo offer
                    // shows a price of 100, 10 rounds per pack, and "x20".
                    string[] labels = kind == 2 ? new[] { "", "", "", "100", "10", "x20" } : new[] { (50 + 25 * i + 30 * kind).ToString(), "", "", "", "x1" };
                    for (int k = 0; k < labels.Length; k++) At(offer, k.ToString(), typeof(Text), typeof(Image)).GetComponent<Text>().text = labels[k];
                    // Kits and grenades start with their cap overlay, child 3, hidden. Ammo offers
                    // have no such overlay.
                    if (kind < 2) offer.transform.GetChild(3).gameObject.SetActive(false);
                    // Only the first offer of each kind starts visible.
                    offer.SetActive(i == 0);
                    offers[layout][kind].Add(offer);
                }
        }
        // Layout 1 of the emergency window starts hidden, so layout 0 is the one shown first.
        pc.backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        // Every window is hidden only after all its children exist. Each one starts inactive until
        // the game shows it.
        foreach (GameObject window in new[] { pc.backgroundExit, pc.backgroundExitDie, pc.lose, pc.makeZombie, pc.backgroundShowAds, pc.backgroundShowNewWeapon, pc.backgroundShowEmergency, pc.FirstBuying, pc.win, pc.tasks_boss, pc.tasks_wild })
            window.SetActive(false);

        pc.plusAmmoAndHealth = Prefab("PlusAmmoAndHealth", typeof(RectTransform), typeof(Text));
        At(pc.plusAmmoAndHealth, "0", typeof(Image));
        pc.missionCompleteMoney = Prefab("MissionComplete", typeof(RectTransform), typeof(Text));
        pc.healthCircle = Prefab("HealthCircle", typeof(RectTransform), typeof(Image), typeof(HealthBarBoss));
        pc.healthLenght = Prefab("HealthLenght", typeof(RectTransform), typeof(Image), typeof(HealthBarBoss));
        pc.itemForSale = Prefab("ItemForSale", typeof(RectTransform));
        // ItemForSale ends up with children 0 to 8. Images go on 0 and 3 and Texts on 1, 2, 5, 6
        // and 8, while 4 and 7 are bare fillers.
        foreach (string child in new[] { "0", "3" }) At(pc.itemForSale, child, typeof(Image));
        foreach (string child in new[] { "1", "2", "5", "6", "8" }) At(pc.itemForSale, child, typeof(Text));
    }

    /// <summary>
    /// Besides the Image on the window itself, each path passed in gets a Text on its last link.
    /// </summary>
    static GameObject Window(string name, Transform canvas, params string[] texts)
    {
        GameObject window = UI(name, canvas, typeof(Image));
        At(window, "1");
        foreach (string path in texts) At(window, path, typeof(Text));
        return window;
    }

    /// <summary>
    /// Stick places the base at the given position and puts a "Stick" child, carrying the Joystick,
    /// under it. isMove is set only for the left stick, while isRotate is set for both.
    /// </summary>
    static Joystick Stick(string name, Transform canvas, Vector3 position, bool left)
    {
        GameObject stickBase = UI(name, canvas, typeof(Image));
        stickBase.transform.position = position;
        Joystick stick = UI("Stick", stickBase.transform, typeof(Image)).AddComponent<Joystick>();
        stick.isMove = left;
        stick.isRotate = true;
        return stick;
    }
}
