using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using Xunit;

// L2-L8, L10, L11, L13-L17 and L9's missions: the player's side of a level, run from its start.
public class LevelPlayerTests
{
    public LevelPlayerTests()
    {
        PlayerPrefs.DeleteAll();
        Appodeal.Reset();
        Scenes.Start();
        EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 100);
    }

    static PlayerController Open(int scene, params (string key, object value)[] choices) => LevelFromMenu.Open(scene, choices);

    static Shooting Gun(PlayerController player, int index) => player.transform.GetChild(index).GetComponent<Shooting>();
    static string Label(GameObject counter) => counter.transform.GetChild(0).GetComponent<Text>().text;
    // Physics' trigger message: `other`'s collider touches `trigger`'s.
    static void Touch(Component trigger, string message, Component other) => trigger.SendMessage(message, other.GetComponent<Collider>());
    static GameObject Body(PlayerController player) => player.personParts[0];
    static BasePersonController Shopper() => Level.All<BasePersonController>().Find(p => p.name == "Man(Clone)");
    static ForBox Box(string kind) => Level.All<ForBox>().Find(b => b.name == kind + "(Clone)" && b.transform.parent == null);

    // The player takes a free cart (its take button), and loads boxes that he touches (the take-item button).
    static ForCartMass TakeCart(PlayerController player)
    {
        ForCartMass cart = Level.All<ForCartMass>().Find(c => c.name == "Cart(Clone)" && c.transform.parent == null);
        Touch(player, "OnTriggerEnter", cart);
        EngineHost.Press(player.buttonTake, player.CartTake);
        return cart;
    }

    static void Load(PlayerController player, ForBox box)
    {
        Touch(player, "OnTriggerEnter", box);
        EngineHost.Press(player.buttonTakeItem, player.ItemTake);
    }

    // With the cart at a cash desk, the first row of the opened cart list is taken out: bought.
    static void BuyFirst(PlayerController player)
    {
        Touch(player, "OnTriggerEnter", LevelWorld.Controller.pointsCassList.Find(d => d.activeSelf).transform);
        EngineHost.Press(player.forRainbow, player.ShowUnshowItems);
        GameObject row = player.showItems.transform.GetChild(0).gameObject;
        EngineHost.Press(row, () => player.GetOutBoxes(row));
    }

    // L2: the right stick turns the player, the left walks him with the camera in tow; a shopper entering the auto-aim trigger becomes the target the aim and the body follow.
    [Fact]
    public void RightStickTurnsThePlayerAndAutoAimLocksOntoAShopper()
    {
        PlayerController player = Open(3);
        Camera cam = player.cam;
        Vector3 offset = cam.transform.position - player.transform.position;
        Vector2 stickBase = LevelPlayer.RightStick.transform.parent.position;
        Input.touches = new[] { new Touch { fingerId = 1, phase = TouchPhase.Began, position = stickBase } };
        EngineHost.Frame();
        Input.touches = new[] { new Touch { fingerId = 1, phase = TouchPhase.Moved, position = stickBase + new Vector2(60f, -60f) } };
        EngineHost.Frames(10);
        // Down-right on the screen, turned by Sample's 45 degrees, is +x in the world.
        Assert.Equal(90f, player.transform.eulerAngles.y, 1);
        Input.touches = new[] { new Touch { fingerId = 1, phase = TouchPhase.Ended, position = stickBase } };
        EngineHost.Frame();
        // A push of the left stick walks him on; the camera keeps its distance.
        Vector2 leftBase = LevelPlayer.LeftStick.transform.parent.position;
        Input.touches = new[] { new Touch { fingerId = 0, phase = TouchPhase.Began, position = leftBase } };
        EngineHost.Frame();
        Input.touches = new[] { new Touch { fingerId = 0, phase = TouchPhase.Moved, position = leftBase + new Vector2(60f, -60f) } };
        EngineHost.Frames(10);
        Input.touches = new[] { new Touch { fingerId = 0, phase = TouchPhase.Ended, position = leftBase } };
        EngineHost.Frame();
        Input.touches = new Touch[0];
        EngineHost.Frame();
        Assert.True(player.transform.position.x > 1f);
        Assert.Equal(player.transform.position + offset, cam.transform.position);

        BasePersonController shopper = Shopper();
        Touch(player.newAutoAim.GetComponent<AutoAim>(), "OnTriggerEnter", shopper.body.transform);
        Assert.Same(shopper.gameObject, player.target);
        player.StartShoot();
        EngineHost.Frames(3);
        Vector3 toShopper = shopper.transform.position - player.transform.position;
        Assert.True(Vector3.Angle(player.transform.forward, new Vector3(toShopper.x, 0f, toShopper.z)) < 5f);
        Assert.True(Vector3.Distance(shopper.transform.GetChild(7).position, player.mainAim.transform.position) < 0.2f);
        Assert.Equal((Vector2)cam.WorldToScreenPoint(player.mainAim.transform.position), (Vector2)player.aimRect.position);
    }

    // L3: the gun switched to fires at the locked shopper, spending rounds and his life; a reload refills from the reserve.
    [Fact]
    public void SwitchedGunShootsTheTargetAndReloadsFromTheReserve()
    {
        PlayerController player = Open(3, ("firstWeapon", "Uzi"), ("firstWeaponBulletsCount", 50));
        player.NextWeapon();
        Shooting uzi = Gun(player, 1);
        Assert.True(player.weapons[1].activeSelf && uzi.gameObject.activeSelf);
        Assert.Equal("Uzi", player.weaponSprite.GetComponent<Image>().sprite.name);
        Assert.Equal((30, 20), (uzi.curAmmo, uzi.allAmmo));

        // A bystander a metre beside him, within reach of his own detection trigger, is not hit.
        BasePersonController shopper = Shopper();
        BasePersonController bystander = Level.All<BasePersonController>().Find(p => p.name == "Woman(Clone)");
        bystander.transform.position = shopper.transform.position + Vector3.Cross(Vector3.up, (shopper.transform.position - player.transform.position).normalized);
        Touch(player.newAutoAim.GetComponent<AutoAim>(), "OnTriggerEnter", shopper.body.transform);
        player.StartShoot();
        EngineHost.Frames(45);
        player.EndShoot();
        // Four hits of 25 bring him down; a round fired at him once he is down is not counted.
        Assert.InRange(uzi.curAmmo, 20, 25);
        Assert.Equal((0f, bystander.allLife), (shopper.life, bystander.life));
        Assert.True(player.animator.GetBool("isShoot"));

        int rounds = uzi.curAmmo + uzi.allAmmo;
        player.ReloadWeapon();
        Assert.Equal((0, rounds), (uzi.curAmmo, uzi.allAmmo));
        EngineHost.Frames(60);
        Assert.Equal((30, rounds - 30, false), (uzi.curAmmo, uzi.allAmmo, uzi.isReload));
    }

    // L4: a first-aid pick-up heals by half, a dropped rifle-ammo box feeds the rifle and the double, a money drop raises Money; each shows "+N" and leaves.
    [Fact]
    public void PickUpsHealFeedTheGunsAndPay()
    {
        PlayerController player = Open(3, ("Money", 100), ("firstWeapon", "weapons_Ico_3_1_shotgun"), ("firstWeaponBulletsCount", 8));
        player.health = 40f;
        GameObject firstAid = GameObject.Find("HealthUpItem");
        Touch(player, "OnTriggerEnter", firstAid.transform);
        Assert.Equal(90f, player.health);
        Assert.False(firstAid.activeInHierarchy);
        Assert.Contains(Level.All<Text>(), t => t.text == "+50");

        // What a fallen shopper drops where he fell.
        BasePersonController shopper = Shopper();
        GameObject ammo = GameObjectPool.Spawn(shopper.riffle, shopper.transform.position, Quaternion.identity);
        Touch(player, "OnTriggerEnter", ammo.transform.GetChild(0));
        int plus = Gun(player, 1).allAmmo;
        Assert.InRange(plus, 3, 12);
        Assert.False(ammo.activeSelf);
        Assert.Contains(Level.All<Text>(), t => t.text == "+" + plus);
        GameObject cash = GameObjectPool.Spawn(shopper.ammoFromBots.Last(), shopper.transform.position, Quaternion.identity);
        cash.transform.GetChild(0).GetComponent<ForAmmoAndHealth>().money = 60;
        Touch(player, "OnTriggerEnter", cash.transform.GetChild(0));
        Assert.Equal((160, 60, "160"), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("LevelMoney"), Label(player.money)));
        Assert.Equal("+60", player.minusMoney.GetComponentInChildren<Text>().text);
    }

    // L5: kits heal and are counted down and saved; a grenade's blast hurts and fells a shopper and a zombie, who get up again;
    // a flash freezes the shoppers near it; a mine is laid and armed.
    [Fact]
    public void KitsGrenadesFlashAndMine()
    {
        PlayerController player = Open(3, ("Health_little", 2), ("Health_big", 1), ("GrenadeFire", 1), ("GrenadeFlash", 2), ("Mine", 1));
        player.health = 50f;
        EngineHost.Press(player.health_little, player.UseHealthLittle);
        Assert.Equal((75f, 1, "x1"), (player.health, PlayerPrefs.GetInt("Health_little"), Label(player.health_little)));
        EngineHost.Press(player.health_big, player.UseHealthBig);
        Assert.Equal((100f, 0, false), (player.health, PlayerPrefs.GetInt("Health_big"), player.health_big.activeSelf));

        // The grenade flies 3.5 s and blows up; physics then tells the blast what is inside its sphere.
        EngineHost.Press(player.grenadeFire, player.UseGrenadeFire);
        Assert.Equal((0, false), (PlayerPrefs.GetInt("GrenadeFire"), player.grenadeFire.activeSelf));
        ForGrenade grenade = Level.All<ForGrenade>().Single();
        Assert.True(EngineHost.RunUntil(() => Level.All<Explosion>().Count == 1, 120));
        Explosion blast = Level.All<Explosion>().Single();
        Assert.Equal((40, player.gameObject), (blast.damage, blast.whoShoot));
        BasePersonController shopper = Shopper();
        Zombie zombie = Level.All<Zombie>().Find(z => z.enabled);
        Touch(blast, "OnTriggerEnter", shopper.body.transform);
        Touch(blast, "OnTriggerEnter", shopper.transform);
        Touch(blast, "OnTriggerEnter", zombie.body.transform);
        Assert.Equal((60f, 60f), (shopper.life, zombie.health));
        Assert.True(shopper.getDawn && shopper.isOnBack && !shopper.enabled && !shopper.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);
        Assert.True(zombie.isExploid && !zombie.GetComponent<Rigidbody>().isKinematic);
        EngineHost.Frames(20);
        Assert.False(blast.gameObject.activeSelf);
        Assert.Equal(40, blast.GetComponent<Explosion>().damage);
        Assert.True(EngineHost.RunUntil(() => shopper.enabled && !shopper.getDawn && !zombie.isExploid, 300));
        Assert.True(shopper.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled && zombie.navMeshAgent.enabled);

        // The flash blinds the shoppers on screen within 3 units until the light fades.
        BasePersonController blinded = Level.All<BasePersonController>().Find(p => p.enabled && p.life > 0f && LevelWorld.Controller.enemyOnScreen.Contains(p.gameObject));
        player.grenadeStart.transform.position = blinded.transform.position;
        EngineHost.Press(player.grenadeFlash, player.UseGrenadeFlash);
        // It rolls along at the shopper's feet until it goes off.
        Transform flash = Level.All<ForFlashGrenade>().Single().transform;
        Assert.True(EngineHost.RunUntil(() => { flash.position = blinded.transform.position; return RenderSettings.ambientIntensity > 1f; }, 120));
        Assert.Equal((false, 0f), (blinded.enabled, blinded.GetComponent<UnityEngine.AI.NavMeshAgent>().speed));
        Assert.True(EngineHost.RunUntil(() => blinded.enabled, 300));
        // The next flash is the same grenade back from the pool; it goes off in its turn too.
        EngineHost.Press(player.grenadeFlash, player.UseGrenadeFlash);
        Assert.Same(flash, Level.All<ForFlashGrenade>().Single().transform);
        Assert.True(EngineHost.RunUntil(() => RenderSettings.ambientIntensity > 1f, 120));

        EngineHost.Press(player.mine, player.UseMine);
        ForMine mine = Level.All<ForMine>().Single();
        Assert.Equal((0, player.gameObject, new Vector3(player.transform.position.x, 0.1f, player.transform.position.z)), (PlayerPrefs.GetInt("Mine"), mine.player, mine.transform.position));
        EngineHost.Frames(70);
        Assert.True(mine.isExploid);
    }

    // L6: a hurt player regains half a point a second, the healing station adds a point a second from its pool, fire burns him until a kit puts it out.
    [Fact]
    public void RegenerationHealingStationAndBurning()
    {
        PlayerController player = Open(3, ("Health_little", 1));
        player.health = 50f;
        EngineHost.Frames(31);
        Assert.Equal(50.5f, player.health);

        ForHealthPack station = GameObject.Find("HealthPack").GetComponent<ForHealthPack>();
        Touch(station, "OnTriggerEnter", Body(player).transform);
        Touch(station, "OnTriggerStay", Body(player).transform);
        EngineHost.Frames(31);
        Assert.Equal((99f, "99%"), (station.maxHP, station.healthBar2.text));
        Assert.Equal(52f, player.health);

        GameObject fire = GameObject.Find("Fire");
        Touch(player, "OnTriggerEnter", fire.transform);
        Assert.True(player.isFire);
        GameObject flames = player.transform.GetChild(player.transform.childCount - 1).gameObject;
        Assert.Equal("FireOnPerson(Clone)", flames.name);
        float before = player.health;
        EngineHost.Frames(30);
        Assert.Equal(before - 3f, player.health, 3);
        Assert.True(Body(player).GetComponent<SkinnedMeshRenderer>().material.color.r < 1f);
        EngineHost.Press(player.health_little, player.UseHealthLittle);
        EngineHost.Frame();
        Assert.False(player.isFire);
        Assert.True(flames == null);
    }

    // L7: a cart taken in hand; goods go into the slots of their size while the load allows; the list shows them;
    // one taken out away from a desk lands on the floor; the dropped cart, tipped over, spills the rest;
    // from a cart standing by he takes a good that finds a free slot.
    [Fact]
    public void CartTakesGoodsBySizeAndSpillsWhenItFalls()
    {
        PlayerController player = Open(3);
        ForCartMass cart = TakeCart(player);
        Assert.True(player.isCart);
        Assert.Same(player.aim, cart.transform.parent);
        ForBox tv = Box("TV"), kettle = Box("Teapot"), fridge = Box("Refr");
        Load(player, tv);
        Load(player, kettle);
        Assert.Equal(new[] { tv.gameObject, kettle.gameObject }, cart.getUpedItems);
        Assert.Same(cart.mediumItemsInCart[0].transform, tv.transform.parent);
        Assert.Same(cart.verySmallItemsInCart[0].transform, kettle.transform.parent);
        Assert.Equal(("Item", 3), (tv.tag, cart.maxMass));
        Touch(player, "OnTriggerEnter", fridge);
        Assert.False(player.buttonTakeItem.activeSelf);
        Assert.True(player.rainbowEmpty.GetComponent<changeSpriteBig>().enabled);

        EngineHost.Press(player.forRainbow, player.ShowUnshowItems);
        Assert.True(player.showItems.activeSelf);
        Assert.Same(tv.gameObject, player.showItems.transform.GetChild(0).GetComponent<ForGetSetItems>().item);
        int total = Mathf.RoundToInt(tv.sell / 100f * (100f - tv.saleOff)) + Mathf.RoundToInt(kettle.sell / 100f * (100f - kettle.saleOff));
        Assert.Equal("Total: $ " + total, player.showItems.transform.GetChild(9).GetComponent<Text>().text);
        GameObject row = player.showItems.transform.GetChild(1).gameObject;
        EngineHost.Press(row, () => player.GetOutBoxes(row));
        Assert.Equal(("Box", 4), (kettle.tag, cart.maxMass));
        Assert.Null(kettle.transform.parent);
        Assert.Equal(0f, kettle.transform.position.y, 3);

        EngineHost.Press(player.dropCart, player.DropCart);
        Assert.False(player.isCart);
        Assert.Null(cart.transform.parent);
        cart.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        Assert.True(EngineHost.RunUntil(() => cart.getUpedItems.Count == 0, 30));
        Assert.Equal(("Box", 6), (tv.tag, cart.maxMass));
        Assert.Null(tv.transform.parent);

        // He puts down a cart with a hob and the kettle and takes the big one: two small goods, the TV at
        // 70 % and the console; a second TV finds both medium slots taken, stays and costs no load.
        ForCartMass put = TakeCart(player);
        ForBox hob = Box("Cooc");
        Load(player, hob);
        Load(player, kettle);
        EngineHost.Press(player.dropCart, player.DropCart);
        ForCartMass big = Level.All<ForCartMass>().Find(c => c.name == "BigCart(Clone)");
        Touch(player, "OnTriggerEnter", big);
        EngineHost.Press(player.buttonTake, player.CartTake);
        (tv.saleOff, kettle.saleOff) = (70f, 30f);
        foreach (ForBox box in new[] { Box("Toster"), Box("Iron"), tv, Box("PS") }) Load(player, box);
        ForBox tv2 = Box("TV");
        Load(player, tv2);
        Assert.Equal((3, null, true), (big.maxMass, tv2.transform.parent, big.isImportant));
        // Still standing by the cart put down, he is offered its goods: the hob finds no slot and costs
        // nothing, the kettle goes to the third very-small slot, and the TV keeps the cart important.
        Touch(player, "OnTriggerStay", put);
        Assert.True(player.buttonTakeItemsFromCart.activeSelf);
        EngineHost.Press(player.buttonTakeItemsFromCart, player.TakeItemsFromCart);
        Assert.Same(big.verySmallItemsInCart[2].transform, kettle.transform.parent);
        Assert.Equal((2, true), (big.maxMass, big.isImportant));
        Assert.Equal(new[] { hob.gameObject }, put.getUpedItems);
    }

    // L8: at a cash desk the good taken out of the cart is bought at its discount; the purchase is saved for
    // resale in the menu and listed; its shelf is restocked later, in the 30 % band its odds give.
    [Fact]
    public void TillSellsAtTheDiscountSavesThePurchaseAndRestocks()
    {
        PlayerController player = Open(3, ("Money", 1000));
        ForCartMass cart = TakeCart(player);
        ForBox tv = Box("TV");
        (tv.pers30, tv.pers50, tv.pers70) = (100f, 0f, 0f);
        int price = Mathf.RoundToInt(tv.sell / 100 * (100 - tv.saleOff));
        Load(player, tv);
        BuyFirst(player);

        Assert.False(player.GetComponent<ForRules>().rules[2].activeSelf);
        Assert.Equal((1000 - price, price), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("SallingMoney")));
        Assert.Equal((1000 - price).ToString(), Label(player.money));
        Assert.Equal(("tv_m", 500, (int)tv.saleOff, 1), (PlayerPrefs.GetString("Name0"), PlayerPrefs.GetInt("Sell0"), PlayerPrefs.GetInt("SaleOff0"), PlayerPrefs.GetInt("CountItems")));
        Assert.True(PlayerPrefs.GetFloat("Timer0") >= 5f);
        Assert.Equal("1", Label(player.itemsCount));
        Assert.Equal(price.ToString(), player.scroll.transform.GetChild(0).GetChild(1).GetComponent<Text>().text);
        Assert.Empty(cart.getUpedItems);
        Assert.False(tv.gameObject.activeSelf);

        Assert.True(EngineHost.RunUntil(() => tv.gameObject.activeSelf, 900));
        Assert.Equal((30f, "-30", "Box"), (tv.saleOff, tv.imageSaleOff.name, tv.tag));
        Assert.False(tv.point.GetComponent<ForSpawnItems>().isEmpty);

        // A good set out with no shelf point, at 99 less 30 %, is bought for the whole 69 and listed so, saving 30.
        ForBox kettle = Box("Teapot");
        (kettle.point, kettle.sell, kettle.saleOff) = (null, 99f, 30f);
        Load(player, kettle);
        BuyFirst(player);
        Assert.Equal((1000 - price - 69, 2), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("CountItems")));
        Transform row = player.scroll.transform.GetChild(1);
        Assert.Equal(("69", "30"), (row.GetChild(1).GetComponent<Text>().text, row.GetChild(5).GetComponent<Text>().text));
    }

    // L9: the purchase that reaches a task's goal completes the mission: its reward a second later, the
    // "Mission N complete" line, the blinking tasks button, and the list showing the task done.
    [Fact]
    public void PurchaseReachingATaskGoalCompletesTheMission()
    {
        PlayerController player = Open(3, ("Money", 1000), ("Tasks1_2", 9));
        TakeCart(player);
        ForBox tv = Box("TV");
        int price = Mathf.RoundToInt(tv.sell / 100 * (100 - tv.saleOff));
        Load(player, tv);
        BuyFirst(player);
        Assert.Equal(10, PlayerPrefs.GetInt("Tasks1_2"));
        EngineHost.Frames(31);
        Assert.Equal((1000 - price + 300, 300), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("LevelMoney")));
        Assert.Equal(("+300", (1000 - price + 300).ToString()), (player.minusMoney.GetComponentInChildren<Text>().text, Label(player.money)));
        Assert.Contains(Level.All<Text>(), t => t.text == "Mission 1 complete");
        Assert.True(player.task_button.GetComponent<changeSprite>().enabled);

        EngineHost.Press(player.task_button, player.OpenCloseTasks);
        Assert.True(player.allTasks.activeSelf);
        Transform task = player.levelsTasks[1].transform;
        Assert.Equal("10/10", task.GetChild(0).GetComponent<Text>().text);
        Assert.True(task.GetChild(1).GetChild(0).gameObject.activeSelf && !task.GetChild(1).GetChild(1).gameObject.activeSelf);
        Assert.False(player.levelsTasks[5].activeSelf);
        EngineHost.Press(player.task_button, player.OpenCloseTasks);
        Assert.False(player.allTasks.activeSelf);
    }

    // Mistakes the code checks: a good too dear for the money stays in the cart; kits, grenades and mines at 0 do nothing.
    [Fact]
    public void TooLittleMoneyAtTheTillAndEmptyKitsChangeNothing()
    {
        PlayerController player = Open(3, ("Money", 100), ("Health_little", 0), ("GrenadeFire", 0), ("Mine", 0));
        ForCartMass cart = TakeCart(player);
        ForBox fridge = Box("Refr");
        Load(player, fridge);
        BuyFirst(player);
        Assert.Equal((100, 0, 0), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("CountItems"), PlayerPrefs.GetInt("SallingMoney")));
        Assert.Equal(new[] { fridge.gameObject }, cart.getUpedItems);
        Assert.Equal("", PlayerPrefs.GetString("Name0"));

        player.health = 50f;
        player.UseHealthLittle();
        player.UseGrenadeFire();
        player.UseMine();
        Assert.Equal((50f, 0, 0), (player.health, PlayerPrefs.GetInt("Health_little"), PlayerPrefs.GetInt("GrenadeFire")));
        Assert.Empty(Level.All<ForGrenade>());
        Assert.Empty(Level.All<ForMine>());
    }

    // L10: walking into the emergency shop opens it with offers priced from the carried guns; stepping the offers
    // changes the price; buying adds the kits, grenades and rounds and takes the price; the video gives them free.
    [Fact]
    public void EmergencyShopPricesStepsSellsAndGivesForAVideo()
    {
        PlayerController player = Open(3, ("Money", 1000), ("firstWeapon", "Uzi"), ("firstWeaponBulletsCount", 30), ("Health_little", 0), ("Health_big", 0), ("GrenadeFire", 0));
        GameObject shop = GameObject.Find("Emergency");
        Touch(shop.GetComponent<ForEmergency>(), "OnTriggerEnter", Body(player).transform);
        Assert.True(player.backgroundShowEmergency.activeSelf);
        Assert.Equal(("x60", "x1", "x2"), (Label5(player.emergencyWeapon_2[0]), Label4(player.emergencyHealth_2[0]), Label4(player.emergencyGrenade_2[0])));
        // One small kit (50), two fire grenades (2 x 80) and 60 rounds (100 for a 30-round pack of 2).
        Assert.Equal(410, PlayerPrefs.GetInt("EmergencyMoney"));
        Text price = player.backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).GetChild(0).GetComponent<Text>();
        Assert.Equal("410$", price.text);
        player.EmergencyMoreHealth_2();
        Assert.True(player.emergencyHealth_2[1].activeSelf);
        Assert.Equal("435$", price.text);

        player.BuyEmergency();
        Assert.Equal((1, 2, 565), (PlayerPrefs.GetInt("Health_big"), PlayerPrefs.GetInt("GrenadeFire"), PlayerPrefs.GetInt("Money")));
        Assert.Equal(("x1", "x2"), (Label(player.health_big), Label(player.grenadeFire)));
        Assert.Equal(60, Gun(player, 1).allAmmo);

        EngineHost.Frames(30);
        Appodeal.videoLoaded = true;
        Touch(shop.GetComponent<ForEmergency>(), "OnTriggerEnter", Body(player).transform);
        Assert.True(player.backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<Button>().interactable);
        player.ShowVideoEmergency();
        EngineHost.Frame();
        Assert.Equal((1, 4, 565), (PlayerPrefs.GetInt("Health_little"), PlayerPrefs.GetInt("GrenadeFire"), PlayerPrefs.GetInt("Money")));
        Assert.Equal(120, Gun(player, 1).allAmmo);
    }

    static string Label4(GameObject offer) => offer.transform.GetChild(4).GetComponent<Text>().text;
    static string Label5(GameObject offer) => offer.transform.GetChild(5).GetComponent<Text>().text;

    // L11: at the cash machine the video offer shows the shop's reward; a watched video pays it into Money.
    [Fact]
    public void CashMachineVideoPaysTheShopsReward()
    {
        PlayerController player = Open(4, ("Money", 1000));
        GameObject atm = GameObject.Find("ATM");
        Touch(atm.GetComponent<ForAds>(), "OnTriggerEnter", Body(player).transform);
        Assert.True(player.backgroundShowAds.activeSelf);
        Button watch = player.backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Button>();
        Assert.Equal(("+500$", 500, false), (watch.transform.GetChild(0).GetComponent<Text>().text, PlayerPrefs.GetInt("AdsMoney"), watch.interactable));

        EngineHost.Press(player.backgroundShowAds, player.CloseAds);
        EngineHost.Frames(30);
        Appodeal.videoLoaded = true;
        Touch(atm.GetComponent<ForAds>(), "OnTriggerEnter", Body(player).transform);
        Assert.True(watch.interactable);
        EngineHost.Press(watch.gameObject, player.ShowVideoMoney);
        Assert.Equal(1000, PlayerPrefs.GetInt("Money"));
        EngineHost.Frame();
        Assert.Equal((1500, "1500", "+500"), (PlayerPrefs.GetInt("Money"), Label(player.money), player.minusMoney.GetComponentInChildren<Text>().text));
    }

    static PlayerController Die(int money)
    {
        PlayerController player = Open(3, ("Money", money), ("firstWeapon", "Uzi"), ("firstWeaponBulletsCount", 40));
        player.health = 0f;
        EngineHost.Frames(40);
        Assert.True(player.lose.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        return player;
    }

    static string LoseLabel(PlayerController player, int button) => player.lose.transform.GetChild(0).GetChild(button).GetChild(0).GetComponent<Text>().text;

    // L13: at death the lose screen shows the tier's penalty and bonus; leaving through the death panel's Yes pays the penalty and goes to the menu.
    [Fact]
    public void DeathExitPaysThePenaltyOfTheTierAndLoadsTheMenu()
    {
        PlayerController player = Die(3000);
        Assert.Equal(("-400$", "+300$"), (LoseLabel(player, 2), LoseLabel(player, 4)));
        Assert.False(player.lose.transform.GetChild(0).GetChild(4).GetComponent<Button>().interactable);
        GameObject leave = player.lose.transform.GetChild(0).GetChild(2).gameObject;
        EngineHost.Press(leave, player.GetMenu);
        Assert.True(player.backgroundExitDie.activeSelf);
        Assert.False(player.backgroundExit.activeSelf);
        player.NoExitGameDie();
        Assert.False(player.backgroundExitDie.activeSelf);
        EngineHost.Press(leave, player.GetMenu);
        player.YesExitGameDie();
        Assert.Equal(2600, PlayerPrefs.GetInt("Money"));
        EngineHost.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(player.persent.transform.parent.gameObject.activeSelf);
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 30));
        EngineHost.Frames(5);
        Assert.Equal("2600", Menu.Get("MoneyStatus").transform.GetChild(0).GetComponent<Text>().text);
    }

    // L13: with a video at hand the lose screen's bonus button works; the watched video pays the bonus and goes to the menu, the rounds saved.
    [Fact]
    public void LoseScreenVideoPaysTheBonusAndLoadsTheMenu()
    {
        Appodeal.videoLoaded = true;
        PlayerController player = Die(800);
        Assert.Equal(("-200$", "+300$"), (LoseLabel(player, 2), LoseLabel(player, 4)));
        Button bonus = player.lose.transform.GetChild(0).GetChild(4).GetComponent<Button>();
        Assert.True(bonus.interactable);
        EngineHost.Press(bonus.gameObject, player.ShowVideoRestart);
        EngineHost.Frame();
        Assert.Equal((1100, 40, 40), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("firstWeaponBulletsCount"), PlayerPrefs.GetInt("ammo_Uzi")));
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 30));
    }

    // L14: bitten ten times the player sickens to death and is offered to turn; as a zombie he is quicker, has no
    // shop HUD, bites, and heals eating a fallen shopper's brain.
    [Fact]
    public void InfectedPlayerTurnsIntoAZombieThatBitesAndEats()
    {
        PlayerController player = Open(3);
        player.countToZombie = 10;
        player.health = 1f;
        float speed = player.speed;
        Assert.True(EngineHost.RunUntil(() => player.makeZombie.activeSelf, 120));
        Assert.True(player.isZombie && !player.isDie);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(player.GetComponent<Sample>().enabled);

        EngineHost.Press(player.makeZombie, player.IamZombie);
        Assert.Equal((1f, 100f, speed * 1.25f, 0), (Time.timeScale, player.health, player.speed, player.countToZombie));
        Assert.True(player.animator.GetBool("isZombie"));
        Assert.False(player.money.activeSelf || player.task_button.activeSelf || player.grenadeFire.activeSelf);
        Assert.True(EngineHost.RunUntil(() => player.GetComponent<Sample>().enabled, 120));

        // Next to a shopper, his bite lands; that shopper, once fallen, is eaten.
        BasePersonController victim = Shopper();
        victim.transform.position = player.transform.position + player.transform.forward * 0.8f;
        player.StartShoot();
        Assert.True(player.animator.GetBool("attackAsZombie"));
        EngineHost.Frame();
        player.EndShoot();
        Assert.Equal(victim.allLife - player.zombieDamage, victim.life);
        victim.life = 0f;
        EngineHost.Frame();
        player.transform.position = victim.transform.position;
        player.health = 50f;
        Touch(player, "OnTriggerStay", victim.forEatingBrain);
        Assert.True(player.eating.activeSelf);
        EngineHost.Press(player.eating, player.EatBrain);
        EngineHost.Frames(15);
        Assert.Equal(55f, player.health, 0);
        player.StopEatBrain();
        Assert.False(player.regenFromBrain || player.animator.GetBool("eating"));
    }

    // L15: the exit asks first; No stays, Yes goes back to the menu with the rounds saved and the purchases kept.
    [Fact]
    public void ExitAsksThenLeavesWithRoundsAndPurchasesKept()
    {
        PlayerController player = Open(3, ("Money", 1000), ("firstWeapon", "Uzi"), ("firstWeaponBulletsCount", 40));
        TakeCart(player);
        ForBox tv = Box("TV");
        int price = Mathf.RoundToInt(tv.sell / 100 * (100 - tv.saleOff));
        Load(player, tv);
        BuyFirst(player);
        ForExitGame exit = GameObject.Find("Exit").GetComponent<ForExitGame>();
        Touch(exit, "OnTriggerEnter", player);
        Assert.True(player.backgroundExit.activeSelf);
        EngineHost.Press(player.backgroundExit, player.NoExitGame);
        EngineHost.Frames(30);
        Assert.False(player.backgroundExit.activeSelf);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        Touch(exit, "OnTriggerEnter", player);
        EngineHost.Press(player.backgroundExit, player.YesExitGame);
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 30));
        Assert.Equal((40, 40, 1, 1000 - price), (PlayerPrefs.GetInt("firstWeaponBulletsCount"), PlayerPrefs.GetInt("ammo_Uzi"),
            PlayerPrefs.GetInt("CountItems"), PlayerPrefs.GetInt("Money")));
        Assert.Equal("tv_m", PlayerPrefs.GetString("Name0"));
    }

    // L15/L14: an infected player at the exit is offered to turn instead; refusing it ends the level on the lose screen.
    [Fact]
    public void InfectedPlayerAtTheExitIsOfferedToTurn()
    {
        PlayerController player = Open(3);
        player.countToZombie = 10;
        Touch(GameObject.Find("Exit").GetComponent<ForExitGame>(), "OnTriggerEnter", player);
        Assert.False(player.backgroundExit.activeSelf);
        Assert.True(player.makeZombie.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        EngineHost.Press(player.makeZombie, player.IamNoZombie);
        EngineHost.Frames(31);
        Assert.True(player.lose.activeSelf);
        Assert.False(player.makeZombie.activeSelf);
    }

    // L16: the flashlight lights and drains its charge, a battery refills it once; night vision lifts the light and shows its overlay.
    [Fact]
    public void FlashlightBatteryAndNightVision()
    {
        PlayerController player = Open(3, ("Battery", 1));
        ForFlashlight flashlight = player.flashlight.GetComponent<ForFlashlight>();
        Light far = player.flashlight.transform.GetChild(0).GetComponent<Light>();
        Image charge = flashlight.flashlight.transform.GetChild(1).GetComponent<Image>();
        EngineHost.Press(flashlight.flashlight, flashlight.Flashlight);
        EngineHost.Frames(30);
        Assert.True(far.enabled);
        Assert.Equal(0.98f, charge.fillAmount, 2);
        EngineHost.Press(flashlight.flashlight, flashlight.Flashlight);
        EngineHost.Frame();
        Assert.False(far.enabled);
        GameObject battery = GameObject.Find("Battery");
        EngineHost.Press(battery, flashlight.UseBattery);
        EngineHost.Press(battery, flashlight.UseBattery);
        EngineHost.Frame();
        Assert.Equal((0, "x0"), (PlayerPrefs.GetInt("Battery"), Label(battery)));
        Assert.Equal(1f, charge.fillAmount);

        ForNightVision nightVision = GameObject.Find("pnv").GetComponent<ForNightVision>();
        Assert.False(nightVision.pnv.activeSelf);
        nightVision.Pnv();
        Assert.True(nightVision.pnv.activeSelf);
        Assert.Equal((Color.grey, 0.27f), (RenderSettings.ambientLight, nightVision.pnv.GetComponent<Image>().color.a));
        nightVision.Pnv();
        Assert.False(nightVision.pnv.activeSelf);
        Assert.Equal(new Color(0.1f, 0.1f, 0.1f, 1f), RenderSettings.ambientLight);
    }

    // L17: the player slips on a blood puddle and a shopper on the wet floor; both lie a while and get up walking.
    [Fact]
    public void PlayerSlipsOnBloodAShopperOnWaterAndBothGetUp()
    {
        PlayerController player = Open(3);
        ForBlood puddle = GameObjectPool.Spawn(player.floorBlood[0], player.transform.position, Quaternion.identity).GetComponent<ForBlood>();
        for (int i = 0; i < 200 && !player.animator.GetBool("isSlip"); i++)
        {
            Touch(puddle, "OnTriggerEnter", Body(player).transform);
            Touch(puddle, "OnTriggerStay", Body(player).transform);
            if (!player.animator.GetBool("isSlip")) Touch(puddle, "OnTriggerExit", Body(player).transform);
        }
        Assert.True(player.isWater && player.isBloodTrackBody);
        Assert.Equal(1, player.forBloodTrack.transform.childCount);
        Assert.False(player.joystick.raycastTarget);

        ForWater water = GameObject.Find("Water").GetComponent<ForWater>();
        BasePersonController shopper = Shopper();
        for (int i = 0; i < 200 && !shopper.isWater; i++)
        {
            shopper.transform.position = water.transform.position;
            Touch(water, "OnTriggerEnter", shopper.body.transform);
            Touch(water, "OnTriggerStay", shopper.body.transform);
        }
        Assert.True(shopper.animator.GetBool("isSlip") && !shopper.enabled);
        EngineHost.Frames(30);
        Assert.False(player.GetComponent<Sample>().enabled);

        Assert.True(EngineHost.RunUntil(() => player.joystick.raycastTarget && shopper.enabled, 150));
        Assert.True(player.GetComponent<Sample>().enabled);
        Assert.False(player.isWater || player.isBloodTrackBody || player.animator.GetBool("isSlip") || player.animator.GetBool("GetUpFromBack"));
        Assert.Equal(0, player.forBloodTrack.transform.childCount);
        Assert.True(shopper.animator.GetBool("isWalk") && !shopper.animator.GetBool("IsWalk") && !shopper.animator.GetBool("isSlip"));
        Assert.True(shopper.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);
        // His gun is whole again in his hand.
        Assert.True(shopper.weapons.Find(w => w.activeSelf).transform.GetChild(0).gameObject.activeSelf);
    }

    // M17 in the level: in the first game the rules popups pause the game until they are pressed away, the arrow leads
    // from the cart to the box to the desk, and the desk's rule shows once there.
    [Fact]
    public void FirstGameRulesPauseTheGameAndTheArrowLeadsFromCartToBoxToDesk()
    {
        TextWriter console = Console.Out, log = new StringWriter();
        Console.SetOut(log);
        PlayerController player = Open(3, ("FirstGame", ""));
        ForRules rules = player.GetComponent<ForRules>();
        ForLearning arrow = player.arrow;
        Assert.True(rules.rules[0].activeSelf);
        Assert.True(arrow.isCart);
        EngineHost.Frames(20);
        Assert.Equal(0f, Time.timeScale);
        EngineHost.Press(rules.rules[0], () => rules.GetRule(rules.rules[0]));
        Assert.Equal(1f, Time.timeScale);

        Touch(player, "OnTriggerEnter", arrow.cart.transform);
        EngineHost.Press(player.buttonTake, player.CartTake);
        Assert.True(!arrow.isCart && arrow.isBox);
        EngineHost.Frames(20);
        Assert.True(rules.rules[1].activeSelf);
        Assert.Equal(0f, Time.timeScale);
        EngineHost.Press(rules.rules[1], () => rules.GetRule(rules.rules[1]));

        Load(player, arrow.box.GetComponent<ForBox>());
        Assert.True(!arrow.isBox && arrow.isCass);
        EngineHost.Frame();
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", log.ToString());
        // The desk is off the middle of the screen: the arrow at the edge turns from it towards the player.
        Vector3 toPlayer = player.cam.WorldToScreenPoint(player.transform.position) - player.cam.WorldToScreenPoint(arrow.cass.transform.position);
        Assert.Equal(Mathf.Atan2(toPlayer.y, toPlayer.x) * Mathf.Rad2Deg + 90f, GameObject.Find("ForArrowGreen(Clone)").transform.eulerAngles.z, 1);

        // At the desk rule 3 shows once and pauses; its button brings rule 4.
        Touch(player, "OnTriggerEnter", arrow.cass.transform);
        Assert.True(rules.rules[2].activeSelf);
        EngineHost.Frames(20);
        Assert.Equal(0f, Time.timeScale);
        EngineHost.Press(rules.rules[2], () => rules.GetRule(rules.rules[2]));
        Assert.True(rules.rules[3].activeSelf && !rules.rules[2].activeSelf);
        Touch(player, "OnTriggerEnter", arrow.cass.transform);
        Assert.False(rules.rules[2].activeSelf);
    }
}
