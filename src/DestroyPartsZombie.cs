/*
 * Destroys its object thirty seconds after Start, using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class DestroyPartsZombie : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {        
        StartCoroutine("DestroyParts");
	}

    IEnumerator DestroyParts()
    {
        yield return new WaitForSeconds(30);
        Destroy(gameObject);
    }

}
