/*
 * Update links the owner's shoot state to the weapon. It starts a reload when the magazine is
 * empty and spare rounds remain, and it updates the animator only when the shoot state changes. It
 * fires at most once per fireRate. Awake finds the owner on the parent, and Update and Fire check
 * for a PlayerController, then a BasePersonController, then a WildPerson. isReload is set here,
 * and the player's Reload clears it when done. Fire spends a round, then launches a rocket or
 * casts one ray and damages the nearest recognised owner above the collider it hits.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A weapon held by the player or by an armed shopper: a holder child of its owner (child i for
/// weapons[i]). While the owner's isWeaponShoot is on it fires one round every fireRate seconds
/// along the aim (the player's mainAim, a shopper's target) and hurts what the ray meets (a holder
/// with a rocket prefab, the Launcher, spawns the rocket facing the aim instead); an empty
/// magazine is refilled from allAmmo after reloadTime, by the player's "Reload" here or by the
/// shopper's own Reload.
/// </summary>
public class Shooting : MonoBehaviour
{
    public Sprite weaponSprite;
    public Sprite weaponSpriteNext;
    public Sprite ammo;
    public int weapon_number;
    public int ammoInWeapon;
    public int curAmmo;
    public int allAmmo;
    public int SellingAmmo;
    public int countBuyingAmmo;
    public string animNameProc;
    public string animNameStart;
    public Animator animator;
    public GameObject startLaserPositin;
    [HideInInspector]
    public bool isReload;
    public float damage = 25f;
    public float fireRate = 0.2f;
    public float reloadTime = 1.5f;
    /// <summary>
    /// Fire uses range as the ray's length; a target beyond it is not hit.
    /// </summary>
    public float range = 50f;
    public GameObject rocket;

    private PlayerController player;
    private BasePersonController bot;
    private WildPerson wild;
    /// <summary>
    /// The last shoot value written to the animator, so Update can tell when it changes.
    /// </summary>
    private bool isShooting;
    private float timer;

    void Awake()
    {
        player = transform.parent.GetComponent<PlayerController>();
        bot = transform.parent.GetComponent<BasePersonController>();
        wild = transform.parent.GetComponent<WildPerson>();
        if (!animator) animator = transform.parent.GetComponent<Animator>();
        // Starting the timer at fireRate lets the first shot go out on the first frame that
        // shooting is on.
        timer = fireRate;
    }

    void Update()
    {
        // The isReload check keeps one reload from being started again on every frame while it
        // runs.
        if (curAmmo <= 0 && allAmmo > 0 && !isReload)
        {
            isReload = true;
            // The player's reload runs on this weapon. A shopper's reload is started by name on
            // its owner, with reloadTime as the argument.
            if (player) StartCoroutine("Reload");
            else if (bot) bot.StartCoroutine("Reload", reloadTime);
            else if (wild) wild.StartCoroutine("Reload", reloadTime);
        }
        // A dead bot or wild shopper never shoots, and a weapon with none of the three owners gets
        // false.
        bool shoot = player ? player.isWeaponShoot : bot ? bot.isWeaponShoot && bot.life > 0f : wild && wild.isWeaponShoot && wild.life > 0f;
        // Animator parameters are written only when shoot changes, so the start trigger fires once
        // per burst, not on every frame.
        if (shoot != isShooting)
        {
            isShooting = shoot;
            if (!string.IsNullOrEmpty(animNameProc)) animator.SetBool(animNameProc, shoot);
            if (shoot)
            {
                animator.SetInteger("Weapon_number", weapon_number);
                if (!string.IsNullOrEmpty(animNameStart)) animator.SetTrigger(animNameStart);
            }
        }
        // The timer keeps growing while idle, so the first shot after a pause goes out at once.
        timer += Time.deltaTime;
        if (shoot && !isReload && curAmmo > 0 && timer >= fireRate)
        {
            timer = 0f;
            Fire();
        }
    }

    IEnumerator Reload()
    {
        // Fills the red reload image from 0 to 1 over reloadTime, one step per frame; this path
        // expects a player owner.
        for (float t = 0f; t < reloadTime; t += Time.deltaTime)
        {
            player.reloadImageRed.fillAmount = t / reloadTime;
            yield return null;
        }
        // Loads whichever is smaller, the rounds missing or the rounds spare. With ammoInWeapon
        // 30, curAmmo 0 and allAmmo 12, all 12 go in and allAmmo becomes 0.
        int load = allAmmo < ammoInWeapon - curAmmo ? allAmmo : ammoInWeapon - curAmmo;
        curAmmo += load;
        allAmmo -= load;
        player.reloadImageRed.fillAmount = 1f;
        isReload = false;
    }

    void Fire()
    {
        // The round is spent before aiming, so a rocket or a ray that hits nothing still costs
        // ammo.
        curAmmo--;
        AudioSource sound = GetComponent<AudioSource>();
        if (sound) sound.Play();
        // A shopper with no target aims one unit along its own forward from the weapon.
        Vector3 aimAt = player ? player.mainAim.transform.position :
            bot ? (bot.target ? bot.target.transform.position : transform.position + bot.transform.forward) :
            (wild.target ? wild.target.transform.position : transform.position + wild.transform.forward);
        Vector3 direction = aimAt - transform.position;
        // Flattening the direction keeps shots level, whatever the heights of the weapon and the
        // aim.
        direction.y = 0f;
        if (rocket)
        {
            GameObjectPool.Spawn(rocket, transform.position, Quaternion.LookRotation(direction)).GetComponent<RocketFly>().whoShoot = transform.parent.gameObject;
            return;
        }
        RaycastHit hit;
        // An aim straight above or below the weapon leaves a zero direction after flattening, and
        // then no ray is cast.
        if (direction == Vector3.zero || !Physics.Raycast(new Ray(transform.position, direction), out hit, range)) return;

        GameObject shooter = transform.parent.gameObject;
        Transform t = hit.transform;
        // Climbs from the hit collider to the nearest ancestor with one of the five damageable
        // components, stopping at the root.
        while (t.parent && !t.GetComponent<BasePersonController>() && !t.GetComponent<WildPerson>() && !t.GetComponent<Zombie>() &&
               !t.GetComponent<PlayerController>() && !t.GetComponent<Health>())
        {
            t = t.parent;
        }
        // Keeps a shooter from hurting itself through its own colliders.
        if (t.gameObject == shooter) return;
        bool headShot = false;
        if (t.GetComponent<BasePersonController>())
        {
            BasePersonController person = t.GetComponent<BasePersonController>();
            // A target that is already dead takes no more damage and gets no blood effect.
            if (person.life <= 0f) return;
            // A hit on the person's head object counts as a head shot and deals double damage, so
            // with damage 25 it takes 50 life.
            headShot = person.isHeadShot = hit.transform.gameObject == person.head;
            person.life -= headShot ? damage * 2f : damage;
            // Only the first hit makes a shopper target the shooter; later hits leave its target
            // as it is.
            if (!person.isEnemyAttack)
            {
                person.setTarget(shooter);
                person.isEnemyAttack = true;
            }
            // The head bursts only when this shot is both the killing one and a head shot.
            if (person.life <= 0f && headShot) person.StartCoroutine("bloodExplosion", hit.transform.gameObject);
        }
        else if (t.GetComponent<WildPerson>())
        {
            WildPerson person = t.GetComponent<WildPerson>();
            if (person.life <= 0f) return;
            headShot = person.isHeadShot = hit.transform.gameObject == person.head;
            person.life -= headShot ? damage * 2f : damage;
            if (person.life <= 0f && headShot) person.StartCoroutine("bloodExplosion", hit.transform.gameObject);
        }
        else if (t.GetComponent<Zombie>())
        {
            Zombie zombie = t.GetComponent<Zombie>();
            if (zombie.health <= 0f) return;
            // Zombies take the same doubling; their limb damage below happens even on a non-lethal
            // shot.
            headShot = hit.transform.gameObject == zombie.head;
            zombie.health -= headShot ? damage * 2f : damage;
            // A leg or arm that is hit is shot off: its whole mesh gives way to the torn one.
            int leg = zombie.legs.IndexOf(hit.transform.gameObject), arm = zombie.arms.IndexOf(hit.transform.gameObject);
            if (leg >= 0 && leg < zombie.badLegs.Count) { zombie.legs[leg].SetActive(false); zombie.badLegs[leg].SetActive(true); }
            if (arm >= 0 && arm < zombie.badArms.Count) { zombie.arms[arm].SetActive(false); zombie.badArms[arm].SetActive(true); }
            if (zombie.health <= 0f && headShot)
            {
                zombie.deathInHead = true;
                zombie.StartCoroutine("bloodExplosion", hit.transform.gameObject);
            }
        }
        else if (t.GetComponent<PlayerController>())
        {
            PlayerController hero = t.GetComponent<PlayerController>();
            // The player takes plain damage with no head-shot doubling, and the health bar shows
            // the share that is left.
            hero.health -= damage;
            hero.heroHealth.GetComponent<UnityEngine.UI.Image>().fillAmount = hero.health / hero.allHealth;
        }
        else if (t.GetComponent<Health>())
        {
            // Health counts whole points, so 24.6 damage removes 25; the shooter is recorded with
            // it.
            t.GetComponent<Health>().health -= Mathf.RoundToInt(damage);
            t.GetComponent<Health>().whoShoot = shooter;
        }
    }
}
