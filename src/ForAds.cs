/*
 * A player-tagged collider not named Player triggers an ad on the controller two parents up,
 * unless ads already show or that controller is a zombie.
 */
using UnityEngine;


public class ForAds : MonoBehaviour {
	
	void OnTriggerEnter (Collider other){
		if (other.tag == "Player" & other.name != "Player" &&
		    !other.transform.parent.parent.GetComponent<PlayerController> ().backgroundShowAds.activeSelf &
		    !other.transform.parent.parent.GetComponent<PlayerController> ().isZombie)
			other.transform.parent.parent.GetComponent<PlayerController> ().ShowingAds ();
	}
}
