/*
 * Each test opens a shop level from the menu with saved choices and checks what the level has set
 * up by its start. That covers the player's weapons, ammo and HUD, and where zombies, goods, carts
 * and shoppers are placed. It also covers hired guards, the tasks button's blink, walking with the
 * left stick and the fat men's materials. `LevelFromMenu.Open` writes the choices and returns the
 * player, and `EngineHost` steps frames or presses buttons. `Level.All` and `LevelWorld` are used
 * to find the spawned objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using Xunit;

// L1: a level's start (LevelController Awake/Start, PlayerController start-up), and what runs from it: the tasks
// button's blink, the left stick, the fat men's looks.
public class LevelStartTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from cleared PlayerPrefs and
    /// waits, with a limit of 100, until the scene with build index 2 is active before it opens a
    /// level.
    /// </summary>
    public LevelStartTests()
    {
        PlayerPrefs.DeleteAll();
        Scenes.Start();
        EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 100);
    }

    /// <summary>
    /// Every level opened here gets CountShops 1 ahead of the test's own choices.
    /// </summary>
    static PlayerController Open(int scene, params (string key, object value)[] choices) => LevelFromMenu.Open(scene, choices.Prepend(("CountShops", (object)1)).ToArray());

    /// <summary>
    /// Reads the `Shooting` of the player's child at that index; the asserts below show child 0 is
    /// the handgun and children 1 and 2 are the two chosen weapons.
    /// </summary>
    static Shooting Weapon(PlayerController player, int index) => player.transform.GetChild(index).GetComponent<Shooting>();
    /// <summary>
    /// A counter's label is the `Text` on its first child.
    /// </summary>
    static string Label(GameObject counter) => counter.transform.GetChild(0).GetComponent<Text>().text;

    [Fact]
    public void Shop1StartsWithTheWorldAndThePlayersChosenWeapons()
    {
        // The saved choices set the money, two weapons with their bullet totals, two small
        // medkits, no mines and one fire grenade.
        PlayerController player = Open(3, ("Money", 2000), ("firstWeapon", "weapons_Ico_3_1_shotgun"), ("firstWeaponBulletsCount", 20),
            ("secondWeapon", "Uzi"), ("secondWeaponBulletsCount", 10), ("Health_little", 2), ("Mine", 0), ("GrenadeFire", 1));
        LevelController level = LevelWorld.Controller;
        EngineHost.Frame();

        // The player: handgun, then the two weapons in child order, with their ammo; the HUD.
        Assert.Equal(new[] { "HandGun", "Rifle", "Uzi" }, player.weapons.ConvertAll(w => w.name));
        // The 20 saved shotgun bullets are split into 8 in the weapon and 12 in reserve (8 + 12 =
        // 20).
        Assert.Equal((8, 12), (Weapon(player, 1).curAmmo, Weapon(player, 1).allAmmo));
        // The Uzi's 10 saved bullets all go into the weapon, leaving a reserve of 0.
        Assert.Equal((10, 0), (Weapon(player, 2).curAmmo, Weapon(player, 2).allAmmo));
        Assert.Equal((12, 988), (Weapon(player, 0).curAmmo, Weapon(player, 0).allAmmo));
        // The next-weapon button shows the first weapon's icon with a "_next" suffix, and the
        // previous-weapon button shows the second weapon's sprite.
        Assert.Equal("weapons_Ico_3_1_shotgun_next", player.nextWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("Uzi", player.prevWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("2000", Label(player.money));
        // Item counters read "x" plus the count and are shown only when the count is above zero,
        // as the mine counter at 0 shows.
        Assert.Equal(("x2", true), (Label(player.health_little), player.health_little.activeSelf));
        Assert.Equal(("x0", false), (Label(player.mine), player.mine.activeSelf));
        Assert.Equal(100f, player.health);
        Assert.Same(player, Appodeal.listener);

        // Zombies: one of each kind at the start point, from a hole (hidden, waiting) and on a target point.
        List<Zombie> zombies = Level.All<Zombie>();
        // The 12 zombies are 4 in each of three placements, checked by the next three asserts: in
        // a hole, at the start point and on a target point, each within 1.7 units.
        Assert.Equal(12, zombies.Count);
        Assert.Equal(3, zombies.FindAll(z => z.isFatWoman).Count);
        // A hole zombie starts disabled and scaled to zero at a hole's position.
        Assert.Equal(4, zombies.FindAll(z => !z.enabled && z.transform.localScale == Vector3.zero && LevelWorld.Holes.Exists(h => h.transform.position == z.transform.position)).Count);
        Assert.Equal(4, zombies.FindAll(z => z.enabled && Vector3.Distance(z.transform.position, LevelWorld.StartSpawnPoint.transform.position) < 1.7f).Count);
        Assert.Equal(4, zombies.FindAll(z => z.enabled && LevelWorld.TargetPoints.Exists(p => Vector3.Distance(p.transform.position, z.transform.position) < 1.7f)).Count);
        Assert.Equal(2, Level.All<ForDeadMan>().Count);
        Assert.Single(Level.All<ForCartMass>().FindAll(c => c.name == "CartWithBallon(Clone)"));

        // Goods on their shelves with a 30/50/70 discount; one shelf slot of each kind left free.
        List<ForBox> boxes = Level.All<ForBox>();
        // There are 18 boxes, and each one sits on its shelf point with a badge named after its
        // discount, such as "-50".
        Assert.Equal(18, boxes.Count);
        Assert.All(boxes, b => Assert.Contains(b.saleOff, new[] { 30f, 50f, 70f }));
        Assert.All(boxes, b => Assert.Equal("-" + b.saleOff, b.imageSaleOff.name));
        Assert.All(boxes, b => Assert.Equal(b.point.transform.position, b.transform.position));
        // More than one distinct discount means Shop 1 mixes its sale values; the Shop 2 test
        // below expects 30 on every box.
        Assert.True(boxes.ConvertAll(b => b.saleOff).Distinct().Count() > 1);
        // 14 spawn points are still empty after the goods are placed.
        Assert.Equal(14, Level.All<ForSpawnItems>().FindAll(s => s.isEmpty).Count);

        // Carts, cash desks and shoppers (two of each kind, armed, in their avoidance slots).
        Assert.Equal(8, Level.All<ForCart>().FindAll(c => c.name == "Cart(Clone)").Count);
        Assert.Single(Level.All<ForCart>().FindAll(c => c.name == "BigCart(Clone)"));
        Assert.NotEmpty(level.pointsCassList);
        Assert.All(level.pointsCassList, d => Assert.True(d.activeSelf));
        List<BasePersonController> shoppers = Level.All<BasePersonController>();
        Assert.Equal(new[] { "FatMan(Clone)", "FatMan(Clone)", "FatWoman(Clone)", "FatWoman(Clone)", "Man(Clone)", "Man(Clone)", "Woman(Clone)", "Woman(Clone)" },
            shoppers.ConvertAll(s => s.name).OrderBy(n => n));
        // Sorted, the eight shoppers' avoidance priorities are 1 to 4 and 7 to 10, each used once.
        Assert.Equal(new[] { 1, 2, 3, 4, 7, 8, 9, 10 }, shoppers.ConvertAll(s => s.GetComponent<NavMeshAgent>().avoidancePriority).OrderBy(p => p));
        Assert.All(shoppers, s => Assert.Single(s.weapons.FindAll(w => w.activeSelf)));
        // The count of non-zombies on the level equals the eight shoppers.
        Assert.Equal(8, level.countOnLevelNotZombie);
        // A shopper keeps walking to its point, which reports ready.
        BasePersonController walker = shoppers.Find(s => Vector3.Distance(s.transform.position, s.target.transform.position) > 3f);
        GameObject goal = walker.target;
        float distance = Vector3.Distance(walker.transform.position, goal.transform.position);
        EngineHost.Frames(20);
        Assert.Same(goal, walker.target);
        Assert.True(Vector3.Distance(walker.transform.position, goal.transform.position) < distance - 0.5f);
    }

    [Fact]
    public void Shop2HasTheTurretMoreCorpsesAndOnlyThirtyOffWhileShop1IsTheOneOnSale()
    {
        // Scene 4 is the second shop.
        Open(4, ("Money", 2000));
        EngineHost.Frames(2);

        Assert.NotNull(GameObject.Find("MainTurret"));
        Assert.Equal(3, Level.All<ForDeadMan>().Count);
        Assert.All(Level.All<ForBox>(), b => Assert.Equal(30f, b.saleOff));
        Assert.Equal(12, Level.All<Zombie>().Count);
    }

    [Fact]
    public void SavedAmmoUnderOneMagazineIsLoadedAndAnUnownedWeaponStaysHome()
    {
        // The second saved weapon has 50 bullets, yet only the handgun and Double end up in the
        // weapon list.
        PlayerController player = Open(3, ("firstWeapon", "Double"), ("firstWeaponBulletsCount", 1),
            ("secondWeapon", "Uzi_black"), ("secondWeaponBulletsCount", 50));

        Assert.Equal(new[] { "HandGun", "Double" }, player.weapons.ConvertAll(w => w.name));
        // One saved bullet is less than Double's magazine of 2, so it is loaded and the reserve is
        // 0.
        Assert.Equal((2, 1, 0), (Weapon(player, 1).ammoInWeapon, Weapon(player, 1).curAmmo, Weapon(player, 1).allAmmo));
        Assert.Equal("Double", player.prevWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void HiredGuardsComeInWithThePlayerArmedWithHealthBars()
    {
        // Only guard 2 is hired ("yes"); guard 1's empty value leaves him out, so exactly one
        // guard is expected.
        PlayerController player = Open(3, ("Security_2", "yes"), ("2security", "Rifle"), ("2securityMat", "guard_skin_2"), ("Security_1", ""));
        EngineHost.Frame();

        BasePersonController guard = Assert.Single(player.securitys).GetComponent<BasePersonController>();
        Assert.Equal("Security_2(Clone)", guard.name);
        Assert.Same(player.gameObject, guard.mrPresident);
        Assert.Equal(new[] { "Rifle" }, guard.weapons.FindAll(w => w.activeSelf).ConvertAll(w => w.name));
        Assert.True(guard.transform.GetChild(2).gameObject.activeSelf);
        Assert.Equal("guard_skin_2", guard.personPartBody.GetComponent<Renderer>().sharedMaterial.mainTexture.name);
        // The guard gets two health bars, both parented to the player's `canvas1`.
        Assert.Equal(2, Level.All<HealthBarBoss>().FindAll(b => b.boss == guard.gameObject && b.transform.parent == player.canvas1.transform).Count);
    }

    // The tasks button blinks when the boss task comes (PlayerController enables it) and stops on sprStart when the list is opened.
    [Fact]
    public void TasksButtonBlinksAtTheBossMoneyAndStopsWhenTheListOpens()
    {
        // With money at 4000 the boss task appears, which enables the button's `changeSprite`
        // blink.
        PlayerController player = Open(3, ("Money", 4000));
        Image button = player.task_button.GetComponent<Image>();
        changeSprite blink = player.task_button.GetComponent<changeSprite>();
        var seen = new HashSet<Sprite>();
        // The sprite is sampled over ten frames so that at least one frame shows the blink sprite.
        for (int i = 0; i < 10; i++) { EngineHost.Frame(); seen.Add(button.sprite); }

        Assert.True(blink.enabled);
        Assert.Contains(blink.sprChange, seen);
        Assert.True(player.tasks_boss.activeSelf);
        // Opening the list through `OpenCloseTasks` disables the blink and leaves the button on
        // its start sprite.
        EngineHost.Press(player.task_button, player.OpenCloseTasks);
        EngineHost.Frames(10);
        Assert.False(blink.enabled);
        Assert.Same(blink.sprStart, button.sprite);
        Assert.True(player.allTasks.activeSelf);
        Assert.Equal("0/10", player.levelsTasks[0].transform.GetChild(0).GetComponent<Text>().text);
    }

    // L2: a drag on the left stick (a touch that begins on its base and moves) walks the player through Sample.
    [Fact]
    public void DragOnTheLeftStickMovesThePlayer()
    {
        PlayerController player = Open(3);
        Vector3 start = player.transform.position;
        // The touch begins on the stick's parent, its base.
        Vector2 stickBase = LevelPlayer.LeftStick.transform.parent.position;
        Input.touches = new[] { new Touch { fingerId = 0, phase = TouchPhase.Began, position = stickBase } };
        EngineHost.Frame();
        // The finger moves 60 pixels left and 60 pixels down.
        Input.touches = new[] { new Touch { fingerId = 0, phase = TouchPhase.Moved, position = stickBase + new Vector2(-60f, -60f) } };
        EngineHost.Frames(15);

        Assert.True(LevelPlayer.LeftStick.isAction);
        // Sample turns the stick's direction by 45 degrees: down-left on the screen is straight back (-z).
        Vector3 moved = player.transform.position - start;
        // Rotated by 45 degrees, (-60, -60) points along -z with no x part, so x must stay within
        // 0.01.
        Assert.True(moved.z < -1f && Mathf.Abs(moved.x) < 0.01f);
        // With the right stick idle he turns to face the way he walks.
        Assert.Equal(180f, player.transform.eulerAngles.y, 1);
        Assert.True(player.animator.GetBool("isWalk"));
        // Ending the touch and then clearing all touches must stop him: his position is unchanged
        // over five more frames and `isWalk` is off.
        Input.touches = new[] { new Touch { fingerId = 0, phase = TouchPhase.Ended, position = stickBase } };
        EngineHost.Frame();
        Input.touches = new Touch[0];
        Vector3 stopped = player.transform.position;
        EngineHost.Frames(5);
        Assert.Equal(stopped, player.transform.position);
        Assert.False(player.animator.GetBool("isWalk"));
    }

    // L18: FatManPersonController's own generateTexture runs at Start and gives the bottom and arms the body's material.
    [Fact]
    public void FatManShoppersBottomAndArmsGetTheBodysMaterial()
    {
        Open(3);
        FatManPersonController fatMan = Level.All<FatManPersonController>()[0];
        Material body = fatMan.personPartBody.GetComponent<Renderer>().sharedMaterial;

        // The body's material must be one of the level's fat-man textures, and the bottom and arms
        // share that same material instance.
        Assert.Contains(body, LevelWorld.Controller.fatManTextures);
        Assert.Same(body, fatMan.personPartBottom.GetComponent<Renderer>().sharedMaterial);
        Assert.Same(body, fatMan.personPartArms.GetComponent<Renderer>().sharedMaterial);
    }
}
