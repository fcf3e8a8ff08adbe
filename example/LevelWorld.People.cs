using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Level;

/// <summary>
/// A level's world side, continued: the boss, the raiders and the bomber (wired to the player's
/// womanWithBomb), the cashiers, a wandering staff woman, and the signs, props and effect prefabs
/// that run by themselves.
/// </summary>
public static partial class LevelWorld
{
    static void People(LevelController lc)
    {
        PlayerController pc = LevelPlayer.Player;
        lc.boss = PersonPrefab("Boss", typeof(BasePersonController), Person.Man);
        for (int i = 1; i <= 3; i++) lc.wildPersons.Add(PersonPrefab("Wild_" + i, typeof(BasePersonController), Person.Man));

        GameObject bomber = pc.womanWithBomb = PersonPrefab("BombWoman", typeof(WomanPersonController), Person.Woman);
        BasePersonController bomb = bomber.GetComponent<BasePersonController>();
        bomb.isTNT = true;
        bomb.tnt = Obj("TNT", bomber.transform);
        bomb.tntExplosion = pc.prefGrenadeFire.GetComponent<ForGrenade>().explosion;
        bomb.tntParts = bomb.tntPartsGreen = Prefab("TntParts");

        // A cashier at each desk: the model (ForCashiers, its skinned parts) under the animated root.
        foreach (GameObject desk in lc.pointsCassList)
        {
            GameObject cashier = Obj("Cashier", null, typeof(Animator));
            cashier.transform.position = desk.transform.position + new Vector3(0f, 0f, -1.5f);
            cashier.GetComponent<Animator>().enabled = false;
            GameObject model = Obj("Model", cashier.transform);
            Obj("Body", model.transform, typeof(SkinnedMeshRenderer));
            Obj("Head", model.transform, typeof(SkinnedMeshRenderer));
            Art(model.AddComponent<ForCashiers>(), 3);
        }
    }

    /// <summary>
    /// A fat woman of the staff who wanders the target points (ForControls) and gets her skin, cap,
    /// glasses, tails and weapon from GeneratorFatWomen, which finds her parts by name.
    /// </summary>
    static void Staff()
    {
        GameObject staff = Obj("FatWomanStaff", null, typeof(NavMeshAgent), typeof(Animator));
        staff.transform.position = TargetPoints[0].transform.position + new Vector3(0f, 0f, 2f);
        staff.GetComponent<NavMeshAgent>().speed = 1.5f;
        foreach (string part in new[] { "FatWoman_Body", "FatWoman_Bottom", "FatWoman_Head", "FatWoman_Tail Center", "FatWoman_Tail Left", "FatWoman_Tail Right" })
            Obj(part, staff.transform, typeof(SkinnedMeshRenderer));
        Transform bone = staff.transform;
        foreach (string name in "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Head/Bip001 HeadNub".Split('/'))
            bone = Obj(name, bone).transform;
        Obj("Cap", bone, typeof(MeshRenderer));
        Obj("Glasses", bone, typeof(MeshRenderer));
        GeneratorFatWomen looks = Art(staff.AddComponent<GeneratorFatWomen>(), 3);
        GameObject[] guns = new GameObject[7];
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i] = Obj("Gun" + i, bone, typeof(MeshRenderer));
            guns[i].SetActive(false);
        }
        (looks.pist, looks.rev, looks.drob, looks.avt, looks.pul, looks.pulBig, looks.baz) = (guns[0], guns[1], guns[2], guns[3], guns[4], guns[5], guns[6]);
        staff.AddComponent<ForControls>().points.AddRange(TargetPoints);
    }

    /// <summary>The scene's signs, badges and racks, and the prefabs of the effects that fade away by themselves.</summary>
    static void Effects(LevelController lc)
    {
        PlayerController pc = LevelPlayer.Player;
        GameObject lamps = UI("Lights", pc.canvas1.transform);
        FroOnOffLights onOff = lamps.AddComponent<FroOnOffLights>();
        for (int i = 0; i < 4; i++)
        {
            Image lamp = UI("Lamp" + i, lamps.transform, typeof(Image)).GetComponent<Image>();
            lamp.enabled = i == 0;
            onOff.lights.Add(lamp);
        }
        UI("SaleSign", pc.canvas1.transform, typeof(Image), typeof(ForOnOff)).GetComponent<ForOnOff>().timer = 0.5f;
        Point("SaleBadge", 0f, 10f, typeof(SpriteRenderer), typeof(ForPersent));
        Point("Rack", 12f, 10f, typeof(Rigidbody), typeof(BoxCollider), typeof(ForRack));

        // Smoke keeps the people inside it out of fights; "+N" labels fade out.
        if (pc.smoke.GetComponent<ForSmoke>() == null) pc.smoke.AddComponent<ForSmoke>().gameObject.AddComponent<SphereCollider>().isTrigger = true;
        if (pc.plusAmmoAndHealth.GetComponent<ForPlus>() == null) pc.plusAmmoAndHealth.AddComponent<ForPlus>();

        // The balloon carts' gas tank: burning fire with its light, and a scorch mark that fades.
        GameObject fire = Prefab("PropFire", typeof(ParticleSystem), typeof(Light), typeof(ForFireLight));
        GameObject scorch = Prefab("Scorch", typeof(SpriteRenderer), typeof(AfterExplosion));
        Health tank = lc.cartWithBallon.GetComponent<ForCartMass>().ballon.GetComponent<Health>();
        tank.fire.Clear();
        tank.fire.Add(fire);
        tank.afterExplosion = scorch;

        // People's blood steps fade in ten seconds; their cart-wheel and body blood tracks.
        GameObject wheel = Prefab("WheelTrack", typeof(TrailRenderer), typeof(ForBloodTrack));
        GameObject bodyTrack = Prefab("BodyTrack", typeof(TrailRenderer), typeof(ForBloodTrack));
        wheel.GetComponent<ForBloodTrack>().speedColor = bodyTrack.GetComponent<ForBloodTrack>().speedColor = 0.1f;
        foreach (GameObject person in new[] { lc.man, lc.woman, lc.fatMan, lc.fatWoman })
        {
            BasePersonController bpc = person.GetComponent<BasePersonController>();
            bpc.wheel = bpc.wheel_green = wheel;
            bpc.bloodTrackBody = bpc.bloodTrackBody_green = bodyTrack;
            bpc.bloodStep.GetComponent<ForBloodStep>().speedColor = bpc.bloodStepGreen.GetComponent<ForBloodStep>().speedColor = 0.1f;
        }
    }
}
