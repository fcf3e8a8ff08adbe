/*
 * Drives the main menu scene through EngineHost. Each test seeds PlayerPrefs, starts the game with
 * Open (or Scenes.Start), presses UI objects together with the handler each should fire, then
 * checks saved prefs and the shown UI. Saved prefs are the channel between the menu and these
 * tests: prefs written before Open are the menu's starting save, and prefs written later reach
 * only code that reads them again. Ad, Facebook and store outcomes come from Appodeal, FB and
 * UnityPurchasing fields that the tests set. Tests that need a restart reload build index 2 and
 * take the new Menu.Main.
 */
using System;
using AppodealAds.Unity.Api;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// M1-M17: the main menu's jobs, run in the menu scene that example/ builds.
public class MenuTests
{
    /// <summary>
    /// Set by Open from Menu.Main. After a test reloads scene 2 it must be reassigned, because
    /// Menu.Main then holds a new instance; the RunUntil waits below test exactly that.
    /// </summary>
    ForMainMenu m;

    /// <summary>
    /// Clears saves, resets Appodeal and FB, and makes the next store purchase unpaid. Each test
    /// therefore starts from the first-run state unless it writes prefs before Open.
    /// </summary>
    public MenuTests()
    {
        PlayerPrefs.DeleteAll();
        Appodeal.Reset();
        FB.Reset();
        UnityPurchasing.NextPurchasePaid = false;
    }

    // Starts the game (a returning player unless firstRun) and runs the menu past its opening fades.
    void Open(bool firstRun = false)
    {
        // Without FirstGame set to "no", the menu takes its first-run path: default saves, the
        // difficulty panel and the intro. M1, M9, M12, M14, M17 and the language test rely on it.
        if (!firstRun) PlayerPrefs.SetString("FirstGame", "no");
        // Prefs a test writes before calling Open are already in place when the game starts here,
        // so the menu reads them as its save.
        Scenes.Start();
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 100));
        EngineHost.Frames(30);
        m = Menu.Main;
    }

    static GameObject Get(string name) => Menu.Get(name);
    /// <summary>
    /// Press receives both the object and the handler, so each test names the handler the button is
    /// meant to run. This overload looks the object up by name first.
    /// </summary>
    static void Click(string button, Action handler) => EngineHost.Press(Get(button), handler);
    static void Click(GameObject button, Action handler) => EngineHost.Press(button, handler);
    /// <summary>
    /// The money label is MoneyStatus's first child; its text is the bare number, e.g. "2000".
    /// </summary>
    static string Money => Get("MoneyStatus").transform.GetChild(0).GetComponent<Text>().text;
    /// <summary>
    /// Follows child indices in order from go. TextOf(card, 0, 0, 5) takes child 0, then that
    /// child's child 0, then its child 5. With no indices it returns go's own Text.
    /// </summary>
    static Text TextOf(GameObject go, params int[] path)
    {
        Transform t = go.transform;
        foreach (int i in path) t = t.GetChild(i);
        return t.GetComponent<Text>();
    }

    [Fact] // M1
    public void FirstRunWritesDefaultsAndMainScreenFollowsThem()
    {
        Open(firstRun: true);

        // With prefs wiped, the first run writes the starting save: 2000 money, two small medkits,
        // the handgun owned, physics aim on and the ad counter at "0".
        Assert.Equal(2000, PlayerPrefs.GetInt("Money"));
        Assert.Equal(2, PlayerPrefs.GetInt("Health_little"));
        Assert.Equal("yes", PlayerPrefs.GetString("Handgun"));
        Assert.Equal("yes", PlayerPrefs.GetString("Physic"));
        Assert.Equal("0", PlayerPrefs.GetString("Ads"));
        Assert.Equal("2000", Money);
        Assert.False(Get("ShopFromBoobay").activeSelf);
        // The revolver is announced once: the shop button blinks.
        Assert.Equal(1, PlayerPrefs.GetInt("aboutRevolver"));
        Assert.True(Get("Shop").GetComponent<changeSprite>().enabled);

        // These prefs are changed after start-up. One frame later the label shows 7500 and the
        // progress bar reads 0.75, compared to three decimal places, so the main screen reads both
        // again during frames.
        PlayerPrefs.SetInt("Money", 7500);
        PlayerPrefs.SetInt("CountShops", 2);
        EngineHost.Frame();
        Assert.Equal("7500", Money);
        Assert.Equal(0.75f, Get("MoneyProgress").GetComponent<Image>().fillAmount, 3);
    }

    [Fact] // M1
    public void ReturningPlayerSeesOpenShopsUnlockedTasksHiredGuardsAndEscOpensExit()
    {
        PlayerPrefs.SetInt("Shop1", 1);
        PlayerPrefs.SetInt("unlock2", 1);
        PlayerPrefs.SetString("BackgroundBuyRecruit_3", "yes");
        Open();

        // Shop1 set shows shops[0] and shops[1] but not shops[2]. unlock2 clears locks[1] while
        // locks[2] stays. The boss task shown is task_boss[1]. Recruit 3's hired mark is on
        // securitys[2], the guard number less one.
        Assert.True(m.shops[0].activeSelf && m.shops[1].activeSelf && !m.shops[2].activeSelf);
        Assert.True(m.locks[2].activeSelf && !m.locks[1].activeSelf);
        Assert.True(m.task_boss[1].activeSelf && !m.task_boss[0].activeSelf);
        Assert.True(m.securitys[2].transform.GetChild(4).gameObject.activeSelf);
        Assert.False(Get("QuickStart").activeSelf);

        // Input.keys holds the keys the host reports as pressed. Escape held for one frame opens
        // the exit panel.
        Input.keys.Add(KeyCode.Escape);
        EngineHost.Frame();
        Assert.True(Get("BackgroundExit").activeSelf);
    }

    [Fact] // M header: scene 1 wipes the saves and starts over
    public void FirstMainMenuWipesSaves()
    {
        Open();
        // These values differ from the defaults, so the asserts below pass only if loading scene 1
        // rewrote them.
        PlayerPrefs.SetInt("Money", 9999);
        PlayerPrefs.SetInt("Kills", 5);
        SceneManager.LoadSceneAsync("FirstMainMenu");
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 100));
        EngineHost.Frames(5);

        Assert.Equal(0, PlayerPrefs.GetInt("Kills"));
        // After the wipe, kills are 0, money is back to 2000 and HeroHelath is 1. The label shows
        // the new money a few frames later.
        Assert.Equal(2000, PlayerPrefs.GetInt("Money"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("HeroHelath"));
        Assert.Equal("2000", Money);
    }

    [Fact] // M2
    public void SelectShopAndStartItLoadsTheLevel()
    {
        // With Speed owned, StartShop writes a move speed of 6 before the level loads.
        PlayerPrefs.SetString("Speed", "yes");
        Open();
        // SelectShop takes a zero-based index and saves it one-based: index 1 stores selectShop 2.
        // That shop's minimum sale (15) and name are shown on its start panel, and StartShop then
        // loads Shop_2.
        Click(m.shops[1], () => m.SelectShop(1));

        Assert.Equal(2, PlayerPrefs.GetInt("selectShop"));
        Assert.Equal(15, PlayerPrefs.GetInt("MinSale"));
        Assert.Equal("Tresco", Get("ShopName").GetComponent<Text>().text);
        Assert.True(Get("BackgroundStartShop").activeSelf);

        Click("StartButton", m.StartShop);
        Assert.Equal(6f, PlayerPrefs.GetFloat("MooveSpeed"));
        Assert.True(Get("BackgroundLoad").activeSelf);
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Shop_2", 100));
    }

    [Fact] // M2
    public void QuickStartTakesTheBoughtWeaponIntoTheLastShop()
    {
        // QuickStart loads the build index saved as Shop, 4 here. It makes firstBuyingWeapon the
        // first weapon. The revolver's ammo key is the glock's, so the 18 glock rounds become its
        // bullet count.
        PlayerPrefs.SetInt("Shop", 4);
        PlayerPrefs.SetString("Revolver", "yes");
        PlayerPrefs.SetString("firstBuyingWeapon", "weapons_Ico_1_2_revolver");
        PlayerPrefs.SetInt("ammo_Ico_1_1_glock", 18);
        Open();
        Click("QuickStart", m.QuikStartShop);

        Assert.Equal("weapons_Ico_1_2_revolver", PlayerPrefs.GetString("firstWeapon"));
        Assert.Equal("ammo_Ico_1_1_glock", PlayerPrefs.GetString("firstWeaponBullets"));
        Assert.Equal(18, PlayerPrefs.GetInt("firstWeaponBulletsCount"));
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 4, 100));
    }

    [Fact] // M3
    public void ChangingWeaponsSkipsTheOneInTheOtherSlot()
    {
        PlayerPrefs.SetString("firstWeapon", "Two");
        PlayerPrefs.SetString("secondWeapon", "weapons_Ico_1_2_revolver");
        PlayerPrefs.SetString("Two", "yes");
        PlayerPrefs.SetString("Revolver", "yes");
        PlayerPrefs.SetString("Desert", "yes");
        PlayerPrefs.SetInt("ammo_Desert", 14);
        Open();
        Click(m.shops[0], () => m.SelectShop(0));

        // The first slot steps forward from Two, passes over the revolver held by the second slot
        // and lands on Desert. The slot image, ammo icon, ammo count 14 and both saved keys follow
        // the change.
        Click("Plus1", m.ChangeFirstWeaponsPlus);
        GameObject one = Get("WeaponOne");
        Assert.Equal("Desert", one.GetComponent<Image>().sprite.name);
        Assert.Equal("ammo_Desert", one.transform.GetChild(1).GetComponent<Image>().sprite.name);
        Assert.Equal("14", TextOf(one, 0, 0).text);
        Assert.Equal("Desert", PlayerPrefs.GetString("firstWeapon"));
        Assert.Equal("ammo_Desert", PlayerPrefs.GetString("firstWeaponBullets"));

        // With Desert now in the first slot, stepping the second slot back from the revolver gives
        // Two.
        Click("Minus2", m.ChangeSecondWeaponsMinus);
        Assert.Equal("Two", PlayerPrefs.GetString("secondWeapon"));
        Assert.Equal("Two", Get("WeaponTwo").GetComponent<Image>().sprite.name);
    }

    [Fact] // M4
    public void BuyingAWeaponPaysOwnsGrantsAmmoAndFillsASlot()
    {
        PlayerPrefs.SetInt("Money", 3000);
        Open();
        Click("Shop", m.OpenWeaponShop);
        GameObject revolver = Get("Revolver");
        Click(revolver, m.IsOpenBuyNewWeapon);

        // 3000 less the revolver's 1500 leaves 1500. The purchase also grants 6 glock rounds,
        // hides the buy button's image and puts the revolver into the second slot.
        Assert.Equal(1500, PlayerPrefs.GetInt("Money"));
        Assert.Equal("yes", PlayerPrefs.GetString("Revolver"));
        Assert.Equal(6, PlayerPrefs.GetInt("ammo_Ico_1_1_glock"));
        Assert.False(revolver.GetComponent<Image>().enabled);
        Assert.Equal("weapons_Ico_1_2_revolver", Get("WeaponTwo").GetComponent<Image>().sprite.name);
        Assert.Equal("weapons_Ico_1_2_revolver", PlayerPrefs.GetString("secondWeapon"));

        // The description view: step right from the revolver to the desert eagle and buy it there.
        PlayerPrefs.SetInt("Money", 2500);
        // OpenWeaponDiscription(1) opens description page 1, the revolver's. weaponDiscRight moves
        // to page 2, the desert eagle, and hides page 1.
        Click(revolver.transform.GetChild(3).GetChild(0).gameObject, () => m.OpenWeaponDiscription(1));
        Click("BackgroundBuyNewWeaponDescription", m.weaponDiscRight);
        GameObject desert = m.weaponDiscription[2];
        Assert.True(desert.activeSelf && !m.weaponDiscription[1].activeSelf);
        Click(desert.transform.GetChild(9).gameObject, () => m.BuyingWeaponFromDiscription(desert));
        // The 2500 set above is spent exactly, leaving 0. The desert eagle comes with 7 rounds,
        // its child 8 shows, and it replaces the revolver in the second slot.
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
        Assert.Equal("yes", PlayerPrefs.GetString("Desert"));
        Assert.Equal(7, PlayerPrefs.GetInt("ammo_Desert"));
        Assert.True(desert.transform.GetChild(8).gameObject.activeSelf);
        Assert.Equal("Desert", Get("WeaponTwo").GetComponent<Image>().sprite.name);
        // firstBuyingWeapon still names the revolver, so a later purchase does not overwrite it.
        Assert.Equal("weapons_Ico_1_2_revolver", PlayerPrefs.GetString("firstBuyingWeapon"));
    }

    [Fact] // M4: the mistake the code checks; from its panel the gold shop opens and fades in
    public void TooLittleMoneyForAWeaponOpensTheNoMoneyPanel()
    {
        PlayerPrefs.SetInt("Money", 1000);
        Open();
        // The gold shop is opened and closed once before the failed purchase. The 30 frames let
        // its closing fade finish.
        Click("MoneyButton", m.OpenGoldShop);
        Click("BackgroundGoldShop", m.CloseGoldShop);
        EngineHost.Frames(30);
        Click("Shop", m.OpenWeaponShop);
        // The Thompson is on the next page of the weapon shop, so the page is turned before it is
        // clicked.
        Click("Page_1", m.selectNextWeaponBying);
        Click(Get("Thompson"), m.IsOpenBuyNewWeapon);

        Assert.True(Get("BackgroundNoMoney").activeSelf);
        // 1000 is short of the Thompson's price, so money stays 1000. No ownership key is written,
        // and an unset string pref reads as "".
        Assert.Equal(1000, PlayerPrefs.GetInt("Money"));
        Assert.Equal("", PlayerPrefs.GetString("Thompson"));

        Click("BackgroundNoMoney", m.OpenGoldShopTwo);
        EngineHost.Frames(30);
        Assert.False(Get("BackgroundNoMoney").activeSelf);
        Assert.True(Get("BackgroundGoldShop").activeSelf);
        // The gold shop opened from the no-money panel fades in; after 30 frames its alpha is at
        // least 0.7.
        Assert.True(Get("BackgroundGoldShop").GetComponent<Image>().color.a >= 0.7f);
    }

    [Fact] // M5
    public void BuyingAmmoPaysAndAddsThePack()
    {
        PlayerPrefs.SetInt("Money", 1000);
        PlayerPrefs.SetInt("ammo_Ico_2_2_tompson", 40);
        Open();
        Click("Shop", m.OpenWeaponShop);
        GameObject pack = Get("Pack_ammo_Ico_2_2_tompson");
        Text count = TextOf(pack, 6);
        // The handler gets the pack's count label (child 6) so the new count can be shown. 40 +
        // 100 = 140 rounds for 300, leaving 1000 − 300 = 700. Child 7 shows the pack size, "+100".
        Click(pack, () => m.BuyBullest(count));

        Assert.Equal(700, PlayerPrefs.GetInt("Money"));
        Assert.Equal(140, PlayerPrefs.GetInt("ammo_Ico_2_2_tompson"));
        Assert.Equal("140", count.text);
        Assert.Equal("+100", TextOf(pack, 7).text);
        Assert.Equal("700", Money);
    }

    [Fact] // M6
    public void GearAndConsumablesAreCappedEquippedAndRepaired()
    {
        PlayerPrefs.SetInt("Money", 10000);
        PlayerPrefs.SetInt("Health_big", 1);
        Open();
        Click("Shop", m.OpenWeaponShop);
        GameObject medkit = Get("Health_big");
        Click(medkit, m.BuyItems);
        Click(medkit, m.BuyItems);
        Click(medkit, m.BuyItems);
        // Starting from 1, two clicks buy up to the cap of 3 at 600 each: 10000 − 1200 = 8800. The
        // third click is refused, the label reads "3/3" and the button image is hidden.
        Assert.Equal(3, PlayerPrefs.GetInt("Health_big"));
        Assert.Equal(8800, PlayerPrefs.GetInt("Money"));
        Assert.Equal("3/3", TextOf(medkit, 4).text);
        Assert.False(medkit.GetComponent<Image>().enabled);

        GameObject armor = m.itemsDiscription[5];
        Click(m.items[0], () => m.OpenItemsDiscription(5));
        Click(armor.transform.GetChild(4).gameObject, () => m.BuyItemsFromDescription(armor));
        // Light armour costs 2000 (8800 → 6800). It is saved as bought and equipped at full
        // durability 200, and the item's check mark shows.
        Assert.Equal(6800, PlayerPrefs.GetInt("Money"));
        Assert.Equal("yes", PlayerPrefs.GetString("Armor_lightbuy"));
        Assert.Equal(200, PlayerPrefs.GetInt("CurArmor"));
        Assert.True(m.items[0].transform.GetChild(4).GetChild(0).gameObject.activeSelf);

        GameObject check = m.items[0].transform.GetChild(4).gameObject;
        Click(check, () => m.CheckUncheck(check));
        // Unchecking clears Armor_light, the equipped flag, but leaves Armor_lightbuy, the bought
        // flag, in place.
        Assert.Equal("", PlayerPrefs.GetString("Armor_light"));

        PlayerPrefs.SetInt("CurArmor", 150);
        GameObject repair = armor.transform.GetChild(6).GetChild(0).gameObject;
        // Repair cost is the price label times the missing share. 2000 × (200 − 150) / 200 = 500,
        // so money goes 6800 → 6300 and durability returns to 200.
        Click(repair, () => m.RepairArmor(repair));
        Assert.Equal(6300, PlayerPrefs.GetInt("Money"));
        Assert.Equal(200, PlayerPrefs.GetInt("CurArmor"));
        Assert.Equal("Durability: 100%", TextOf(armor, 6, 1).text);

        // After a restart the armour is still owned: its check shows (off, as left), its price is hidden, and it switches on.
        SceneManager.LoadSceneAsync(2);
        // RunUntil waits for a new ForMainMenu instance; the frame after it lets that instance
        // read the saves.
        EngineHost.RunUntil(() => Menu.Main != m, 100);
        EngineHost.Frame();
        m = Menu.Main;
        check = m.items[0].transform.GetChild(4).gameObject;
        Assert.True(check.activeSelf && !check.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(m.items[0].GetComponent<Image>().enabled || m.items[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(6300, PlayerPrefs.GetInt("Money"));
        Click(check, () => m.CheckUncheck(check));
        Assert.Equal("yes", PlayerPrefs.GetString("Armor_light"));

        // A price that is not a multiple of 200 is charged in proportion: 350 with 80 of 200 missing costs 140.
        armor = m.itemsDiscription[5];
        // The edited price is read when the description opens, so it is set before the click.
        TextOf(armor, 2).text = "350";
        PlayerPrefs.SetInt("CurArmor", 120);
        Click(m.items[0], () => m.OpenItemsDiscription(5));
        Assert.Equal("Repair 140$", TextOf(armor, 6, 0, 0).text);

        // Boots bought from their description are full, as from the shop button.
        GameObject boots = m.itemsDiscription[6];
        Click(m.items[1], () => m.OpenItemsDiscription(6));
        Click(boots.transform.GetChild(4).gameObject, () => m.BuyItemsFromDescription(boots));
        Assert.Equal((100f, 100f), (PlayerPrefs.GetFloat("AllBoots"), PlayerPrefs.GetFloat("CurBoots")));
    }

    [Fact] // M7
    public void HiringAGuardSavesHimWithHisWeaponAndShowsHimOnTheMap()
    {
        PlayerPrefs.SetInt("Money", 5000);
        Open();
        GameObject card = Get("BackgroundBuyRecruit_2");
        Click(m.securitys[1], () => m.SelectReqruit(card));
        Text price = TextOf(card, 0, 0, 5);
        // BuySecurity receives the price label's object; 5000 − 1500 = 3500. The guard is saved as
        // hired with 120 hp, as taken along (Security_2) and armed with a pistol, and the counter
        // shows one of three places filled.
        Click(price.gameObject, () => m.BuySecurity(price.gameObject));

        Assert.Equal(3500, PlayerPrefs.GetInt("Money"));
        Assert.Equal("yes", PlayerPrefs.GetString("BackgroundBuyRecruit_2"));
        Assert.Equal(120, PlayerPrefs.GetInt("BackgroundBuyRecruit_2hp"));
        Assert.Equal("yes", PlayerPrefs.GetString("Security_2"));
        Assert.Equal("Pistol", PlayerPrefs.GetString("2security"));
        Assert.Equal("yes", PlayerPrefs.GetString("2secPistol"));
        Assert.Equal("1/3", m.allSecurity.GetComponent<Text>().text);
        // The card's model shows the pistol, weapons[0], and not weapons[1].
        SelectWeaponSecurity model = card.transform.GetChild(0).GetChild(0).GetChild(9).GetComponent<SelectWeaponSecurity>();
        Assert.True(model.weapons[0].activeSelf && !model.weapons[1].activeSelf);

        // Back in the menu later, the guard stands in the first map slot.
        SceneManager.LoadSceneAsync(2);
        // The reload makes the menu rebuild the map from saves, with one guard taken along.
        EngineHost.RunUntil(() => Menu.Main != m, 100);
        EngineHost.Frame();
        Assert.True(Menu.Main.securityPosition_1.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(Menu.Main.securityPosition_2.transform.GetChild(5).gameObject.activeSelf);
    }

    [Fact] // M7
    public void AHurtGuardIsHealedEquippedAndTickedUpToThree()
    {
        PlayerPrefs.SetString("BackgroundBuyRecruit_1", "yes");
        PlayerPrefs.SetInt("BackgroundBuyRecruit_1hp", 40);
        PlayerPrefs.SetInt("BackgroundBuyRecruit_1Allhp", 100);
        PlayerPrefs.SetInt("health_1", 2);
        PlayerPrefs.SetString("1security", "Rifle");
        PlayerPrefs.SetString("1secRifle", "yes");
        // Guards 2 and 3 were hired and taken along before this start; guard 4 was hired and left home.
        foreach (int n in new[] { 2, 3, 4 }) PlayerPrefs.SetString("BackgroundBuyRecruit_" + n, "yes");
        PlayerPrefs.SetString("Security_2", "yes");
        PlayerPrefs.SetString("Security_3", "yes");
        PlayerPrefs.SetInt("AllSecurity", 2);
        Open();
        GameObject card = Get("BackgroundBuyRecruit_1");
        Click(m.securitys[0], () => m.SelectReqruit(card));

        // Opening a hurt guard's card spends one of his heal items, 2 → 1, and raises hp from 40
        // to his full 100. The card's weapon choice starts on the rifle he holds, choice 2.
        Assert.Equal(1, PlayerPrefs.GetInt("health_1"));
        Assert.Equal(100, PlayerPrefs.GetInt("BackgroundBuyRecruit_1hp"));
        Assert.Equal("100/100", TextOf(m.securitys[0], 2).text);
        Transform choices = card.transform.GetChild(0).GetChild(0).GetChild(2).GetChild(4);
        Assert.True(choices.GetChild(2).GetChild(1).gameObject.activeSelf && !choices.GetChild(0).GetChild(1).gameObject.activeSelf);

        // He takes the rifle he owns: the card's choice goes to it and closing the card equips him.
        EngineHost.Frame();
        Click(choices.gameObject, choices.GetComponent<weaponSelection>().onNext);
        Click(choices.gameObject, choices.GetComponent<weaponSelection>().onNext);
        // 1security is cleared before closing, so the assert shows that CloseNewReqruits writes
        // the weapon from the card's choice.
        PlayerPrefs.SetString("1security", "");
        Click(card, () => m.CloseNewReqruits(card));
        Assert.Equal("Rifle", PlayerPrefs.GetString("1security"));
        SelectWeaponSecurity guard = m.securitys[0].transform.GetChild(5).GetComponent<SelectWeaponSecurity>();
        Assert.True(guard.weapons[2].activeSelf && !guard.weapons[0].activeSelf);

        // The two guards taken along show ticked: ticking this one fills the third place, no fourth; unticking one frees a place.
        GameObject Check(int guard) => m.securitys[guard - 1].transform.GetChild(4).gameObject;
        Assert.True(Check(2).transform.GetChild(0).gameObject.activeSelf && Check(3).transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("2/3", m.allSecurity.GetComponent<Text>().text);
        // There are three places. Guard 1's tick takes the count from 2 to 3, so guard 4's tick
        // right after it is refused and Security_4 stays unset.
        Click(Check(1), () => m.CheckUncheckSecurity(Check(1)));
        Click(Check(4), () => m.CheckUncheckSecurity(Check(4)));
        Assert.Equal(("yes", ""), (PlayerPrefs.GetString("Security_1"), PlayerPrefs.GetString("Security_4")));
        Assert.Equal("3/3", m.allSecurity.GetComponent<Text>().text);
        Click(Check(2), () => m.CheckUncheckSecurity(Check(2)));
        Assert.Equal(("", "2/3"), (PlayerPrefs.GetString("Security_2"), m.allSecurity.GetComponent<Text>().text));
    }

    [Fact] // M8
    public void ChoosingAndBuyingAHeroSkinSavesThePersonAndStats()
    {
        PlayerPrefs.SetInt("Money", 3000);
        PlayerPrefs.SetString("firstWeapon", "Desert");
        Open();
        Click("HeroCard_1", m.OpenSelectHero);
        Click("HeroCard_1", m.MoreSelectHero);
        Click("HeroCard_3", m.SelectHeroSkin);
        Assert.True(m.heroes_2[3].activeSelf && m.heroes_1[3].activeSelf);
        Text price = TextOf(m.heroes_2[3], 0, 5, 1);
        // The skin at index 3 costs 2000 (3000 → 1000). Ownership is saved as skin3 and the skin's
        // child 2 shows.
        Click(price.gameObject, () => m.BuySkinHero(price));
        Assert.Equal(1000, PlayerPrefs.GetInt("Money"));
        Assert.Equal("yes", PlayerPrefs.GetString("skin3"));
        Assert.True(m.heroes_2[3].transform.GetChild(2).gameObject.activeSelf);

        // Closing the selection saves the hero on show as Person 3 and writes that hero's values:
        // HeroHelath 1.4 and HeroAccur 1.1.
        Click("HeroCard_4", m.CloseSelectHero);
        Assert.Equal(3, PlayerPrefs.GetInt("Person"));
        Assert.Equal(1.4f, PlayerPrefs.GetFloat("HeroHelath"));
        Assert.Equal(1.1f, PlayerPrefs.GetFloat("HeroAccur"));
        // The hero on show holds the weapon taken in.
        Assert.True(m.weaponsHero_1[3].transform.GetChild(2).gameObject.activeSelf);
        Assert.False(m.weaponsHero_1[3].transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact] // M8
    public void NamingTheHeroAndChoosingGlassesAndCapAreSaved()
    {
        Open();
        Click("HeroCard_1", m.OpenSelectHero);
        EngineHost.Frame();
        Text input = Get("NameInput").GetComponent<Text>();
        // The Text is set directly, as typing would set it. CloseName reads it, saves it as Name_1
        // and shows it on the first hero's label.
        input.text = "Ann";
        Click("HeroCard_1", () => m.CloseName(input));
        EngineHost.Frame();
        Assert.Equal("Ann", PlayerPrefs.GetString("Name_1"));
        Assert.Equal("Ann", TextOf(m.heroes_1[0], 1).text);

        SelectHeroAttributes looks = Get("Looks").GetComponent<SelectHeroAttributes>();
        // Each toggle's isOn is set before its handler runs. On saves "yes" and shows the glasses;
        // off saves "no" and hides the cap.
        Get("GlassToggle").GetComponent<Toggle>().isOn = true;
        Click("GlassToggle", looks.SetGlass);
        Get("CapToggle").GetComponent<Toggle>().isOn = false;
        Click("CapToggle", looks.SetCap);
        Click("GlassColor", looks.SetGradient);
        Click("Gradient", looks.SelectColorGlass);
        Assert.Equal("yes", PlayerPrefs.GetString("Glass"));
        Assert.Equal("no", PlayerPrefs.GetString("Cap"));
        Assert.True(looks.glass.activeSelf && !looks.cap.activeSelf);
        Assert.True(Get("GlassColor").GetComponent<Button>().interactable);
    }

    [Fact] // M8: the step forward from the last pair wraps to the first hero
    public void NextHeroFromTheLastPairWrapsToTheFirst()
    {
        // With Person 4 the selection opens on the last pair, so one step forward shows index 0 in
        // both rows and hides heroes_1[4].
        PlayerPrefs.SetInt("Person", 4);
        Open();
        Click("HeroCard_5", m.OpenSelectHero);
        Click("HeroCard_5", m.MoreSelectHero);

        Assert.True(m.heroes_1[0].activeSelf && m.heroes_2[0].activeSelf);
        Assert.False(m.heroes_1[4].activeSelf);
    }

    [Fact] // M9
    public void OptionsAndDifficultyAreSaved()
    {
        Open(firstRun: true);
        Assert.True(Get("BackgroundDifficulty").activeSelf);
        Assert.True(Get("Norm").activeSelf && !Get("Hard").activeSelf);
        // The first run shows the difficulty panel set to normal. One click moves it to hard,
        // saved both as the name "hard" and as the factor 1.2.
        Click("Difficulty", m.SelectDifficulty);
        Assert.Equal("hard", PlayerPrefs.GetString("Difficulty_str"));
        Assert.Equal(1.2f, PlayerPrefs.GetFloat("Difficulty"));
        Assert.True(Get("Hard").activeSelf);

        Click("OptionsButton", m.Options);
        Assert.True(Get("AutoAim").GetComponent<Toggle>().isOn);
        // Each click flips the shown default: auto-aim and physics aim go off, and red blood
        // becomes green.
        Click("AutoAim", m.SetAutoAim);
        Click("RealAutoAim", m.SetRealAutoAim);
        Click("BloodRed", m.SetBloodColor);
        Get("Sound").GetComponent<Slider>().value = 0.4f;
        // ChangeSound reads the slider and applies 0.4 to the menu's own AudioSource at once.
        Click("Sound", m.ChangeSound);
        Assert.Equal(0.4f, m.GetComponent<AudioSource>().volume);
        EngineHost.Frame();
        Assert.Equal("Physic / off", TextOf(Get("AutoAim"), 1).text);
        Click("BackgroundOptions", m.SetOptions);
        // SetFPS takes the options panel itself and here saves FPS as "yes".
        Click("BackgroundOptions", () => m.SetFPS(Get("BackgroundOptions")));

        Assert.Equal("no", PlayerPrefs.GetString("Physic"));
        Assert.Equal("no", PlayerPrefs.GetString("AutoAim"));
        Assert.Equal("green", PlayerPrefs.GetString("Blood"));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("Sound"));
        Assert.Equal("yes", PlayerPrefs.GetString("FPS"));
    }

    [Fact] // M10
    public void TasksListShowsProgressAndMovesTheChainOn()
    {
        // Tasks follow the selected shop: selectShop 5 opens allTasks[4], and its progress keys
        // are Tasks5_n.
        PlayerPrefs.SetInt("selectShop", 5);
        PlayerPrefs.SetInt("Tasks5_1", 3);
        PlayerPrefs.SetInt("Tasks5_2", 5);
        PlayerPrefs.SetInt("Tasks5_4", 12345);
        Open();
        Click("Task", m.OpenTasks);
        Tasks tasks = m.allTasks[4].GetComponent<Tasks>();

        Assert.True(m.allTasks[4].activeSelf);
        // Task 1 is at 3 of 10 and not done. Task 2 at 5 is done: its mark shows and its row is
        // hidden, with task 3 shown next.
        Assert.Equal("3/10", TextOf(tasks.levelsTasks[0], 0).text);
        Assert.False(tasks.levelsTasks[0].transform.GetChild(1).GetChild(0).gameObject.activeSelf);
        Assert.True(tasks.levelsTasks[1].transform.GetChild(1).GetChild(0).gameObject.activeSelf);
        Assert.False(tasks.levelsTasks[1].activeSelf);
        Assert.True(tasks.levelsTasks[2].activeSelf);
        // Task 4 is shown in thousands to one decimal: 12345 → "12.3" of 100.
        Assert.Equal("12.3/100", TextOf(tasks.levelsTasks[3], 0).text);

        Click("Task", m.CloseTasks);
        // CloseTasks fades the list out; after 30 frames it is inactive.
        EngineHost.Frames(30);
        Assert.False(m.allTasks[4].activeSelf);
    }

    // A sale row i bought for 200 at 30 % off, on sale for timer seconds from `ago` seconds back (no date: not on sale).
    static void SaleRow(int i, float timer, double? ago)
    {
        PlayerPrefs.SetString("Name" + i, "item_" + i);
        PlayerPrefs.SetInt("Sell" + i, 200);
        PlayerPrefs.SetInt("SaleOff" + i, 30);
        PlayerPrefs.SetFloat("Timer" + i, timer);
        // The start time is DateTime.Now less ago, written with ToString in the current culture's
        // default format.
        if (ago != null) PlayerPrefs.SetString("Date" + i, DateTime.Now.AddSeconds(-ago.Value).ToString());
    }

    [Fact] // M11
    public void SalesThatRanOutPayTheirPriceAndTheListIsRebuilt()
    {
        PlayerPrefs.SetInt("Money", 1000);
        PlayerPrefs.SetInt("CountItems", 3);
        SaleRow(0, 60, 120);
        SaleRow(1, 60, 300);
        SaleRow(2, 600, null);
        Open();

        // Rows 0 and 1 ran out 60 and 240 seconds ago, so each pays its 200: 1000 + 2 × 200 =
        // 1400. Row 2, still unsold, moves down to index 0, the count drops to 1, and the total
        // lists its 200.
        Assert.Equal(1400, PlayerPrefs.GetInt("Money"));
        Assert.Equal(1, PlayerPrefs.GetInt("CountItems"));
        Assert.Equal(1, m.scroll.transform.childCount);
        Assert.Equal("item_2", PlayerPrefs.GetString("Name0"));
        Assert.Equal("1400", Money);
        Assert.Equal("Total: $ 200", Get("Total").GetComponent<Text>().text);

        // A good bought at 99 less 30 % is listed at the whole 69 paid at the till, saving 30.
        SaleRow(1, 600, null);
        PlayerPrefs.SetInt("Sell1", 99);
        PlayerPrefs.SetInt("CountItems", 2);
        // Open starts the game again with the prefs the first start left. Row 0 is the moved
        // item_2 and the new sale is row 1.
        Open();
        ForSaleItems row = m.scroll.transform.GetChild(1).GetComponent<ForSaleItems>();
        Assert.Equal(("69", "30"), (row.buy.text, row.difference.text));
    }

    [Fact] // M11
    public void SellingAllStartsTheCountdownsAndLoweringThePriceShortensTheWait()
    {
        PlayerPrefs.SetInt("CountItems", 1);
        SaleRow(0, 600, null);
        Open();
        Click("Mission", m.OpenItemsShop);
        Assert.True(Get("SellAll").activeSelf);
        Click("SellAll", m.SellingAll);
        EngineHost.Frames(5);

        ForSaleItems row = m.scroll.transform.GetChild(0).GetComponent<ForSaleItems>();
        Assert.NotEqual("", PlayerPrefs.GetString("Date0"));
        Assert.True(row.enabled && !Get("SellAll").activeSelf);
        // The countdown starts from the row's 600 seconds; five frames in it is just under 600.
        Assert.True(row.timer > 590 && row.timer <= 600);
        Assert.NotEqual("", row.timerToSale.text);
        // The Mission panel points at the row that is now selling.
        Assert.Equal(row.gameObject, Get("Mission").GetComponent<ForSellMainItem>().item);

        Click(row.minus, row.MinusSale);
        // MinusSale lowers the asking price from 200 to 180. The margin over the 140 paid (200
        // less 30 %) drops to 40, and 60 seconds are saved as TimeOffset0 to shorten the wait.
        Assert.Equal("180", row.cell.text);
        Assert.Equal("40", row.difference.text);
        Assert.Equal(60f, PlayerPrefs.GetFloat("TimeOffset0"));

        // Back later with a new row: the first row's price raised again waits past the new one, and selling all points the panel at once at the new row.
        SaleRow(1, 570, null);
        PlayerPrefs.SetInt("CountItems", 2);
        SceneManager.LoadSceneAsync(2);
        EngineHost.RunUntil(() => Menu.Main != m, 100);
        EngineHost.Frames(5);
        m = Menu.Main;
        row = m.scroll.transform.GetChild(0).GetComponent<ForSaleItems>();
        // With the price raised again, the first row's remaining wait is longer than the new row's
        // 570 seconds.
        Click(row.plus, row.PlusSale);
        Click("SellAll", m.SellingAll);
        Assert.Equal(m.scroll.transform.GetChild(1).gameObject, Get("Mission").GetComponent<ForSellMainItem>().item);
    }

    [Fact] // M12
    public void AWatchedVideoPays500AndTheButtonFollowsTheAdState()
    {
        PlayerPrefs.SetInt("Money", 100);
        Open(firstRun: true);
        Click("Prise", m.OpenGetMoney);
        EngineHost.Frame();
        Button get = Get("GetMoney").GetComponent<Button>();
        // With no video loaded the button is not interactable. After videoLoaded is set, it turns
        // on within one frame.
        Assert.False(get.interactable);

        Appodeal.videoLoaded = true;
        EngineHost.Frame();
        Assert.True(get.interactable);
        Click(get.gameObject, m.GetMoney);

        // 100 + 500 = 600. The ad counter goes from the first-run "0" to "1", and FreeMoney holds
        // the time of the watch, which parses as a date less than a minute old.
        Assert.Equal(600, PlayerPrefs.GetInt("Money"));
        Assert.Equal("600", Money);
        Assert.Equal("1", PlayerPrefs.GetString("Ads"));
        DateTime watched = DateTime.Parse(PlayerPrefs.GetString("FreeMoney"));
        Assert.True((DateTime.Now - watched).TotalMinutes < 1);
    }

    [Fact] // M13
    public void PacksAndKitsAreCreditedOnlyWhenTheStorePays()
    {
        PlayerPrefs.SetInt("Money", 100);
        Open();
        Click("MoneyButton", m.BuyPack1);
        Click("Kit_2", m.BuyKit_2);
        // Unpaid purchases credit nothing: money stays 100 and no flash grenades are added.
        Assert.Equal(100, PlayerPrefs.GetInt("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt("GrenadeFlash"));

        UnityPurchasing.NextPurchasePaid = true;
        Click("MoneyButton", m.BuyPack1);
        // Pack 1 adds 5000, so 100 → 5100, and the label updates in the same click. Kit 2 adds
        // three flash grenades and three mines.
        Assert.Equal(5100, PlayerPrefs.GetInt("Money"));
        Assert.Equal("5100", Money);
        UnityPurchasing.NextPurchasePaid = true;
        Click("Kit_2", m.BuyKit_2);
        Assert.Equal(3, PlayerPrefs.GetInt("GrenadeFlash"));
        Assert.Equal(3, PlayerPrefs.GetInt("Mine"));
    }

    [Fact] // M14
    public void ACountedShareGivesTheTwoBerettasAndACancelledOneNothing()
    {
        Open(firstRun: true);
        FacebookManager fb = Get("Facebook").GetComponent<FacebookManager>();
        // With no share result set, the share does not count: nothing is granted and the beretta
        // offer stays on show.
        Click("FacebookButton", fb.Share);
        Assert.Equal("", PlayerPrefs.GetString("Two"));
        Assert.True(m.two_berettas.activeSelf);

        // A share whose raw result reports posted true counts. The beretta pair is owned, put in
        // the first slot and marked, and the offer is hidden.
        FB.NextShareResult = new FBResult { RawResult = "{\"posted\":true}" };
        Click("FacebookButton", fb.Share);
        Assert.Equal("yes", PlayerPrefs.GetString("Two"));
        Assert.Equal("Two", PlayerPrefs.GetString("firstWeapon"));
        Assert.Equal("yes", PlayerPrefs.GetString("Berretas"));
        Assert.Equal("1", PlayerPrefs.GetString("TwoBerettas_2"));
        Assert.False(m.two_berettas.activeSelf);

        // Login shows the returned user id on the UserId label.
        FB.NextLoginResult = new FBResult { UserId = "42" };
        Click("FacebookButton", fb.LogIn);
        Assert.Equal("42", Get("UserId").GetComponent<Text>().text);
    }

    [Fact] // M15
    public void StatsScreenShowsMoneyKillsPurchasesAndShopTimes()
    {
        PlayerPrefs.SetInt("Money", 4321);
        PlayerPrefs.SetInt("Kills", 12);
        PlayerPrefs.SetString("Revolver", "yes");
        PlayerPrefs.SetString("Laserbuy", "yes");
        PlayerPrefs.SetString("TimeEnd1", "done");
        PlayerPrefs.SetInt("AllTime1", 3725);
        PlayerPrefs.SetInt("Shop1", 1);
        PlayerPrefs.SetInt("AllTime2", 61);
        Open();
        Click("Result", m.OpenShare);

        Assert.True(Get("BackgroundShare").activeSelf);
        Assert.Equal("4321", m.heroMoney.text);
        Assert.Equal("12", m.kills.text);
        // Owning Revolver lights weapon2 and Laserbuy lights the laser; weapon3 stays off. Shop1
        // set lights shop2 but not shop3.
        Assert.True(m.weapon2.enabled && m.laser.enabled && !m.weapon3.enabled);
        // Shop times are seconds shown as hours:minutes. 3725 s is 1 h 2 min 5 s → "01:02", and 61
        // s → "00:01".
        Assert.Equal("01:02", m.shopTime1.text);
        Assert.Equal("00:01", m.shopTime2.text);
        Assert.True(m.shop2.enabled && !m.shop3.enabled);

        Click("Result", m.CloseShare);
        Assert.False(Get("BackgroundShare").activeSelf);
    }

    [Fact] // M16
    public void StorePageIsOpenedAndExitSavesAndQuits()
    {
        PlayerPrefs.SetString("BooBay", "yes");
        Open();
        Click("MoneyButton", m.OpenURL);
        Assert.Single(Application.openedURLs);

        Input.keys.Add(KeyCode.Escape);
        EngineHost.Frame();
        // Clearing the held keys keeps Escape from acting again in the frames below.
        Input.keys.Clear();
        Click("BackgroundExit", m.NoExitGame);
        EngineHost.Frames(30);
        Assert.False(Get("BackgroundExit").activeSelf);

        Click("BackgroundExit", m.ExitGame);
        // Before quitting, ExitGame sets NewGame to 0 and clears BooBay.
        Assert.Equal(0, PlayerPrefs.GetInt("NewGame"));
        Assert.Equal("", PlayerPrefs.GetString("BooBay"));
        Assert.True(Application.quitCalled);
    }

    [Fact] // M17
    public void FirstGameEndsWithTheMapAndFirstRunObjectsGoForReturningPlayers()
    {
        Open(firstRun: true);
        Assert.True(Get("Intro") != null);
        // GetMainMap ends the first game: it saves FirstGame as "no" and shows the canvas's first
        // child.
        Click("Intro", m.GetMainMap);
        Assert.Equal("no", PlayerPrefs.GetString("FirstGame"));
        Assert.True(Get("Canvas").transform.GetChild(0).gameObject.activeSelf);

        SceneManager.LoadSceneAsync(2);
        EngineHost.RunUntil(() => Menu.Main != m, 100);
        EngineHost.Frames(3);
        // On a start as a returning player the first-run intro object is gone.
        Assert.True(Get("Intro") == null);
        ChangeAdsSprite ads = Get("AdsSign").GetComponent<ChangeAdsSprite>();
        SpriteRenderer sign = ads.GetComponent<SpriteRenderer>();
        // 32 frames in, the sign shows its second sprite.
        EngineHost.Frames(32);
        Assert.Equal(ads.spr2, sign.sprite);
        // 1800 more frames later the sign is back on its start sprite, its script has turned
        // itself off and AdsShow is saved as "yes".
        EngineHost.Frames(60 * 30);
        Assert.Equal(ads.sprStart, sign.sprite);
        Assert.False(ads.enabled);
        Assert.Equal("yes", PlayerPrefs.GetString("AdsShow"));
    }

    [Fact] // M8: Translater shows the Russian name when the language is Russian
    public void HeroNameIsRussianWhenTheLanguageIsRussian()
    {
        // Runs without Open, so FirstGame is unset, the first-run path is taken, and the menu is
        // read through Menu.Main rather than m.
        Scenes.Start();
        Application.systemLanguage = SystemLanguage.Russian;
        EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 100);
        EngineHost.Frames(2);

        // No name has been saved, so the first hero's label shows its default name in the set
        // language.
        Assert.Equal("Макс", TextOf(Menu.Main.heroes_1[0], 1).text);
    }
}
