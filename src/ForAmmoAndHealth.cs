/*
 * Makes a pickup bob between min and max local height and returns its parent to the pool 30
 * seconds after each enable.
 */
using UnityEngine;
using System.Collections;

public class ForAmmoAndHealth : MonoBehaviour {
	public int money;
	public float max = 1f;
	public float min = 0.5f;
	private bool isUp = true;
	public float speed = 1f;

	void OnEnable () {
		StartCoroutine ("DestroyObject");
	}

	IEnumerator DestroyObject () {
		yield return new WaitForSeconds (30f);
		GameObjectPool.Unspawn(transform.parent.gameObject);
	}

	void Update () {
		// Rising stops once y reaches max and falling stops once it reaches min; the checks run in
		// order, so one frame can both step and flip direction.
		if(transform.localPosition.y < max & isUp == true)
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + Time.deltaTime * speed, transform.localPosition.z);
		if (transform.localPosition.y >= max)
			isUp = false;
		if (transform.localPosition.y > min & isUp == false)
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - Time.deltaTime * speed, transform.localPosition.z);
		if (transform.localPosition.y <= min)
			isUp = true;
	}
}
