/*
 * Destroys this object once its health reaches zero or below, spawning a random fire effect, an
 * explosion credited to the shooter, and a ground mark from pools. When the parent is a cart
 * flagged to explode, its balloon is detached and the cart is destroyed as well.
 */
using UnityEngine;
using System.Collections.Generic;

public class Health : MonoBehaviour {

    public GameObject explosion;
    public GameObject afterExplosion;
    public int health;
    public GameObject whoShoot;
    /// <summary>
    /// Needs at least one entry, since a random index is taken from it on death.
    /// </summary>
    public List<GameObject> fire = new List<GameObject>();

	void Start () {
        
	}
	
	void Update () {
        if (health <= 0)
        {
            GameObjectPool.Spawn(fire[Random.Range(0, fire.Count)], new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z),
    Quaternion.Euler(270, 0, 0));

            GameObject newExplosion = GameObjectPool.Spawn(explosion, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z),
            this.transform.rotation);
            if (whoShoot)
            {
                newExplosion.GetComponent<Explosion>().whoShoot = whoShoot.gameObject;
            }
       

            // Y is fixed at 0.1 so the mark sits just above the ground, whatever the object's
            // height.
            GameObjectPool.Spawn(afterExplosion, new Vector3(this.transform.position.x, 0.1f, this.transform.position.z),
            Quaternion.Euler(90, 0, 0));
            Destroy(this.gameObject);
            // Destroy is deferred to the end of the frame, so the parent is still reachable here.
            if (transform.parent != null && transform.parent.tag == "Cart" && transform.parent.GetComponent<ForCartMass>().isExploid)
            {
                GameObject cart = transform.parent.gameObject;
                GameObject balloon = transform.parent.GetComponent<ForCartMass>().ballon;
                // The balloon is unparented first so that destroying the cart does not take it
                // along.
                balloon.transform.parent = null;
                Destroy(cart);
            }
        }
	}
}
