using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The blast of a grenade, mine, rocket or explosive prop. Callers set power, damage and whoShoot
/// right after GameObjectPool.Spawn; the blast acts on what its trigger touches in the physics
/// steps after that, once per body, and goes back to the pool after lifeTime seconds, its damage
/// and power back at their base values (callers multiply damage in place).
/// </summary>
public class Explosion : MonoBehaviour
{
    public float power;
    public int damage;
    [HideInInspector]
    public GameObject whoShoot;
    public float lifeTime = 0.5f;

    private int baseDamage;
    private float basePower;
    private List<Component> touched = new List<Component>();

    void Awake()
    {
        baseDamage = damage;
        basePower = power;
    }

    void OnEnable()
    {
        touched.Clear();
        StartCoroutine("BackToPool");
    }

    void OnDisable()
    {
        damage = baseDamage;
        power = basePower;
    }

    IEnumerator BackToPool()
    {
        yield return new WaitForSeconds(lifeTime);
        GameObjectPool.Unspawn(gameObject);
    }

    static T Owner<T>(Transform t) where T : Component
    {
        for (; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null) return found;
        }
        return null;
    }

    void OnTriggerEnter(Collider other)
    {
        // A prop's own Health first: a tank in a pushed cart takes the blast, not its pusher.
        Component body = (Component)other.GetComponent<Health>() ?? (Component)Owner<PlayerController>(other.transform) ?? (Component)Owner<BasePersonController>(other.transform) ??
            (Component)Owner<WildPerson>(other.transform) ?? (Component)Owner<Zombie>(other.transform) ?? Owner<Health>(other.transform);
        if (body == null || touched.Contains(body)) return;
        touched.Add(body);
        Vector3 push = body.transform.position - transform.position;
        push = new Vector3(push.x, 0f, push.z).normalized * power + Vector3.up * power / 2f;

        if (body is Health prop)
        {
            prop.health -= damage;
            prop.whoShoot = whoShoot;
        }
        else if (body is Zombie zombie)
        {
            zombie.health -= damage;
            KnockDown(zombie.gameObject, push);
            zombie.isExploid = true;
            if (zombie.health > 0f) zombie.StartCoroutine("GetUp", zombie.gameObject);
            else zombie.StartCoroutine("bloodExplosion", zombie.body);
        }
        else if (body is BasePersonController person)
        {
            person.life -= damage;
            KnockDown(person.gameObject, push);
            person.isExploid = person.isOnBack = person.getDawn = true;
            person.isWeaponShoot = false;
            HideWeapons(person.gameObject, person.weapons);
            if (person.life > 0f)
            {
                person.enabled = false;
                person.StartCoroutine("GetUp", person.gameObject);
            }
            else person.StartCoroutine("bloodExplosion", person.body);
        }
        else if (body is WildPerson wild)
        {
            wild.life -= damage;
            KnockDown(wild.gameObject, push);
            wild.isExploid = wild.isOnBack = wild.getDawn = true;
            wild.isWeaponShoot = false;
            HideWeapons(wild.gameObject, wild.weapons);
            if (wild.life > 0f)
            {
                wild.enabled = false;
                wild.StartCoroutine("GetUp", wild.gameObject);
            }
            else wild.StartCoroutine("bloodExplosion", wild.body);
        }
        else if (body is PlayerController player && !player.isExploid && !player.isZombie)
        {
            // The hero falls as when he turns (IamZombie) and WakeUpHero puts him back on his feet.
            player.health -= damage;
            player.heroHealth.GetComponent<UnityEngine.UI.Image>().fillAmount = player.health / player.allHealth;
            if (player.health <= 0f) return;
            if (player.isCart) player.DropCart();
            player.isExploid = true;
            player.GetComponent<Sample>().enabled = false;
            for (int i = 0; i < player.weapons.Count; i++) player.transform.GetChild(i).GetComponent<Shooting>().enabled = false;
            player.personParts[0].GetComponent<CapsuleCollider>().enabled = false;
            player.GetComponent<BoxCollider>().isTrigger = false;
            player.joystick.raycastTarget = false;
            KnockDown(player.gameObject, push);
            player.StartCoroutine("WakeUpHero", player.personParts[0]);
        }
    }

    // Down on the back: agent and limb colliders off, the body handed to physics and pushed away.
    static void KnockDown(GameObject who, Vector3 push)
    {
        who.GetComponent<NavMeshAgent>().enabled = false;
        who.GetComponent<Animator>().SetBool("isWalk", false);
        Rigidbody rigidbody = who.GetComponent<Rigidbody>();
        rigidbody.isKinematic = false;
        rigidbody.useGravity = true;
        rigidbody.AddForce(push, ForceMode.Impulse);
        if (who.GetComponent<PlayerController>()) return;
        for (int i = 0; i < who.transform.childCount; i++)
        {
            CapsuleCollider limb = who.transform.GetChild(i).GetComponent<CapsuleCollider>();
            if (limb) limb.enabled = false;
        }
    }

    // The guns in hand stay; their holders (child i for weapons[i]) come back with GetUp.
    static void HideWeapons(GameObject who, List<GameObject> weapons)
    {
        for (int i = 0; i < weapons.Count; i++)
            if (weapons[i].activeSelf) who.transform.GetChild(i).gameObject.SetActive(false);
    }
}
