using System;
using UnityEngine;
using UnityEngine.UI;
using static Level;

/// <summary>
/// The places of a level the player uses and their HUD parts: the exit, the cash machine (ATM, the
/// video for money), the emergency shop, the healing station, a wet floor, a burning spot, a first
/// aid pick-up, the flashlight with its battery, the night vision (pnv), and the first game's guide.
/// </summary>
public static partial class LevelPlayer
{
    static void BuildZones(PlayerController pc)
    {
        Transform c = pc.canvas.transform;
        Zone("Exit", 0f, -20f, typeof(ForExitGame));
        Zone("ATM", 12f, -10f, typeof(ForAds));
        Zone("Emergency", -12f, -10f, typeof(ForEmergency));
        Zone("Water", 6f, -14f, typeof(ForWater)).GetComponent<ForWater>().audioForLevel = pc.audioForLevel;

        GameObject station = Zone("HealthPack", -6f, 4f, typeof(AudioSource), typeof(ForHealthPack));
        Obj("Cross", station.transform, typeof(ParticleSystem));
        ForHealthPack pack = station.GetComponent<ForHealthPack>();
        pack.healthBar = UI("Bar", station.transform, typeof(Image)).GetComponent<Image>();
        pack.healthBar2 = UI("Percent", station.transform, typeof(Text)).GetComponent<Text>();

        GameObject fire = Zone("Fire", -6f, -14f, typeof(ForFire));
        fire.tag = "Fire";
        Obj("Glow", fire.transform, typeof(Light));
        Obj("Smoke", fire.transform, typeof(ParticleSystem));

        // The first game's guide: the arrow (pointing at Shop_1's tutorial cart, box and desk, see
        // BuildTutorial) and the rules popups on the player; both act only while FirstGame is not "no".
        pc.arrow = Art(Obj("Arrow", pc.transform).AddComponent<ForLearning>());
        pc.arrow.isCart = false;
        pc.arrow.toCart = Prefab("ToCart", typeof(RectTransform), typeof(Image));
        pc.arrow.forArrowGreen = Prefab("ForArrowGreen", typeof(RectTransform), typeof(Image));
        ForRules rules = pc.gameObject.AddComponent<ForRules>();
        for (int i = 1; i <= 5; i++)
        {
            GameObject window = UI("window" + i, c, typeof(Image));
            window.SetActive(false);
            rules.rules.Add(window);
        }

        GameObject firstAid = Obj("HealthUp", null);
        firstAid.transform.position = new Vector3(3f, 0f, -3f);
        GameObject item = Obj("HealthUpItem", firstAid.transform, typeof(SpriteRenderer), typeof(SphereCollider), typeof(ForAmmoAndHealth));
        item.tag = "healthUp";
        item.layer = 2;

        // The flashlight on the player (its first child the far light), its button (child 1 the
        // charge), the battery count, the flash plane and the night vision overlay.
        pc.flashlight.AddComponent<Light>();
        pc.flashlight.AddComponent<AudioSource>();
        Obj("FarLight", pc.flashlight.transform, typeof(Light));
        ForFlashlight flashlight = Art(pc.flashlight.AddComponent<ForFlashlight>());
        flashlight.flashlight = UI("FlashlightButton", c, typeof(Image), typeof(Button));
        At(flashlight.flashlight, "1", typeof(Image));
        GameObject battery = UI("Battery", c, typeof(Image), typeof(Button));
        At(battery, "0", typeof(Text));
        UI("FlashPlane", c, typeof(Image));
        Art(UI("pnv", c, typeof(Image), typeof(Button), typeof(AudioSource)).AddComponent<ForNightVision>());
        UI("ForPnv", c, typeof(Image));
    }

    /// <summary>
    /// Shop_1's first-game walk-through, built once the world is (Level.Build): a cart, a washer to put
    /// in it and a desk, which the arrow points at in turn. DestroyObject removes the cart and the
    /// washer once FirstGame is "no".
    /// </summary>
    public static void BuildTutorial(int scene)
    {
        // After the first game DestroyObject would remove them in their first frame; they are left
        // out then, so that the level's random draws stay those of a level without them.
        if (scene != 3 || PlayerPrefs.GetString("FirstGame") == "no") return;
        LevelController lc = LevelWorld.Controller;
        ForLearning arrow = Player.arrow;
        arrow.isCart = true;
        arrow.cart = UnityEngine.Object.Instantiate(lc.cart, new Vector3(2f, 0f, 3f), Quaternion.Euler(270f, 0f, 0f));
        arrow.cart.AddComponent<DestroyObject>();
        arrow.cart.GetComponent<ForCart>().arrow = arrow;
        arrow.box = UnityEngine.Object.Instantiate(lc.Wash, new Vector3(-2f, 0f, 3f), lc.Wash.transform.rotation);
        arrow.box.AddComponent<DestroyObject>();
        Obj("Marker", arrow.box.transform, typeof(ParticleSystem));
        ForBox box = arrow.box.GetComponent<ForBox>();
        (box.sell, box.saleOff, box.imageSaleOff, box.point) = (lc.sellWash, 70f, Resources.Load<Sprite>("-70"), lc.spawnWash[0]);
        arrow.cass = lc.pointsCassList[0];
    }

    static GameObject Zone(string name, float x, float z, params Type[] components)
    {
        // Triggers sit on the Ignore Raycast layer (2), so shots and the laser pass through them.
        GameObject zone = Obj(name, null, typeof(BoxCollider));
        zone.layer = 2;
        zone.GetComponent<BoxCollider>().isTrigger = true;
        zone.transform.position = new Vector3(x, 0f, z);
        foreach (Type t in components) zone.AddComponent(t);
        return zone;
    }

    // A blood puddle (red, or white for zombie blood) that makes who steps in it slip now and then.
    static GameObject Puddle(string name, Color color, GameObject audio)
    {
        GameObject puddle = Prefab(name, typeof(SpriteRenderer), typeof(SphereCollider), typeof(ForBlood));
        puddle.GetComponent<SpriteRenderer>().color = color;
        puddle.layer = 2;
        puddle.GetComponent<SphereCollider>().isTrigger = true;
        puddle.GetComponent<ForBlood>().audioForLevel = audio;
        return puddle;
    }
}
