using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scenes 1 "FirstMainMenu" and 2 "MainMenu": the main menu's objects, named, ordered and wired
/// as ForMainMenu, FacebookManager, ForFreeMoney, Test and the menu scripts look them up.
/// </summary>
public static partial class Menu
{
    /// <summary>The running menu: ForMainMenu on "Main Camera".</summary>
    public static ForMainMenu Main;

    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    /// <summary>The first object of the running menu built with that name, inactive ones too.</summary>
    public static GameObject Get(string name) => named.TryGetValue(name, out GameObject go) ? go : null;

    /// <summary>Picks shop 1..5 on the map and presses the start button, as the player does.</summary>
    public static void PlayShop(int shop)
    {
        EngineHost.Press(Main.shops[shop - 1], () => Main.SelectShop(shop - 1));
        EngineHost.Press(Get("StartButton"), Main.StartShop);
    }

    // The weapon order of ForMainMenu.WeaponSlots.cs: shop entries (their ownership keys), slot sprites, ammo keys, prices.
    static readonly string[] weaponKeys = { "Handgun", "Revolver", "Desert", "Double", "Riffle", "Uzi", "Thompson", "M16", "Autogun", "Machinegun", "Launcher", "Gold_AK" };
    static readonly string[] weaponSprites = { "Two", "weapons_Ico_1_2_revolver", "Desert", "Double", "weapons_Ico_3_1_shotgun", "Uzi", "weapons_Ico_2_2_tompson", "M16", "weapons_Ico_2_3_ak47", "weapons_Ico_4_1_machingun", "weapons_Ico_5_2_bazooka", "Gold_Ak-47_1" };
    static readonly string[] ammoKeys = { "ammo_Ico_2_1_uzi", "ammo_Ico_1_1_glock", "ammo_Desert", "ammo_Ico_3_1_shotgun", "ammo_Ico_3_1_shotgun", "ammo_Uzi", "ammo_Ico_2_2_tompson", "ammo_M16", "ammo_Ico_2_3_ak47", "ammo_Ico_4_1_machingun", "ammo_Ico_5_2_bazooka", "ammo_Ico_gold_2_3_ak47" };
    static readonly int[] weaponPrices = { 500, 1500, 2500, 3000, 4000, 5000, 7000, 9000, 12000, 20000, 30000, 50000 };
    // The shop entry of the handgun shows its own icon; the slots' list starts with the two Berettas.
    static string WeaponIcon(int i) => i == 0 ? "weapons_Ico_1_1_glock" : weaponSprites[i];

    public static void Build(int scene)
    {
        named.Clear();
        GameObject camera = Node("Main Camera", null, typeof(Camera), typeof(AudioSource), typeof(AudioListener));
        camera.tag = "MainCamera";
        ForMainMenu m = Main = camera.AddComponent<ForMainMenu>();
        m.audioForMenu = EngineHost.Prefab("MenuSound");
        m.audioForMenu.AddComponent<AudioSource>();
        m.buyingWeapon = Clip("buying_weapon");
        m.buyingBullets = Clip("buying_bullets");
        m.buyingShop = Clip("buying_shop");
        m.buyingMoney = Clip("buying_money");
        m.noMoney = Clip("no_money");
        m.newWeapon_music = Clip("new_weapon");
        m.newShop_music = Clip("new_shop");
        m.healing = Clip("healing");
        m.defaultMaterial = new Material { name = "guard_default" };
        for (int i = 0; i < weaponSprites.Length; i++)
        {
            m.allWeapons.Add(Resources.Load<Sprite>(weaponSprites[i]));
            m.allWeaponsBad.Add(Resources.Load<Sprite>(weaponSprites[i] + "_black"));
            m.allBullets.Add(Resources.Load<Sprite>(ammoKeys[i]));
        }

        Transform canvas = UI("Canvas", null).transform;
        MainScreen(m, canvas);
        Windows(m, canvas);
        WeaponShop(m, canvas);
        Recruits(canvas);
        SelectHero(m, canvas);
        ItemsShop(m, canvas);
        Services(m);
    }

    // The map and everything on the menu's main screen.
    static void MainScreen(ForMainMenu m, Transform canvas)
    {
        Transform map = UI("MainMap", canvas).transform;
        for (int i = 1; i <= 5; i++)
        {
            m.shops.Add(UI("MapShop_" + i, map, typeof(Image), typeof(Button)));
            m.locks.Add(UI("MapLock_" + i, map, typeof(Image)));
        }
        Blink(UI("Shop", canvas, typeof(Image), typeof(Button)));
        Transform task = UI("Task", canvas).transform;
        Label("Title", task, "Goal");
        Label("Goal", task, "5000");
        Transform money = UI("MoneyStatus", canvas).transform;
        Label("Value", money, "0");
        Label("MoneyMinus", canvas);
        UI("MoneyProgress", canvas, typeof(Image));
        Blink(UI("Prise", canvas, typeof(Image), typeof(Button)));
        m.result = Blink(UI("Result", canvas, typeof(Image), typeof(Button)));
        m.money_button = Blink(UI("MoneyButton", canvas, typeof(Image), typeof(Button)));
        m.button_quickStartShop = UI("QuickStart", canvas, typeof(Image), typeof(Button));
        Button("OptionsButton", canvas);

        // The two weapons taken in (each beside its normal and gold frames) and their arrows.
        for (int k = 0; k < 2; k++)
        {
            Transform slot = UI("Slot" + (k + 1), canvas).transform;
            UI("Frame", slot, typeof(Image));
            Hidden(UI("GoldFrame", slot, typeof(Image)));
            GameObject weapon = Picture(k == 0 ? "WeaponOne" : "WeaponTwo", slot, "weapon_empty").gameObject;
            Label("Count", UI("Ammo", weapon.transform).transform, "0");
            Picture("Bullets", weapon.transform, "ammo_empty");
        }
        (m.minus1, m.plus1, m.minus2, m.plus2) = (Button("Minus1", canvas), Button("Plus1", canvas), Button("Minus2", canvas), Button("Plus2", canvas));

        // The map's hero models in pairs (base look, then its skin), each with a weapon holder
        // (children in allWeapons order) and the name label last.
        string[] eng = { "Max", "Max", "Lena", "Lena", "Bob", "Bob" };
        string[] rus = { "Макс", "Макс", "Лена", "Лена", "Боб", "Боб" };
        float[,] stats = { { 1f, 1f, 1f, 1f }, { 1.1f, 1f, 1f, 1.1f }, { 1.3f, 0.9f, 1f, 1f }, { 1.4f, 0.9f, 1.1f, 1f }, { 0.9f, 1.2f, 1.2f, 1f }, { 1f, 1.3f, 1.2f, 1.1f } };
        Transform heroes = Node("Heroes", null).transform;
        for (int i = 0; i < 6; i++)
        {
            GameObject hero = Node("Hero_" + (i + 1), heroes, typeof(HeroParameters));
            HeroParameters p = hero.GetComponent<HeroParameters>();
            (p.health, p.speed, p.accur, p.lucky) = (stats[i, 0], stats[i, 1], stats[i, 2], stats[i, 3]);
            GameObject holder = Node("HeroWeapons", hero.transform);
            foreach (string w in weaponSprites) Node(w, holder.transform);
            m.weaponsHero_1.Add(holder);
            Translated("NameLabel", hero.transform, eng[i], rus[i]);
            hero.SetActive(false);
            m.heroes_1.Add(hero);
        }

        // Guards on the map: three slots of the five guards (children 0..4) and a marker (child 5).
        GameObject[] positions = new GameObject[3];
        List<GameObject>[] lists = { m.securitys_1, m.securitys_2, m.securitys_3 };
        for (int k = 0; k < 3; k++)
        {
            positions[k] = Node("SecurityPosition_" + (k + 1), null);
            for (int i = 1; i <= 5; i++) lists[k].Add(Guard("Sec" + i, positions[k].transform));
            Node("Marker", positions[k].transform);
        }
        (m.securityPosition_1, m.securityPosition_2, m.securityPosition_3) = (positions[0], positions[1], positions[2]);

        // Unlocked boss and raider tasks on the map, hidden until their "unlock" keys say so.
        for (int i = 1; i <= 5; i++)
        {
            m.task_boss.Add(Hidden(UI("BossTask_" + i, canvas, typeof(Image))));
            m.task_wild.Add(Hidden(UI("WildTask_" + i, canvas, typeof(Image))));
        }

        // The share-for-two-Berettas offer.
        m.two_berettas = UI("TwoBerettas", canvas, typeof(Image), typeof(Button));
        m.berettas = Picture("Berettas", m.two_berettas.transform, "Two");
        m.ammo = Picture("AmmoIcon", m.two_berettas.transform, "ammo_Ico_2_1_uzi");
        m.head_1 = Label("Head1", m.two_berettas.transform, "Share");
        m.head_2 = Label("Head2", m.two_berettas.transform, "Two Berettas");
        m.ammo_text = Label("AmmoText", m.two_berettas.transform, "+1000");
        m.facebook = UI("FacebookButton", canvas, typeof(Image), typeof(Button)).GetComponent<RectTransform>();
        Label("UserId", canvas);

        // First-run cover (DestroyObject removes it for a returning player) and the blinking ad sign.
        UI("Intro", canvas, typeof(Image), typeof(DestroyObject));
        ChangeAdsSprite sign = Node("AdsSign", null, typeof(SpriteRenderer), typeof(ChangeAdsSprite)).GetComponent<ChangeAdsSprite>();
        (sign.spr1, sign.spr2, sign.sprStart) = (Sprite("ads_1"), Sprite("ads_2"), Sprite("ads_start"));
    }

    // The outside services' objects: share, purchases, and the free-money buttons' keeper.
    static void Services(ForMainMenu m)
    {
        FacebookManager fb = Node("Facebook", null, typeof(FacebookManager)).GetComponent<FacebookManager>();
        fb.userIdText = Get("UserId").GetComponent<Text>();
        fb.share = Clip("share");
        (fb.two_berettas, fb.berettas, fb.ammo, fb.head_1, fb.head_2, fb.ammo_text, fb.facebook) = (m.two_berettas, m.berettas, m.ammo, m.head_1, m.head_2, m.ammo_text, m.facebook);
        Node("Purchases", null, typeof(Test));
        ForFreeMoney free = Label("FreeMoneyTimer", Get("Canvas").transform).gameObject.AddComponent<ForFreeMoney>();
        free.free_money = Get("BackgroundFreeMoney");
        free.free_money_nomoney = Get("BackgroundNoMoney");
        free.free_money_discription_weapons = Get("BackgroundBuyNewWeaponDescription");
        free.free_money_discription_items = Get("BackgroundBuyItemsDescription");
    }

    // A guard model: weapons, head and body with their skins (SelectWeaponSecurity), and an Animator.
    static readonly string[] guardWeapons = { "Pistol", "Shotgun", "Rifle" };
    static GameObject Guard(string name, Transform parent)
    {
        GameObject guard = Node(name, parent, typeof(Animator), typeof(SelectWeaponSecurity));
        SelectWeaponSecurity s = guard.GetComponent<SelectWeaponSecurity>();
        for (int i = 1; i <= 2; i++)
        {
            s.skin.Add(new Material { name = "guard_skin_" + i, mainTexture = new Texture2D { name = "guard_skin_" + i } });
            s.skinHead.Add(new Material { name = "guard_head_" + i, mainTexture = new Texture2D { name = "guard_head_" + i } });
        }
        foreach (string part in new[] { "Head", "Body" })
        {
            GameObject go = Node(part, guard.transform, typeof(SkinnedMeshRenderer));
            go.GetComponent<SkinnedMeshRenderer>().sharedMaterial = part == "Head" ? s.skinHead[0] : s.skin[0];
            s.bodyParts.Add(go);
        }
        foreach (string w in guardWeapons) s.weapons.Add(Hidden(Node(w, guard.transform)));
        return guard;
    }

    static GameObject Node(string name, Transform parent, params Type[] comps)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type t in comps) go.AddComponent(t);
        named.TryAdd(name, go);
        return go;
    }

    static GameObject UI(string name, Transform parent, params Type[] comps)
    {
        GameObject go = Node(name, parent, typeof(RectTransform));
        foreach (Type t in comps) go.AddComponent(t);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = UI(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static Text Translated(string name, Transform parent, string eng, string rus)
    {
        Text label = Label(name, parent, eng);
        Translater t = label.gameObject.AddComponent<Translater>();
        (t.eng, t.rus) = (eng, rus);
        return label;
    }

    static Image Picture(string name, Transform parent, string sprite)
    {
        Image image = UI(name, parent, typeof(Image)).GetComponent<Image>();
        image.sprite = Sprite(sprite);
        return image;
    }

    static GameObject Button(string name, Transform parent, string label = "")
    {
        GameObject button = UI(name, parent, typeof(Image), typeof(Button));
        Label("Label", button.transform, label);
        return button;
    }

    // A free-money button: child 0 its label, child 1 its icon.
    static GameObject VideoButton(string name, Transform parent)
    {
        GameObject button = Button(name, parent, "+500");
        Picture("Icon", button.transform, "ico_video");
        return button;
    }

    // A window that SetiTween/CloseiTween open and close: the backdrop Image, child 0 the panel
    // that slides, and the panel's child 0 the content, which is returned.
    static Transform Window(string name, Transform parent, params Type[] comps)
    {
        GameObject backdrop = UI(name, parent, typeof(Image));
        foreach (Type t in comps) backdrop.AddComponent(t);
        return UI("Content", UI("Panel", backdrop.transform).transform).transform;
    }

    // Placeholder children up to count, so that the scripts' child indices land where they look.
    static void Fill(Transform parent, int count)
    {
        while (parent.childCount < count) UI("Part" + parent.childCount, parent);
    }

    static GameObject Blink(GameObject go)
    {
        changeSprite blink = go.AddComponent<changeSprite>();
        blink.sprStart = go.GetComponent<Image>().sprite = Sprite(go.name + "_normal");
        blink.sprChange = Sprite(go.name + "_light");
        blink.enabled = false;
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static Sprite Sprite(string name) => Resources.Load<Sprite>(name);
    static AudioClip Clip(string name) => new AudioClip { name = name };
}
