/*
 * Removes its object at start once the FirstGame preference reads no.
 */
using System.CodeDom;
using UnityEngine;

public class DestroyObject : MonoBehaviour {

	void Start () {
		if(PlayerPrefs.GetString("FirstGame") == "no")
		Destroy(gameObject);
	}
	
	void Update () {
		
	}
}
