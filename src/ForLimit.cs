/*
 * Holds one public string, limit; Start and Update are empty.
 */
using UnityEngine;

public class ForLimit : MonoBehaviour {
	public string limit;
	void Start () {
	}
	
	void Update () {
	}
}
