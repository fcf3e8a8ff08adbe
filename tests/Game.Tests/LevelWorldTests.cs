using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// L9, L12, L18-L22: the level's world side run from its start — shoppers, guards, zombies, boss, raiders, turret, effects.
public class LevelWorldTests
{
    public LevelWorldTests()
    {
        PlayerPrefs.DeleteAll();
        Scenes.Start();
        EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 100);
    }

    static PlayerController Open(int scene, params (string key, object value)[] choices) => LevelFromMenu.Open(scene, choices);

    // Physics' trigger messages: `other`'s collider touches `trigger`'s.
    static void Touch(Component trigger, string message, Component other) => Touch(trigger, message, other.gameObject);
    static void Touch(Component trigger, string message, GameObject other) => trigger.SendMessage(message, other.GetComponent<Collider>());

    static readonly string[] Kinds = { "Man(Clone)", "Woman(Clone)", "FatMan(Clone)", "FatWoman(Clone)" };
    static List<BasePersonController> Shoppers() => Level.All<BasePersonController>().FindAll(p => Kinds.Contains(p.name));

    // Shoppers wander their points; one that has made its visits passes a free cart (within its
    // trigger), wants an empty one, walks to it and takes it.
    static (BasePersonController, ForCartMass) ShopperTakesACart(List<BasePersonController> shoppers)
    {
        List<ForCartMass> carts = Level.All<ForCartMass>().FindAll(c => c.name == "Cart(Clone)");
        ForCartMass cart = null;
        BasePersonController shopper = null;
        Assert.True(EngineHost.RunUntil(() =>
        {
            foreach (BasePersonController s in shoppers.FindAll(s => s.count >= s.countToDo))
                foreach (ForCartMass c in carts.FindAll(c => Vector3.Distance(c.transform.position, s.transform.position) < 5f))
                {
                    Touch(s, "OnTriggerEnter", c);
                    // Stop at the first taker: a roll for another cart near him could clear his flag.
                    if (s.pointTrueCartNotImp)
                    {
                        (shopper, cart) = (s, c);
                        return true;
                    }
                }
            return false;
        }, 1500));
        Touch(cart, "OnTriggerStay", shopper);
        Assert.Same(cart.gameObject, shopper.target);
        Assert.True(EngineHost.RunUntil(() => shopper.isCarting, 600));
        return (shopper, cart);
    }

    // A box goes into the cart its shopper pushes past it.
    static void Load(ForCartMass cart, ForBox box)
    {
        Touch(cart.forGetOutBoxes.GetComponent<ForDetectBoxes>(), "OnTriggerStay", box);
        Assert.True(EngineHost.RunUntil(() => cart.getUpedItems.Contains(box.gameObject), 900));
    }

    [Fact]
    public void ShopperTakesACartLoadsGoodsPaysAtTheDeskAndTheSoldKindIsRestocked()
    {
        // A second shop opened: Shop_1's goods are all 30 % off, none sends a shopper straight to the desk.
        Open(3, ("CountShops", 2));
        var (shopper, cart) = ShopperTakesACart(Shoppers());
        Assert.Same(shopper.aim, cart.transform.parent);

        // Pushing the cart past the shelves: a fridge goes in, a washer no longer fits, so off to the desk.
        ForBox fridge = Level.All<ForBox>().Find(b => b.name == "Refr(Clone)");
        GameObject shelf = fridge.point;
        Load(cart, fridge);
        Assert.Equal(("Item", 2), (fridge.tag, cart.maxMass));
        ForBox washer = Level.All<ForBox>().Find(b => b.name == "Wash(Clone)");
        Touch(cart.forGetOutBoxes.GetComponent<ForDetectBoxes>(), "OnTriggerStay", washer);
        Assert.True(EngineHost.RunUntil(() => shopper.intoCasses, 600));
        Assert.Equal("Casses", shopper.target.tag);

        // Paying: the goods leave the cart, a coin rises over the desk and goes back to the pool, its colour restored.
        Assert.True(EngineHost.RunUntil(() => cart.getUpedItems.Count == 0, 900));
        Assert.False(fridge.gameObject.activeSelf);
        Assert.Equal((6, false), (cart.maxMass, shopper.intoCasses));
        SpriteRenderer coin = Level.All<ForCoin>().Single().GetComponent<SpriteRenderer>();
        EngineHost.Frames(20);
        Assert.True(coin.color.a < 0.5f);
        EngineHost.Frames(15);
        Assert.False(coin.gameObject.activeSelf);
        Assert.Equal(1f, coin.color.a);

        // Later a fridge is back on the emptied shelf slot, on sale.
        Assert.True(EngineHost.RunUntil(() => !shelf.GetComponent<ForSpawnItems>().isEmpty, 3700));
        ForBox restocked = Level.All<ForBox>().Single(b => b.point == shelf);
        Assert.Equal(("Refr(Clone)", "Box", shelf.transform.position), (restocked.name, restocked.tag, restocked.transform.position));
        Assert.Equal(30f, restocked.saleOff);
    }

    [Fact]
    public void ShoppersAndTheStaffWomanGetGeneratedLooksAndSheWandersAndPauses()
    {
        Open(3);
        LevelController level = LevelWorld.Controller;
        // Women: a head and a matching dress from the level's pairs, no cap, no glasses.
        Assert.All(Level.All<WomanPersonController>(), w =>
        {
            int look = System.Array.IndexOf(level.womanHeadTextures1, w.personPartHead1.GetComponent<Renderer>().sharedMaterial);
            Assert.True(look >= 0);
            Assert.Same(level.womanTextures1[look], w.personPartBody.GetComponent<Renderer>().sharedMaterial);
            Assert.False(w.personPartCap.activeSelf || w.personPartGlasses.activeSelf);
        });
        // Fat women: a coloured cap over the centre tail only, or no cap and one tail style.
        Assert.All(Level.All<FatWomanPersonController>(), w =>
        {
            bool cap = w.personPartCap.GetComponent<Renderer>().enabled;
            Assert.Contains(w.personPartBody.GetComponent<Renderer>().sharedMaterial, level.fatWomanTextures);
            if (cap) Assert.False(w.personPartTailLeft.GetComponent<Renderer>().enabled || w.personPartTailRight.GetComponent<Renderer>().enabled);
            else Assert.True(w.personPartTailLeft.GetComponent<Renderer>().enabled == w.personPartTailRight.GetComponent<Renderer>().enabled);
        });

        // The staff woman: one skin from her list, a cap (side tails off) or none (centre tail off), her gun.
        GeneratorFatWomen staff = Level.All<GeneratorFatWomen>().Single();
        Transform t = staff.transform;
        Assert.Contains(t.Find("FatWoman_Body").GetComponent<Renderer>().sharedMaterial.mainTexture, staff.textures);
        bool hat = t.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Head/Bip001 HeadNub/Cap").gameObject.activeSelf;
        Assert.Equal((hat, !hat), (t.Find("FatWoman_Tail Center").gameObject.activeSelf, t.Find("FatWoman_Tail Left").gameObject.activeSelf));
        Assert.True(staff.pulBig.activeSelf);
        // She walks to a point, stands there a few seconds, then walks on.
        NavMeshAgent agent = staff.GetComponent<NavMeshAgent>();
        GameObject point = staff.GetComponent<ForControls>().target;
        Assert.True(EngineHost.RunUntil(() => !agent.enabled, 900));
        Assert.True(Vector3.Distance(t.position, point.transform.position) < 0.4f);
        Assert.False(staff.GetComponent<Animator>().GetBool("isWalk"));
        EngineHost.Frames(80);
        Assert.False(agent.enabled);
        Assert.True(EngineHost.RunUntil(() => agent.enabled, 100));
    }

    [Fact]
    public void KilledShopperDropsLootAndAnotherOfItsKindComesInArmedAlikeInTheFreedAvoidanceSlot()
    {
        // A lucky hero (HeroLucky 10) with more than 500: every shopper's death drops ammo or money.
        Open(3, ("Money", 1000), ("HeroLucky", 10f));
        LevelController level = LevelWorld.Controller;
        BasePersonController victim = Shoppers().Find(s => s.name == "Woman(Clone)");
        int weapon = victim.weapons.FindIndex(w => w.activeSelf);
        int slot = victim.GetComponent<NavMeshAgent>().avoidancePriority;
        victim.life = 0f;
        EngineHost.Frame();

        Assert.True(victim.isDie());
        Assert.Equal(7, level.countOnLevelNotZombie);
        Assert.False(level.NotFatPersons[slot - (level.countBots + 1)]);
        Assert.Contains(Level.All<ForAmmoAndHealth>(), a => Vector3.Distance(a.transform.parent.position, victim.transform.position) < 0.2f);
        Assert.True(EngineHost.RunUntil(() => Shoppers().Count(s => s.name == "Woman(Clone)" && !s.isDie()) == 2, 300));
        BasePersonController newcomer = Shoppers().Find(s => s.name == "Woman(Clone)" && s != victim && s.GetComponent<NavMeshAgent>().avoidancePriority == slot);
        Assert.Equal(weapon, newcomer.weapons.FindIndex(w => w.activeSelf));
        Assert.True(newcomer.transform.GetChild(weapon).gameObject.activeSelf);
        EngineHost.Frame();
        Assert.Equal(8, level.countOnLevelNotZombie);
        Assert.True(EngineHost.RunUntil(() => victim == null, 1000));
    }

    [Fact]
    public void AtFourThousandInShop1TheBossComesWithItsHealthBars()
    {
        PlayerController player = Open(3, ("Money", 4000));
        Assert.Equal(1, PlayerPrefs.GetInt("Boss1"));
        Assert.True(EngineHost.RunUntil(() => Level.All<BasePersonController>().Exists(p => p.name == "Boss(Clone)"), 300));
        EngineHost.Frame();

        BasePersonController boss = Level.All<BasePersonController>().Single(p => p.name == "Boss(Clone)");
        Assert.Equal(new[] { "Rifle" }, boss.weapons.FindAll(w => w.activeSelf).ConvertAll(w => w.name));
        Assert.True(boss.transform.GetChild(2).gameObject.activeSelf);
        Assert.Equal((1, 300f, 300f), (boss.numberBoss, boss.life, boss.maxHpBoss));
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("unlock1"), PlayerPrefs.GetInt("prepareBoss1")));
        List<HealthBarBoss> bars = Level.All<HealthBarBoss>().FindAll(b => b.boss == boss.gameObject);
        Assert.Equal(new[] { "HealthCircle(Clone)", "HealthLenght(Clone)" }, bars.ConvertAll(b => b.name).OrderBy(n => n));
        Assert.All(bars, b => Assert.Same(player.canvas1.transform, b.transform.parent));
        boss.life = 150f;
        EngineHost.Frame();
        Assert.All(bars, b => Assert.Equal(0.5f, b.GetComponent<Image>().fillAmount));
        Assert.True(Vector3.Distance(boss.transform.position + new Vector3(0f, 1.84f, 0f), bars.Find(b => b.name == "HealthLenght(Clone)").transform.position) < 0.1f);
        // Only one boss per level; killed, it drops numberBoss * 500 and its bars go.
        EngineHost.Frames(300);
        Assert.Single(Level.All<BasePersonController>(), p => p.name == "Boss(Clone)");
        boss.life = 0f;
        EngineHost.Frames(2);
        Assert.Contains(Level.All<ForAmmoAndHealth>(), a => a.money == 500);
        Assert.Empty(Level.All<HealthBarBoss>().FindAll(b => b.boss == boss.gameObject));
    }

    [Fact]
    public void AtFiveThousandInShop2RaidersComeWithHealthBarsAndTheTurretRestsUntilTheyAreGone()
    {
        PlayerController player = Open(4, ("Money", 5000));
        LevelController level = LevelWorld.Controller;
        ForTurret turret = GameObject.Find("MainTurret").GetComponent<ForTurret>();
        Assert.True(player.tasks_wild.activeSelf);
        Assert.True(EngineHost.RunUntil(() => level.wildPersonsOnLevel.Count == 3, 300));
        EngineHost.Frame();

        Assert.False(turret.enabled);
        Assert.True(turret.transform.GetChild(3).gameObject.activeSelf);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("wildunlock1"), PlayerPrefs.GetInt("wildprepareBoss1")));
        foreach (GameObject raider in level.wildPersonsOnLevel)
        {
            BasePersonController bpc = raider.GetComponent<BasePersonController>();
            Assert.Contains(bpc.weapons.FindIndex(w => w.activeSelf), new[] { 3, 4 });
            Assert.Equal((309f, 309f), (bpc.life, bpc.allLife));
            Assert.Equal(2, Level.All<HealthBarBoss>().Count(b => b.boss == raider));
        }
        // They walk the waypoints; once all are down, the turret wakes again.
        EngineHost.Frames(60);
        Assert.All(level.wildPersonsOnLevel, r => Assert.Equal("TargetPoint", r.GetComponent<BasePersonController>().target.tag));
        foreach (GameObject raider in level.wildPersonsOnLevel.ToArray()) raider.GetComponent<BasePersonController>().life = 0f;
        EngineHost.Frames(2);
        Assert.Empty(level.wildPersonsOnLevel);
        Assert.True(turret.enabled && turret.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(3, Level.All<ForAmmoAndHealth>().Count(a => a.money >= 300 && a.money < 500));
    }

    [Fact]
    public void HiredGuardFollowsThePlayerFightsHisAttackerUsesAMedkitAndFallsAtThreePercent()
    {
        PlayerController player = Open(3, ("Security_1", "yes"), ("1security", "Revolver"), ("health_1", 1));
        BasePersonController guard = player.securitys[0].GetComponent<BasePersonController>();
        player.transform.position = new Vector3(6f, 0f, -6f);
        EngineHost.Frames(60);
        Assert.Same(player.gameObject, guard.target);
        Assert.True(Vector3.Distance(guard.transform.position, player.transform.position) < 4f);

        // The player's attacker becomes the guard's target while it is near him.
        BasePersonController attacker = Shoppers().OrderBy(s => Vector3.Distance(s.transform.position, player.transform.position)).First();
        attacker.transform.position = player.transform.position + new Vector3(2f, 0f, 0f);
        player.securityTarget = attacker.gameObject;
        EngineHost.Frame();
        Assert.Same(attacker.gameObject, guard.target);
        Assert.True(guard.isEnemyAttack && guard.isWeaponShoot);

        // Hurt to half, he uses one of his medkits; at 3 % he falls and the player is told.
        guard.life = 40f;
        EngineHost.Frame();
        Assert.Equal((90f, 0), (guard.life, PlayerPrefs.GetInt("health_1")));
        guard.life = 3f;
        EngineHost.Frames(40);
        Assert.True(guard.isDie());
        Assert.Equal(1f, guard.life);
        Assert.False(guard.GetComponent<NavMeshAgent>().enabled);
        Assert.Contains(Level.All<Text>(), t => t.text == "Your guard is dead" && t.transform.parent == player.canvas.transform);
    }

    [Fact]
    public void TurretLocksOntoAShopperWhoShootsAndShootsHimDown()
    {
        PlayerController player = Open(4);
        ForTurret turret = GameObject.Find("MainTurret").GetComponent<ForTurret>();
        ForDetectTarget range = GameObject.Find("Turret").transform.GetChild(1).GetChild(0).GetComponent<ForDetectTarget>();
        BasePersonController shopper = Shoppers()[0];
        // Unarmed passers-by are only marked.
        Touch(range, "OnTriggerStay", shopper.body);
        Assert.True(shopper.inTargetList);
        Assert.Null(turret.target);

        // The player shot him: he turns on the player and shoots back.
        player.transform.position = shopper.transform.position + new Vector3(0f, 0f, 2f);
        shopper.setTarget(player.gameObject);
        shopper.isEnemyAttack = true;
        EngineHost.Frame();
        Assert.True(shopper.isWeaponShoot);
        Touch(range, "OnTriggerStay", shopper.body);
        Assert.Same(shopper.gameObject, turret.target);
        Assert.True(EngineHost.RunUntil(() => shopper.life < shopper.allLife, 90));
        // One shot, then none until the tracer is cleared.
        EngineHost.Frame();
        Assert.Equal(shopper.allLife - turret.damage, shopper.life);
        Assert.True(EngineHost.RunUntil(() => shopper.isDie(), 90));
        Assert.Null(turret.target);

        // One who shoots behind the turret is shot down too, while its laser swings round past him and meets nothing.
        BasePersonController other = Shoppers()[1];
        other.transform.position = new Vector3(0f, 0f, 30f);
        player.transform.position = other.transform.position + new Vector3(0f, 0f, 2f);
        other.setTarget(player.gameObject);
        other.isEnemyAttack = true;
        EngineHost.Frame();
        Touch(range, "OnTriggerStay", other.body);
        Assert.True(EngineHost.RunUntil(() => other.isDie(), 90));
    }

    [Fact]
    public void ZombieWandersNoticesAndBitesThePlayerAndKilledByAHeadShotIsReplacedByAnotherOfItsKind()
    {
        PlayerController player = Open(3);
        List<Zombie> walkers = Level.All<Zombie>().FindAll(z => z.enabled);
        Assert.True(EngineHost.RunUntil(() => walkers.Exists(z => z.count >= 1), 1500));
        Zombie zombie = walkers.Find(z => z.count >= 1);
        Assert.Equal("TargetPoint", zombie.target.tag);

        // The player comes within its reach: it turns on him and bites.
        player.transform.position = zombie.transform.position + new Vector3(0f, 0f, 2f);
        Touch(zombie, "OnTriggerEnter", player.personParts[0]);
        Assert.Same(player.gameObject, zombie.target);
        Assert.True(EngineHost.RunUntil(() => player.countToZombie == 1, 300));
        Assert.Equal(90f, player.health);
        Assert.True(player.healthZombie.activeSelf);

        // A head shot kills it for good; the level sends another of its kind, and the body goes later.
        int kind = Level.All<Zombie>().Count(z => z.isMan == zombie.isMan && z.isWoman == zombie.isWoman && z.isFatMan == zombie.isFatMan);
        zombie.deathInHead = true;
        zombie.health = 0f;
        EngineHost.Frame();
        Assert.True(zombie.isDie);
        Assert.False(zombie.GetComponent<SphereCollider>().enabled);
        Assert.Equal(kind + 1, Level.All<Zombie>().Count(z => z.isMan == zombie.isMan && z.isWoman == zombie.isWoman && z.isFatMan == zombie.isFatMan));
        Assert.True(EngineHost.RunUntil(() => zombie == null, 1000));
    }

    [Fact]
    public void ZombieFromAHoleRisesUnseenAndAHoppingOneEatsAtAFallenShoppersBrain()
    {
        Open(3);
        Zombie hidden = Level.All<Zombie>().Find(z => !z.enabled);
        // The camera looks away from the hole: the zombie takes its size and walks.
        hidden.GetComponentInChildren<ZombieInvisible>().GetComponent<SkinnedMeshRenderer>().isVisible = false;
        EngineHost.Frames(3);
        Assert.True(hidden.enabled && hidden.GetComponent<NavMeshAgent>().enabled && hidden.body.GetComponent<CapsuleCollider>().enabled);
        Assert.NotEqual(Vector3.zero, hidden.transform.localScale);

        BasePersonController shopper = Shoppers()[0];
        shopper.life = 0f;
        EngineHost.Frame();
        Assert.True(shopper.forEatingBrain.enabled);
        Zombie eater = Level.All<Zombie>().Find(z => z.enabled && !z.isMan);
        eater.isWildWoman = true;
        eater.transform.position = shopper.transform.position + new Vector3(3f, 0f, 0f);
        Touch(eater, "OnTriggerEnter", shopper.forEatingBrain);
        Assert.Same(shopper.forEatingBrain.gameObject, eater.target);
        Assert.True(EngineHost.RunUntil(() => eater.anim.GetBool("isEating"), 300));
        Assert.False(eater.navMeshAgent.enabled);
    }

    [Fact]
    public void ShopperBittenAtLowLifeRisesAsAZombieWhereHeFell()
    {
        Open(3);
        LevelController level = LevelWorld.Controller;
        BasePersonController shopper = Shoppers().Find(s => s.name == "Man(Clone)");
        Zombie zombie = Level.All<Zombie>().Find(z => z.enabled);
        zombie.count = 1;
        shopper.life = 8f;
        zombie.transform.position = shopper.transform.position + new Vector3(0.5f, 0f, 0f);
        Touch(zombie, "OnTriggerEnter", shopper.body);
        Assert.Same(zombie.gameObject, shopper.target);
        EngineHost.Frames(3);

        Assert.True(shopper.isEatingByZombie && shopper.isDie());
        Assert.Equal(7, level.countOnLevelNotZombie);
        Vector3 fell = shopper.transform.position;
        int zombies = Level.All<Zombie>().Count;
        // Five seconds later he dissolves and a man zombie rises where he lay, then walks.
        Assert.True(EngineHost.RunUntil(() => Level.All<Zombie>().Count == zombies + 1, 200));
        Zombie risen = Level.All<Zombie>().Find(z => z.isTransformToZombie);
        Assert.True(risen.isMan);
        Assert.Equal(fell, risen.transform.position);
        Assert.True(EngineHost.RunUntil(() => shopper == null, 400));
        Assert.True(EngineHost.RunUntil(() => !risen.isTransformToZombie && risen.navMeshAgent.enabled, 300));
    }

    [Fact]
    public void ShopperGoesAfterAnotherPushingALoadedCartAndTheyShootItOut()
    {
        Open(3, ("CountShops", 2));
        List<BasePersonController> shoppers = Shoppers();
        var (pusher, cart) = ShopperTakesACart(shoppers);
        Load(cart, Level.All<ForBox>().Find(b => b.name == "Toster(Clone)"));

        // Another shopper who has done his rounds comes within the cart's reach: he goes for its pusher.
        Assert.True(EngineHost.RunUntil(() => shoppers.Exists(s => s != pusher && s.count >= s.countToDo), 900));
        BasePersonController rival = shoppers.Find(s => s != pusher && s.count >= s.countToDo);
        rival.transform.position = pusher.transform.position + new Vector3(5f, 0f, 0f);
        Touch(cart, "OnTriggerStay", rival);
        Assert.Same(pusher.gameObject, rival.target);
        Assert.True(EngineHost.RunUntil(() => rival.isWeaponShoot, 60));
        Assert.True(EngineHost.RunUntil(() => pusher.life < pusher.allLife, 120));
        // Shot at, the pusher turns on him.
        Assert.Same(rival.gameObject, pusher.target);
        Assert.True(pusher.isEnemyAttack);
    }

    [Fact]
    public void BomberComesAtAThousandLevelMoneyGoesForThePlayerAndBlowsUpWhenKilled()
    {
        PlayerController player = Open(3, ("LevelMoney", 990));
        LevelController level = LevelWorld.Controller;
        // The player picks up 50 that a fallen shopper dropped.
        GameObject baks = GameObjectPool.Spawn(Shoppers()[0].ammoFromBots.Last(), player.transform.position, Quaternion.identity);
        baks.transform.GetChild(0).GetComponent<ForAmmoAndHealth>().money = 50;
        Touch(player, "OnTriggerEnter", baks.transform.GetChild(0).gameObject);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelMoney"));
        BasePersonController bomber = Level.All<BasePersonController>().Single(p => p.name == "BombWoman(Clone)");
        EngineHost.Frame();
        Assert.True(Vector3.Distance(bomber.transform.position, level.startSpawnPoint.transform.position) < 0.5f);
        Assert.True(bomber.weapons[1].activeSelf && bomber.transform.GetChild(1).gameObject.activeSelf && bomber.tnt.activeSelf);
        Assert.Equal(8, level.countOnLevelNotZombie);

        // Shot at by the player, she goes for him and shoots back.
        player.transform.position = bomber.transform.position + new Vector3(4f, 0f, 3f);
        bomber.setTarget(player.gameObject);
        bomber.isEnemyAttack = true;
        Assert.True(EngineHost.RunUntil(() => bomber.isWeaponShoot, 60));
        Assert.Same(bomber.gameObject, player.securityTarget);
        Assert.True(EngineHost.RunUntil(() => player.health < 100f, 120));

        // Killed, she blows up where she stands: the bomb and her body gone, no one comes in her place.
        bomber.life = 0f;
        EngineHost.Frame();
        Explosion blast = Level.All<Explosion>().Single();
        Assert.Equal(bomber.transform.position, blast.transform.position);
        Assert.False(bomber.tnt.activeSelf);
        Assert.All(bomber.personParts, p => Assert.False(p.GetComponent<SkinnedMeshRenderer>().enabled));
        float health = player.health;
        Touch(blast, "OnTriggerEnter", player.personParts[0]);
        Assert.True(player.health < health);
        EngineHost.Frames(300);
        Assert.Single(Level.All<BasePersonController>(), p => p.name == "BombWoman(Clone)");
    }

    // A raider on the player calls only the raiders that are near the player themselves.
    [Fact]
    public void RaiderOnThePlayerCallsOnlyTheRaidersNearHim()
    {
        PlayerController player = Open(4, ("Money", 5000));
        LevelController level = LevelWorld.Controller;
        Assert.True(EngineHost.RunUntil(() => level.wildPersonsOnLevel.Count == 3, 300));
        EngineHost.Frames(3);
        List<BasePersonController> raiders = level.wildPersonsOnLevel.ConvertAll(r => r.GetComponent<BasePersonController>());
        Assert.All(raiders, r => Assert.Equal("TargetPoint", r.target.tag));
        player.transform.position = new Vector3(0f, 0f, 10f);
        raiders[0].transform.position = player.transform.position + new Vector3(30f, 0f, 0f);
        raiders[1].transform.position = player.transform.position + new Vector3(6f, 0f, 0f);
        raiders[2].transform.position = player.transform.position + new Vector3(2f, 0f, 0f);
        // The player shoots the last one: it turns on him.
        raiders[2].setTarget(player.gameObject);
        raiders[2].isEnemyAttack = true;
        Assert.Same(player.gameObject, raiders[2].target);
        EngineHost.Frame();
        Assert.Same(player.gameObject, raiders[1].target);
        Assert.True(raiders[1].isEnemyAttack);
        Assert.Equal("TargetPoint", raiders[0].target.tag);
    }

    // BasePersonController.Reload: a reserve of exactly one magazine is loaded.
    [Fact]
    public void ShopperReloadsFromAReserveOfExactlyOneMagazine()
    {
        Open(3);
        BasePersonController shopper = Shoppers()[0];
        Shooting gun = shopper.transform.GetChild(shopper.weapons.FindIndex(w => w.activeSelf)).GetComponent<Shooting>();
        gun.curAmmo = 0;
        gun.allAmmo = gun.ammoInWeapon;
        Assert.True(EngineHost.RunUntil(() => gun.curAmmo == gun.ammoInWeapon, 120));
        Assert.Equal(0, gun.allAmmo);
        Assert.False(gun.isReload);
    }

    [Fact]
    public void ALauncherRocketBlowsUpWhereItHitsAndATankInThePlayersCartTakesABlastBlowsUpAndLeavesAFadingFireAndScorch()
    {
        PlayerController player = Open(3, ("firstWeapon", "weapons_Ico_5_2_bazooka"), ("firstWeaponBulletsCount", 3), ("GrenadeFire", 1));
        // The Launcher fires a rocket at the shopper ahead; it blows up where it hits him and the blast fells him.
        player.NextWeapon();
        Shooting launcher = player.transform.Find("FlashPointLauncher").GetComponent<Shooting>();
        BasePersonController shopper = Shoppers().Find(s => s.name == "Man(Clone)");
        shopper.transform.position = player.transform.position + player.transform.forward * 5f;
        Touch(player.newAutoAim.GetComponent<AutoAim>(), "OnTriggerEnter", shopper.body);
        player.StartShoot();
        EngineHost.Frames(3);
        player.EndShoot();
        RocketFly rocket = Level.All<RocketFly>().Single();
        Assert.Equal((player.gameObject, 0), (rocket.whoShoot, launcher.curAmmo));
        Assert.Equal(shopper.allLife, shopper.life);
        Vector3 toShopper = shopper.transform.position - rocket.transform.position;
        Assert.True(Vector3.Angle(rocket.transform.forward, new Vector3(toShopper.x, 0f, toShopper.z)) < 5f);
        rocket.SendMessage("OnCollisionEnter", new Collision(shopper.body.GetComponent<Collider>(), new ContactPoint(shopper.body.transform.position, -rocket.transform.forward)));
        Assert.False(rocket.gameObject.activeSelf);
        Explosion blast = Level.All<Explosion>().Single();
        Assert.True(Vector3.Distance(shopper.body.transform.position, blast.transform.position) < 0.2f);
        Touch(blast, "OnTriggerEnter", shopper.body);
        Assert.True(shopper.life < shopper.allLife && shopper.isOnBack);
        EngineHost.Frames(40);
        // Reloaded, he turns to a shopper on his right and fires: the rocket, back from the pool, flies the
        // way it now faces, not the way the first one went.
        player.ReloadWeapon();
        EngineHost.Frames(60);
        BasePersonController woman = Shoppers().Find(s => s.name == "Woman(Clone)");
        woman.transform.position = player.transform.position + player.transform.right * 5f;
        Touch(player.newAutoAim.GetComponent<AutoAim>(), "OnTriggerEnter", woman.body);
        EngineHost.Frames(10);
        player.StartShoot();
        EngineHost.Frames(3);
        player.EndShoot();
        Assert.Same(rocket, Level.All<RocketFly>().Single());
        Assert.True(Vector3.Angle(rocket.GetComponent<Rigidbody>().velocity, rocket.transform.forward) < 1f && Vector3.Angle(rocket.transform.forward, toShopper) > 45f);

        // The player pushes the balloon cart and a grenade goes off beside it: the tank takes its blast, not him.
        Health tank = Level.All<Health>().Single();
        GameObject cart = tank.transform.parent.gameObject;
        Touch(player, "OnTriggerEnter", cart.transform);
        EngineHost.Press(player.buttonTake, player.CartTake);
        EngineHost.Press(player.grenadeFire, player.UseGrenadeFire);
        Assert.True(EngineHost.RunUntil(() => Level.All<Explosion>().Count == 1, 120));
        Explosion grenade = Level.All<Explosion>().Single();
        float health = player.health;
        Touch(grenade, "OnTriggerEnter", tank);
        Assert.Equal((-10, health), (tank.health, player.health));
        // His own contact hurts him and knocks the cart out of his hands.
        Touch(grenade, "OnTriggerEnter", player.personParts[0]);
        Assert.True(player.health < health && !player.isCart);
        Vector3 at = tank.transform.position;
        EngineHost.Frame();

        Assert.True(tank == null && cart == null);
        Assert.Contains(Level.All<Explosion>(), e => e.transform.position == at);
        Light fire = Level.All<ForFireLight>().Single().GetComponent<Light>();
        SpriteRenderer scorch = Level.All<AfterExplosion>().Single().GetComponent<SpriteRenderer>();
        Assert.Equal(new Vector3(at.x, 0.1f, at.z), scorch.transform.position);
        EngineHost.Frames(240);
        Assert.True(fire.intensity < 1f && fire.gameObject.activeSelf);
        Assert.True(EngineHost.RunUntil(() => !fire.gameObject.activeSelf, 400));
        Assert.Equal(1f, scorch.color.a);
        Assert.True(EngineHost.RunUntil(() => scorch.color.a < 1f, 200));
        Assert.True(EngineHost.RunUntil(() => !scorch.gameObject.activeSelf, 400));
        Assert.Equal(1f, scorch.color.a);
        // Another tank blown up later gets the pooled fire and scorch back: they shine and show again, then fade again.
        Object.Instantiate(LevelWorld.Controller.cartWithBallon, at, Quaternion.identity).GetComponent<ForCartMass>().ballon.GetComponent<Health>().health = 0;
        EngineHost.Frames(30);
        Assert.True(fire.gameObject.activeSelf && scorch.gameObject.activeSelf);
        Assert.Equal((1f, 1f), (fire.intensity, scorch.color.a));
        Assert.True(EngineHost.RunUntil(() => !fire.gameObject.activeSelf && !scorch.gameObject.activeSelf, 1000));
    }

    [Fact]
    public void TheDeadLeaveAPuddleWhoPassesThroughLeavesFadingStepsOrWheelTracksAndSmokeKeepsAShopperOutOfAFight()
    {
        PlayerController player = Open(3, ("CountShops", 2));
        List<BasePersonController> shoppers = Shoppers();
        var (pusher, cart) = ShopperTakesACart(shoppers);
        // A second after a death the body lies in a puddle.
        BasePersonController dead = shoppers.Find(s => s != pusher);
        dead.life = 0f;
        Assert.True(EngineHost.RunUntil(() => dead.bloodOnFloor != null && dead.bloodOnFloor.activeSelf, 40));
        Assert.Equal(new Vector3(dead.body.transform.position.x, -0.08f, dead.body.transform.position.z), dead.bloodOnFloor.transform.position);
        ForBlood puddle = dead.bloodOnFloor.GetComponent<ForBlood>();

        // A shopper walking out of it leaves five dark red prints, fainter each step, that fade away.
        BasePersonController walker = shoppers.Find(s => s != pusher && s != dead);
        Touch(puddle, "OnTriggerEnter", walker.body);
        Touch(puddle, "OnTriggerExit", walker.body);
        Assert.True(EngineHost.RunUntil(() => Level.All<ForBloodStep>().Count == 5, 300));
        Assert.Equal(new[] { 1f, 0.8f, 0.6f, 0.4f, 0.2f }, Level.All<ForBloodStep>().ConvertAll(b => (float)System.Math.Round(b.GetComponent<SpriteRenderer>().color.a, 1)).OrderByDescending(a => a));
        Assert.All(Level.All<ForBloodStep>(), b => Assert.Equal(0.55f, b.GetComponent<SpriteRenderer>().color.r));
        // With no blood setting saved, a cart pushed through it draws no track and the pusher's prints are renewed.
        PlayerPrefs.SetString("Blood", "");
        pusher.alphaStep = 0f;
        Touch(puddle, "OnTriggerEnter", pusher.body);
        Assert.Equal(1f, pusher.alphaStep);
        Assert.Empty(Level.All<ForBloodTrack>());
        // With red blood, it draws a track from each wheel.
        PlayerPrefs.SetString("Blood", "red");
        Touch(puddle, "OnTriggerEnter", pusher.body);
        Assert.Equal(2, Level.All<ForBloodTrack>().Count(t => t.transform.parent == cart.forWheel1.transform || t.transform.parent == cart.forWheel2.transform));
        Assert.True(EngineHost.RunUntil(() => Level.All<ForBloodStep>().Count == 0 && Level.All<ForBloodTrack>().Count == 0, 700));
        Assert.True(EngineHost.RunUntil(() => !puddle.gameObject.activeSelf, 3700));

        // Smoke over a shopper who fights the player: he loses him and wanders off until it clears.
        BasePersonController fighter = Shoppers()[2];
        player.transform.position = fighter.transform.position + new Vector3(0f, 0f, 4f);
        fighter.setTarget(player.gameObject);
        fighter.isEnemyAttack = true;
        Assert.True(EngineHost.RunUntil(() => fighter.isWeaponShoot, 30));
        ForSmoke smoke = Object.Instantiate(player.smoke, fighter.transform.position, Quaternion.identity).GetComponent<ForSmoke>();
        Touch(smoke, "OnTriggerStay", fighter.body);
        EngineHost.Frame();
        Assert.True(fighter.inSmoke);
        Assert.Equal("TargetPoint", fighter.target.tag);
        Touch(smoke, "OnTriggerExit", fighter.body);
        Assert.False(fighter.inSmoke);

        // With green blood chosen, in the next shop a shopper who slips in a puddle again after his first body track faded
        // draws it visible again.
        GameObject green = Open(4, ("Blood", "green")).floorBloodGreen[0];
        BasePersonController slipper = Shoppers()[0];
        for (int pass = 0; pass < 2; pass++)
        {
            ForBlood greenPuddle = GameObjectPool.Spawn(green, slipper.transform.position, Quaternion.identity).GetComponent<ForBlood>();
            for (int i = 0; i < 300 && slipper.forBloodTrack.transform.childCount == 0; i++)
            {
                Touch(greenPuddle, "OnTriggerEnter", slipper.body);
                Touch(greenPuddle, "OnTriggerStay", slipper.body);
            }
            Assert.Equal(1f, slipper.forBloodTrack.transform.GetChild(0).GetComponent<TrailRenderer>().materials[0].GetColor("_TintColor").a);
            Assert.True(EngineHost.RunUntil(() => Level.All<ForBloodTrack>().Count == 0, 800));
        }
    }

    [Fact]
    public void SignsBadgesLabelsRacksCorpsesCashiersAndTheFpsCounterRunByThemselves()
    {
        PlayerController player = Open(3);
        FroOnOffLights lamps = Level.All<FroOnOffLights>().Single();
        Image sign = Level.All<ForOnOff>().Single().GetComponent<Image>();
        Transform badge = Level.All<ForPersent>().Single().transform;
        var lit = new HashSet<Image>();
        bool signWasOff = false, signBackOn = false;
        var signOffFrames = new HashSet<int>();
        int off = 0;
        for (int i = 0; i < 150; i++)
        {
            EngineHost.Frame();
            Assert.Single(lamps.lights, l => l.enabled);
            lit.Add(lamps.lights.Find(l => l.enabled));
            signBackOn |= signWasOff && sign.enabled;
            signWasOff |= !sign.enabled;
            if (sign.enabled && off > 0) signOffFrames.Add(off);
            off = sign.enabled ? 0 : off + 1;
        }
        Assert.True(lit.Count > 1 && signBackOn);
        // Each time the sign goes off, it stays off for its timer of half a second.
        Assert.Equal(new[] { 15 }, signOffFrames);
        // The FPS counter shows the frames of the last second.
        Assert.Equal("30", Level.All<FPSDisplay>().Single().GetComponent<Text>().text);
        // The sale badge spins once a camera has seen it.
        Assert.Equal(Quaternion.identity, badge.rotation);
        badge.SendMessage("OnBecameVisible");
        EngineHost.Frames(10);
        Assert.Equal(30f, badge.eulerAngles.z, 3);

        // A settled rack is frozen; corpses lie in one of their poses; cashiers move and wear one of their skins.
        Rigidbody rack = Level.All<ForRack>().Single().GetComponent<Rigidbody>();
        Assert.True(rack.isKinematic && !rack.useGravity);
        Assert.All(Level.All<ForDeadMan>(), d => Assert.True(d.GetComponent<Animator>().GetBool("isDead1") ^ d.GetComponent<Animator>().GetBool("isDead2")));
        // Of ten more corpses laid as the level lays them, some wear the last skin set.
        for (int i = 0; i < 10; i++) Object.Instantiate(LevelWorld.Controller.deadManPrefabs[0], Vector3.zero, Quaternion.identity);
        EngineHost.Frame();
        Assert.Contains(Level.All<ForDeadMan>(), d => d.headPart.GetComponent<SkinnedMeshRenderer>().sharedMaterial.name.StartsWith(d.head[^1].name));
        Assert.All(Level.All<ForCashiers>(), c =>
        {
            Assert.True(c.transform.parent.GetComponent<Animator>().enabled);
            Assert.Contains(c.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().sharedMaterial, c.textures);
        });

        // The "+50" of a first-aid pick-up fades away in a second.
        player.health = 40f;
        Touch(player, "OnTriggerEnter", Level.All<ForAmmoAndHealth>().Find(a => a.CompareTag("healthUp")));
        Text label = Level.All<ForPlus>().Single().GetComponent<Text>();
        Assert.Equal("+50", label.text);
        EngineHost.Frames(15);
        Assert.True(label.color.a < 0.6f);
        EngineHost.Frames(20);
        Assert.True(label == null);
    }
}
