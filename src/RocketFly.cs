/*
 * Moves a pooled rocket and turns it into a pooled explosion at its first hit. Start, or OnEnable
 * when the rocket is reused, pushes it forward with a force of 4000 and schedules its return to
 * the pool after 10 s. Each frame, Update casts a 1-unit ray and explodes on certain tags, and any
 * collision explodes it as well. A rocket fired by an object named "Player" also explodes as soon
 * as it leaves the camera view. Every explosion receives whoShoot and a damage scaled by the saved
 * "GrenadeDamage" factor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RocketFly : MonoBehaviour {

    public GameObject explosion;
    public GameObject afterExplosion;
    /// <summary>
    /// Length of the look-ahead ray, in world units.
    /// </summary>
    private float range = 1f;

    Ray shootRay;
    RaycastHit shootHit;
    float rangeX;
    float rangeY;
    float enemyDist;
    /// <summary>
    /// The shooter, passed on to every explosion. Its name decides the off-screen rule, and when it
    /// is unset that rule is skipped.
    /// </summary>
    public GameObject whoShoot;
    float speed = 14;
    Rigidbody rBody;
    void Start()
    {
        rBody = transform.GetComponent<Rigidbody>();
        // A single AddForce with the default ForceMode, applied once at launch rather than every
        // frame.
        rBody.AddForce(transform.forward * 4000);
        StartCoroutine("deleteRocket");
    }
    /// <summary>
    /// A rocket back from the pool (Start ran on its first spawn) is launched again from rest.
    /// </summary>
    void OnEnable()
    {
        // On the first activation, OnEnable runs before Start while rBody is still null, so Start
        // does that launch. Only later activations pass this check.
        if (rBody)
        {
            // Velocity is zeroed so speed left over from the previous flight does not add to the
            // new push.
            rBody.velocity = Vector3.zero;
            rBody.AddForce(transform.forward * 4000);
            // Coroutines stop when the object is deactivated, so each activation needs its own 10
            // s timer.
            StartCoroutine("deleteRocket");
        }
    }
    IEnumerator deleteRocket()
    {
        yield return new WaitForSeconds(10);
        GameObjectPool.Unspawn(gameObject); 
    }
    /// <summary>
    /// Returns obj, not the rocket, to the pool 30 s after starting.
    /// </summary>
    IEnumerator DeleteHeadParts(GameObject obj)
    {
        yield return new WaitForSeconds(30);
        GameObjectPool.Unspawn(obj);
    }
    void Update()
    {
        shootRay.origin = transform.position;
        // The ray always points along world -Z, whichever way the rocket faces.
        shootRay.direction =-Vector3.forward;

        // Viewport coordinates run from 0 to 1 across the camera view. x = 1.03 or y = -0.2 lies
        // outside, and exactly 0 or 1 also counts as outside.
        rangeX = Camera.main.WorldToViewportPoint(transform.position).x;
        rangeY = Camera.main.WorldToViewportPoint(transform.position).y;
        // shootHit still holds the previous frame's hit at this point, because the raycast comes
        // later in this method.
        Debug.DrawLine(transform.position, shootHit.point, Color.green);
        if (whoShoot)
        {
            if (whoShoot.name == "Player" & (rangeX >= 1 || rangeX <= 0 || rangeY >= 1 || rangeY <= 0))//если рокет за картинкой, но Игрок выстрелил - он "взрывается"
            {
                GameObject go = GameObjectPool.Spawn(explosion, transform.position, transform.rotation);
                go.GetComponent<Explosion>().whoShoot = this.whoShoot;
                // PlayerPrefs.GetFloat returns 0 when "GrenadeDamage" was never saved, and the
                // rounded damage is then 0. With a factor of 1.5, a damage of 40 becomes 60.
                go.GetComponent<Explosion>().damage = Mathf.RoundToInt(go.GetComponent<Explosion>().damage * PlayerPrefs.GetFloat("GrenadeDamage"));
                GameObjectPool.Unspawn(gameObject);
                // return skips the raycast for a rocket that has already gone back to the pool.
                return;
            }
        }
        if (Physics.Raycast(shootRay, out shootHit, range))// если что-то оказалось на пути рокета - взрываем объект впереди рокета
        {

            // Only these four tags trigger the ray explosion; hits on any other tag leave the
            // rocket flying.
            if (shootHit.transform.tag == "Concrete")// если кирпичные стены
            {
                float randRot = Random.Range(0f, 360f);
                // A Concrete hit also leaves an afterExplosion object, turned a random 0 to 360
                // degrees about Z. Every spawn point is shifted from the hit by +0.1 x, +0.1 y and
                // -0.1 z, so a hit at (2, 1, 5) places it at (2.1, 1.1, 4.9).
                GameObjectPool.Spawn(afterExplosion, new Vector3(shootHit.point.x + 0.1f, shootHit.point.y + 0.1f, shootHit.point.z - 0.1f), Quaternion.Euler(0, 0, randRot));
                GameObject explForHeard = GameObjectPool.Spawn(explosion, new Vector3(shootHit.point.x + 0.1f, shootHit.point.y + 0.1f, shootHit.point.z - 0.1f), shootHit.transform.rotation);
                explForHeard.GetComponent<Explosion>().whoShoot = this.whoShoot;
                explForHeard.GetComponent<Explosion>().damage = Mathf.RoundToInt(explForHeard.GetComponent<Explosion>().damage * PlayerPrefs.GetFloat("GrenadeDamage"));
                GameObjectPool.Unspawn(gameObject);
            }
            else if (shootHit.transform.tag == "MetalItem")
            {
                GameObject explForMetalItem = GameObjectPool.Spawn(explosion, new Vector3(shootHit.point.x + 0.1f, shootHit.point.y + 0.1f, shootHit.point.z - 0.1f), shootHit.transform.rotation);
                explForMetalItem.GetComponent<Explosion>().whoShoot = this.whoShoot;
                explForMetalItem.GetComponent<Explosion>().damage = Mathf.RoundToInt(explForMetalItem.GetComponent<Explosion>().damage * PlayerPrefs.GetFloat("GrenadeDamage"));
                GameObjectPool.Unspawn(gameObject);
            }
            else if (shootHit.transform.tag == "ItemForExplosion")
            {
                GameObject explForMetalItem = GameObjectPool.Spawn(explosion, new Vector3(shootHit.point.x + 0.1f, shootHit.point.y + 0.1f, shootHit.point.z - 0.1f), shootHit.transform.rotation);
                explForMetalItem.GetComponent<Explosion>().whoShoot = this.whoShoot;
                explForMetalItem.GetComponent<Explosion>().damage = Mathf.RoundToInt(explForMetalItem.GetComponent<Explosion>().damage * PlayerPrefs.GetFloat("GrenadeDamage"));
                GameObjectPool.Unspawn(gameObject);
            }
            else if (shootHit.transform.tag == "Enemy" && !shootHit.transform.parent.GetComponent<BasePersonController>().isExploid)
            {
                // Reached only when the hit collider's parent carries a BasePersonController whose
                // isExploid is false. If isExploid is already true, the rocket passes on without
                // exploding.
                GameObject explForEnemy = GameObjectPool.Spawn(explosion, new Vector3(shootHit.point.x + 0.1f, shootHit.point.y + 0.1f, shootHit.point.z - 0.1f), shootHit.transform.rotation);
                    explForEnemy.GetComponent<Explosion>().whoShoot = this.whoShoot;
                    explForEnemy.GetComponent<Explosion>().damage = Mathf.RoundToInt(explForEnemy.GetComponent<Explosion>().damage * PlayerPrefs.GetFloat("GrenadeDamage"));
                GameObjectPool.Unspawn(gameObject);

            }
        }
    }
    void OnCollisionEnter(Collision other)//если что-то бахнуть думьс задоставало - бахаем
    {
        ContactPoint contact = other.contacts[0];
        // The explosion is turned so its up axis matches the surface normal at the first contact
        // point.
        Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
        Vector3 pos = contact.point;
        GameObject explFloor = GameObjectPool.Spawn(explosion, new Vector3(pos.x + 0.1f, pos.y + 0.1f, pos.z - 0.1f), rot);
        explFloor.GetComponent<Explosion>().whoShoot = this.whoShoot;
        explFloor.GetComponent<Explosion>().damage = Mathf.RoundToInt(explFloor.GetComponent<Explosion>().damage * PlayerPrefs.GetFloat("GrenadeDamage"));
        GameObjectPool.Unspawn(gameObject);

    }
    void OnCollisionStay(Collision other)//если что-то бахнуть думьс задоставало - бахаем
    {
        // Unlike OnCollisionEnter, this places the explosion at the last ray hit stored in
        // shootHit, not at the collision contact.
        GameObject explFloor = GameObjectPool.Spawn(explosion, new Vector3(shootHit.point.x + 0.1f, shootHit.point.y + 0.1f, shootHit.point.z - 0.1f), shootHit.transform.rotation);
        explFloor.GetComponent<Explosion>().whoShoot = this.whoShoot;
        explFloor.GetComponent<Explosion>().damage = Mathf.RoundToInt(explFloor.GetComponent<Explosion>().damage * PlayerPrefs.GetFloat("GrenadeDamage"));
        GameObjectPool.Unspawn(gameObject);
    }
}
