/*
 * A pooled mine that arms itself 2 seconds after being enabled and blows up by itself 180 seconds
 * after that. While armed, it detonates early when an untagged or "Zombie"-tagged collider, or an
 * object named "Player", is within range. Detonation spawns a pooled explosion, scales its damage
 * by "GrenadeDamage", credits the player, and returns the mine to the pool.
 */
using UnityEngine;
using System.Collections;

public class ForMine : MonoBehaviour
{
	public GameObject explosion;
	public GameObject player;
	public bool isExploid;
	public GameObject afterExplosion;

	/// <summary>
	/// Example timeline: enabled at t=0, armed at t=2, self-detonates at t=182 unless a trigger
	/// stops this coroutine first.
	/// </summary>
	IEnumerator SetActiveMine()
	{
		yield return new WaitForSeconds(2);
		isExploid = true;
		yield return new WaitForSeconds(180);
		Explosion();
	}

	void OnEnable()
	{
		// Runs on every enable, so a mine reused from the pool restarts its arming delay.
		StartCoroutine ("SetActiveMine");
	}

	public void Explosion()
	{
		GameObject newExplosion = GameObjectPool.Spawn(explosion,transform.position, transform.rotation);
		float whatRotate = Random.Range(0f,360f);
		newExplosion.GetComponent<Explosion>().power = 10;
		// Example: a base damage of 40 with GrenadeDamage 1.5 rounds to 60. A missing key reads as
		// 0, which gives 0 damage.
		newExplosion.GetComponent<Explosion>().damage = Mathf.RoundToInt(newExplosion.GetComponent<Explosion>().damage * PlayerPrefs.GetFloat("GrenadeDamage"));
		newExplosion.GetComponent<Explosion>().whoShoot = player.gameObject;
		GameObjectPool.Unspawn (gameObject);
		// Reset so a reused mine starts unarmed until its next 2-second delay ends.
		isExploid = false;
	}


	void OnTriggerEnter(Collider col)
	{
		if(isExploid)
		{
			// Enter uses a 0.5 radius, while Stay uses 1.0. Stay also catches colliders that were
			// already inside before arming, since those get no new Enter event.
			if((col.CompareTag ("Untagged") || col.CompareTag ("Zombie")) & Vector3.Distance(col.transform.position, transform.position)<0.5f)
			{
				// Stops the 180-second fallback so the mine cannot explode a second time.
				StopCoroutine ("SetActiveMine");
				Explosion ();
			}
			else if(col.gameObject.name == "Player" & Vector3.Distance(col.transform.position, transform.position)<0.5f)
			{
				StopCoroutine ("SetActiveMine");
				Explosion ();
			}
		}
	}
	void OnTriggerStay(Collider col)
	{
		if(isExploid)
		{
			if((col.CompareTag ("Untagged") || col.CompareTag ("Zombie")) & Vector3.Distance(col.transform.position, transform.position)<1f)
			{
				StopCoroutine ("SetActiveMine");
				Explosion ();
			}
			else if(col.gameObject.name == "Player" & Vector3.Distance(col.transform.position, transform.position)<1f)
			{
				StopCoroutine ("SetActiveMine");
				Explosion ();
			}
		}
	}
}
