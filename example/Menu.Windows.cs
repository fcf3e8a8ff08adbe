using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The menu's windows: the panels that ForMainMenu opens and closes, with their children in the order its handlers index them.
public static partial class Menu
{
    static void Windows(ForMainMenu m, Transform canvas)
    {
        // The stats screen.
        Transform share = UI("BackgroundShare", canvas, typeof(Image)).transform;
        m.heroMoney = Label("HeroMoney", share);
        m.kills = Label("Kills", share);
        m.headShots = Label("HeadShots", share);
        Text[] times = new Text[5];
        Image[] shopIcons = new Image[4];
        for (int i = 0; i < 5; i++) times[i] = Label("ShopTime" + (i + 1), share, "--:--");
        for (int i = 0; i < 4; i++) shopIcons[i] = Off(Picture("ShareShop" + (i + 2), share, "giper_" + (i + 2)));
        (m.shopTime1, m.shopTime2, m.shopTime3, m.shopTime4, m.shopTime5) = (times[0], times[1], times[2], times[3], times[4]);
        (m.shop2, m.shop3, m.shop4, m.shop5) = (shopIcons[0], shopIcons[1], shopIcons[2], shopIcons[3]);
        Image[] icons = new Image[15];
        for (int i = 0; i < 15; i++) icons[i] = Off(Picture("ShareIcon" + i, share, "share_" + i));
        (m.weapon2, m.weapon3, m.weapon4, m.weapon5, m.weapon6, m.weapon7, m.weapon8) = (icons[0], icons[1], icons[2], icons[3], icons[4], icons[5], icons[6]);
        (m.weapon9, m.weapon10, m.weapon11, m.weapon12) = (icons[7], icons[8], icons[9], icons[10]);
        (m.laser, m.silencer, m.armor, m.speed) = (icons[11], icons[12], icons[13], icons[14]);

        // Free money for a video: child 2 the button, children 5 and 6 the offline and no-video
        // notes, child 8 the second video button.
        Transform free = Window("BackgroundFreeMoney", canvas);
        Fill(free, 2);
        VideoButton("GetMoney", free);
        Fill(free, 5);
        UI("Offline", free);
        UI("NoVideo", free);
        Fill(free, 8);
        Button("VideoButton", free, "Watch");

        Transform newWeapon = Window("BackgroundShowNewWeapon", canvas);
        for (int i = 0; i < 10; i++) Picture("NewWeapon" + i, newWeapon, "new_weapon_" + i);
        Window("BackgroundShowNewWeapon_2", canvas);
        Window("BackgroundShowNewShop", canvas);
        Transform kits = Window("BackgroundBuyKitsDescription", canvas);
        for (int i = 1; i <= 4; i++) m.kits.Add(Button("Kit_" + i, kits, "Buy"));
        Window("BackgroundExit", canvas);
        Transform noMoney = Window("BackgroundNoMoney", canvas);
        Fill(noMoney, 5);
        VideoButton("FreeMoney", noMoney);
        Window("BackgroundGoldShop", canvas);
        Window("BackgroundBuyNewShop", canvas);
        Window("BackgroundBuyNewWeapon", canvas);
        Window("BackgroundDifficulty", canvas);

        // Before a shop: the shop picked, the first game's handgun offer and the start button.
        Transform start = Window("BackgroundStartShop", canvas);
        Picture("ShopImage", start, "giper_Gachan");
        Label("ShopName", start, "Gachan");
        m.firstGun = Picture("FirstGun", start, "weapons_Ico_1_1_glock").gameObject;
        m.firstBullets = UI("FirstBullets", start);
        m.firstPlay = Hidden(Button("FirstPlay", start, "Play"));
        Button("StartButton", start, "Start");

        // Options: sound, physics and auto-aim toggles (label child 1), blood colour, difficulty.
        Transform options = Window("BackgroundOptions", canvas);
        UI("Sound", options, typeof(Slider));
        foreach (string toggle in new[] { "AutoAim", "RealAutoAim" })
        {
            Transform t = UI(toggle, options, typeof(Toggle)).transform;
            UI("Check", t, typeof(Image));
            Label("Label", t);
        }
        Transform blood = UI("Blood", UI("BloodRed", options, typeof(Button)).transform).transform;
        Picture("Icon", blood, "ico_blood_red");
        Label("Label", blood, "Blood");
        Transform difficulty = UI("Difficulty", options, typeof(Button)).transform;
        foreach (string d in new[] { "Easy", "Norm", "Hard" }) Label(d, difficulty, d);

        // The loading screen: children 1 the percentage, 2 and 4 the fills.
        Transform load = UI("BackgroundLoad", canvas, typeof(Image)).transform;
        UI("Panel", load);
        Label("Persent", load, "0%");
        UI("PersentImage", load, typeof(Image));
        Label("Title", load, "Loading");
        UI("SaleImage", load, typeof(Image));

        // The tasks of each shop: rows of progress (child 0), done/not done (child 1) and goal (child 2).
        string[] goals = { "10", "5", "3", "100", "20", "50", "1", "5", "10", "3", "1", "1" };
        for (int s = 1; s <= 5; s++)
        {
            Transform rows = Window("Tasks_" + s, canvas, typeof(Tasks));
            Tasks tasks = rows.parent.parent.GetComponent<Tasks>();
            for (int j = 0; j < goals.Length; j++)
            {
                Transform row = UI("Row" + (j + 1), rows).transform;
                Label("Progress", row, "0/" + goals[j]);
                Transform mark = UI("Mark", row).transform;
                Hidden(UI("Done", mark, typeof(Image)));
                UI("NotDone", mark, typeof(Image));
                Label("Goal", row, goals[j]);
                // Rows that shop 5 swaps in when the row before them in its chain is done.
                if (j == 2 || j == 8 || j == 10 || j == 11) row.gameObject.SetActive(false);
                tasks.levelsTasks.Add(row.gameObject);
            }
            m.allTasks.Add(rows.parent.parent.gameObject);
        }
    }

    // The weapon shop's four tabs: weapons (in three pages), ammo packs, gear and consumables, guards.
    static readonly (string key, int price, string limit)[] consumables = { ("Health_little", 300, "5"), ("Health_big", 600, "3"), ("GrenadeFlash", 400, "5"), ("GrenadeFire", 400, "5"), ("Mine", 500, "5") };
    static readonly (string key, int price)[] gear = { ("Armor_light", 2000), ("Speed", 1500), ("Silencer", 1000), ("Laser", 1200), ("Cap", 300) };
    static readonly (string ammo, int price, int size)[] packs = { ("ammo_Ico_1_1_glock", 100, 12), ("ammo_Ico_3_1_shotgun", 200, 16), ("ammo_Ico_2_2_tompson", 300, 100), ("ammo_Ico_2_3_ak47", 300, 60), ("ammo_Ico_4_1_machingun", 500, 200), ("ammo_Ico_5_2_bazooka", 800, 3) };

    static void WeaponShop(ForMainMenu m, Transform canvas)
    {
        Transform tabs = Window("BackgroundWeaponShop", canvas);
        foreach (string tab in new[] { "WeaponsTab", "BulletsTab", "ItemsTab", "GuardsTab" }) m.listInShop.Add(UI(tab, tabs));
        Hidden(m.listInShop[3]);

        // Weapons: the entry's name is its ownership key; child 1's child 1 its slot sprite,
        // child 2 the price, child 3 the buttons (the description's "Info" among them).
        for (int p = 0; p < 3; p++) m.toByingWeapons.Add(UI("Page_" + (p + 1), m.listInShop[0].transform));
        Hidden(m.toByingWeapons[1]);
        Hidden(m.toByingWeapons[2]);
        Transform descriptions = Window("BackgroundBuyNewWeaponDescription", canvas);
        for (int i = 0; i < weaponKeys.Length; i++)
        {
            Transform entry = UI(weaponKeys[i], m.toByingWeapons[i / 4].transform, typeof(Image), typeof(Button)).transform;
            UI("PriceTag", entry);
            Transform icon = UI("Icon", entry).transform;
            UI("Frame", icon);
            Picture("Sprite", icon, WeaponIcon(i));
            Label("Value", UI("Price", entry).transform, weaponPrices[i].ToString());
            Button("Info", UI("Buttons", entry).transform, "i");
            m.weapons.Add(entry.gameObject);

            // Its description: child 1 the sprite, child 2 the price, child 8 owned, child 9 buy.
            Transform d = UI(weaponKeys[i], descriptions).transform;
            Label("Title", d, weaponKeys[i]);
            Picture("Icon", d, WeaponIcon(i));
            Label("Value", UI("Price", d).transform, weaponPrices[i].ToString());
            Fill(d, 8);
            Hidden(UI("Owned", d, typeof(Image)));
            Button("Buy", d, "Buy");
            m.weaponDiscription.Add(d.gameObject);
        }
        VideoButton("FreeMoney", descriptions);

        // Ammo packs: child 0 the ammo icon (its key), 3 the price, 4 the currency, 5 the size,
        // 6 the count, 7 the amount just added.
        foreach (var (ammo, price, size) in packs)
        {
            Transform pack = UI("Pack_" + ammo, m.listInShop[1].transform, typeof(Image), typeof(Button)).transform;
            Picture("Icon", pack, ammo);
            Label("Title", pack);
            UI("Frame", pack);
            Label("Price", pack, price.ToString());
            Picture("Coin", pack, "ico_baks_normal");
            Label("Size", pack, size.ToString());
            Label("Count", pack, "0");
            Label("Added", pack);
            m.bullets_set.Add(pack.gameObject);
        }

        // Consumables (rash) and gear (items): child 2 the price, 3 the currency, 4 the count
        // (consumables) or the on/off check (gear). Their descriptions follow in that order.
        Transform itemDescriptions = Window("BackgroundBuyItemsDescription", canvas);
        foreach (var (key, price, limit) in consumables)
        {
            GameObject item = ShopItem(key, price, m.listInShop[2].transform);
            Label("Count", item.transform, "0/" + limit);
            item.AddComponent<ForLimit>().limit = limit;
            m.rash.Add(item);
            GameObject d = ItemDescription(key, price, itemDescriptions);
            Label("Count", d.transform, "0/" + limit);
            Label("Info", d.transform);
            d.AddComponent<ForLimit>().limit = limit;
            m.itemsDiscription.Add(d);
        }
        foreach (var (key, price) in gear)
        {
            GameObject item = ShopItem(key, price, m.listInShop[2].transform);
            UI("Tick", Hidden(UI("Check", item.transform, typeof(Button))).transform, typeof(Image));
            m.items.Add(item);
            GameObject d = ItemDescription(key, price, itemDescriptions);
            if (key == "Armor_light")
            {
                // The armour's repair: child 6 the repair button and durability text, child 8 the bar.
                Transform repair = UI("Repair", d.transform).transform;
                Label("Label", Hidden(UI("RepairButton", repair, typeof(Button))).transform);
                Label("Durability", repair, "Durability: 100%");
                Label("Info", d.transform);
                UI("DurabilityBar", d.transform, typeof(Image));
            }
            else Label("Info", d.transform);
            m.itemsDiscription.Add(d);
        }
        Fill(itemDescriptions, 13);
        VideoButton("FreeMoney", itemDescriptions);

        // Guards for hire: child 0 the price label, 2 the health, 4 the on/off check named by its
        // Security_N key (child 0 its tick), 5 the model.
        string[] guardPrices = { "1000", "1500", "2000", "3000", "5000" };
        for (int i = 1; i <= 5; i++)
        {
            Transform guard = UI("Guard_" + i, m.listInShop[3].transform, typeof(Image), typeof(Button)).transform;
            Label("Price", guard, guardPrices[i - 1]);
            Label("Title", guard, "Guard " + i);
            Label("Health", guard, "0/0");
            UI("Frame", guard);
            Hidden(UI("Tick", Hidden(UI("Security_" + i, guard, typeof(Button))).transform, typeof(Image)));
            Guard("Sec_" + i, guard);
            m.securitys.Add(guard.gameObject);
        }
        m.allSecurity = Label("AllSecurity", m.listInShop[3].transform, "0/3").gameObject;
    }

    static GameObject ShopItem(string key, int price, Transform parent)
    {
        GameObject item = UI(key, parent, typeof(Image), typeof(Button));
        UI("Badge", item.transform);
        Label("Title", item.transform, key);
        Label("Price", item.transform, price.ToString());
        Picture("Coin", item.transform, "ico_baks_normal");
        return item;
    }

    // An item's description: child 2 the price, 4 the buy state, 5 the owned state (child 0 its
    // tick); the caller adds from child 6 on.
    static GameObject ItemDescription(string key, int price, Transform parent)
    {
        GameObject d = UI(key, parent);
        Label("Title", d.transform, key);
        Picture("Icon", d.transform, key);
        Label("Price", d.transform, price.ToString());
        Picture("Coin", d.transform, "ico_baks_normal");
        Button("Buy", d.transform, "Buy");
        UI("Tick", Hidden(UI("Owned", d.transform)).transform, typeof(Image));
        return d;
    }

    // The hiring cards BackgroundBuyRecruit_1..5. Their content: 0 the buy control, 1 the info
    // (2 and 3 hidden once hired), 2 the weapon pick (child 4 the choices, one shown at a time by
    // weaponSelection, each with child 1 its owned mark), 4 the lock, 5 the price, 6 the health, 7 the full health, 8 the hurt mark,
    // 9 the model, 10 the medkits (child 0 their count).
    static void Recruits(Transform canvas)
    {
        string[] prices = { "1000", "1500", "2000", "3000", "5000" };
        string[] health = { "100", "120", "150", "200", "300" };
        for (int i = 1; i <= 5; i++)
        {
            Transform card = Window("BackgroundBuyRecruit_" + i, canvas);
            Button("BuyButton", card, "Hire");
            Fill(UI("Info", card).transform, 4);
            Transform pick = UI("WeaponPick", card).transform;
            Fill(pick, 4);
            Transform choices = UI("Choices", pick, typeof(weaponSelection)).transform;
            foreach (string w in guardWeapons)
            {
                Transform choice = UI(w, choices, typeof(Image), typeof(Button)).transform;
                Label("Price", choice, "500");
                Hidden(UI("Owned", choice, typeof(Image)));
                if (choices.childCount > 1) choice.gameObject.SetActive(false);
            }
            UI("Skins", card);
            UI("Lock", card, typeof(Image));
            Label("Price", card, prices[i - 1]);
            Label("Health", card, health[i - 1] + "/" + health[i - 1]);
            Label("FullHealth", card, health[i - 1]);
            Hidden(UI("Hurt", card, typeof(Image)));
            Guard("Sec_" + i, card);
            Label("Count", Blink(UI("Medkits", card, typeof(Image), typeof(Button))).transform, "0/10");
        }
    }

    // Choosing the hero: heroes_2 in the map's order, each with child 0 its info (child 5 the
    // skin's buy button and price), 1 its locked view (child 4 the name), 2 its bought view; the
    // name input; the looks (glasses, cap and their colours).
    static void SelectHero(ForMainMenu m, Transform canvas)
    {
        Transform content = Window("BackgroundSelectHero", canvas);
        string[] prices = { "0", "1000", "1500", "2000", "2500", "3000" };
        for (int i = 0; i < 6; i++)
        {
            Transform hero = UI("HeroCard_" + (i + 1), content).transform;
            Transform info = UI("Info", hero).transform;
            Fill(info, 5);
            Label("Price", Button("BuySkin", info).transform, prices[i]);
            Transform locked = UI("Locked", hero).transform;
            Fill(locked, 4);
            Text name = m.heroes_1[i].transform.GetChild(m.heroes_1[i].transform.childCount - 1).GetComponent<Text>();
            Translated("Name", locked, name.GetComponent<Translater>().eng, name.GetComponent<Translater>().rus);
            Hidden(UI("Bought", hero));
            hero.gameObject.SetActive(false);
            m.heroes_2.Add(hero.gameObject);
        }
        Label("NameInput", content);

        SelectHeroAttributes looks = UI("Looks", content, typeof(SelectHeroAttributes)).GetComponent<SelectHeroAttributes>();
        Transform panel = UI("LooksPanel", looks.transform).transform;
        foreach (string gradient in new[] { "Gradient", "GradientCap" })
            Picture(gradient, panel, "rainbow").GetComponent<RectTransform>().sizeDelta = new Vector2(400, 40);
        foreach (string color in new[] { "GlassColor", "CapColor" })
            UI(color, panel, typeof(Image), typeof(Button), typeof(Outline));
        UI("GlassToggle", panel, typeof(Toggle));
        UI("CapToggle", panel, typeof(Toggle));
        looks.panel = panel.gameObject;
        looks.glass = Hidden(Node("HeroGlass", looks.transform, typeof(MeshRenderer)));
        looks.cap = Hidden(Node("HeroCap", looks.transform, typeof(MeshRenderer)));
    }

    // Goods bought in the levels and put on sale: the scroll of sale rows (built by SetItems from
    // the prefab below), the mission panel that follows the row ending soonest.
    static void ItemsShop(ForMainMenu m, Transform canvas)
    {
        Transform content = Window("BackgroundItemsShop", canvas);
        Transform panel = content.parent;
        m.scroll = UI("Scroll", content);
        UI("NoItemsForSale", content, typeof(Image));
        Label("Total", content, "0");
        m.button_sellAll = Button("SellAll", content, "Sell all");
        Blink(UI("ShopFromBoobay", content, typeof(Image), typeof(Button)));
        Label("Hint", panel);
        Button("Close", panel);
        Label("Title", panel, "Sale");
        Blink(UI("SellAllHint", panel, typeof(Image)));

        GameObject sound = EngineHost.Prefab("SaleSound");
        sound.AddComponent<AudioSource>();
        AudioClip sale = Clip("sale");
        GameObject row = EngineHost.Prefab("ItemForSale");
        row.AddComponent<RectTransform>();
        ForSaleItems f = row.AddComponent<ForSaleItems>();
        f.enabled = false;
        Picture("Icon", row.transform, "item_empty");
        f.buy = Label("Buy", row.transform, "0");
        f.cell = Label("Cell", row.transform, "0");
        UI("SaleBadge", row.transform, typeof(Image));
        f.timerToSale = Label("Timer", row.transform);
        f.difference = Label("Difference", row.transform, "0");
        f.dateOfBuy = Label("Date", row.transform);
        f.progressBar = f.timerImage = UI("Progress", row.transform, typeof(Image));
        f.priceItem = Label("Price", row.transform, "0").gameObject;
        f.plus = UI("Plus", row.transform, typeof(Image), typeof(Button));
        f.minus = UI("Minus", row.transform, typeof(Image), typeof(Button));
        (f.plusColor, f.plusGrey, f.minusColor, f.minusGrey) = (Sprite("plus_color"), Sprite("plus_grey"), Sprite("minus_color"), Sprite("minus_grey"));
        (f.audioForLevel, f.sale, f.click) = (sound, sale, Clip("click"));
        m.itemForSale = row;

        // The mission panel: child 1 the fill, 4 the countdown, 5 the row count, 6 its badge.
        GameObject mission = UI("Mission", canvas, typeof(ForSellMainItem));
        Picture("Icon", mission.transform, "mission");
        ForSellMainItem main = mission.GetComponent<ForSellMainItem>();
        main.persent = UI("Fill", mission.transform, typeof(Image)).GetComponent<Image>();
        Label("Title", mission.transform, "Sale");
        UI("Frame", mission.transform);
        Label("Timer", mission.transform);
        Label("Count", UI("Rows", mission.transform).transform, "0");
        UI("Badge", mission.transform, typeof(Image));
        (main.menu, main.minusMoney, main.money, main.backgroundItemsShop) = (m, Get("MoneyMinus"), Get("MoneyStatus"), panel.parent.gameObject);
        (main.audioForLevel, main.sale) = (sound, sale);
        main.enabled = false;
    }

    static Image Off(Image image)
    {
        image.enabled = false;
        return image;
    }
}
