/*
 * When a Player-tagged child collider not named Player enters, finds the PlayerController two
 * levels up and shows the emergency screen, unless it is already visible or the player is a
 * zombie.
 */
using UnityEngine;

public class ForEmergency : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && other.name != "Player" &&
           !other.transform.parent.parent.GetComponent<PlayerController>().backgroundShowEmergency.activeSelf &&
           !other.transform.parent.parent.GetComponent<PlayerController>().isZombie)
        {
            other.transform.parent.parent.GetComponent<PlayerController>().ShowingEmergency();
        }
    }
}
