/*
 * Exit trigger for the collider named Player. While countToZombie is under 10, a normal player
 * leaves through isExitGame and a zombie is turned back through IamNoZombie. At 10 or more,
 * WillBeZombieOpen is called instead.
 */
using UnityEngine;

public class ForExitGame : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if(other.name == "Player")
        {
            if (other.GetComponent<PlayerController>().countToZombie < 10)
            {
                if (!other.GetComponent<PlayerController>().isZombie)
                {
                    other.GetComponent<PlayerController>().isExitGame();
                }
                else
                {
                    other.GetComponent<PlayerController>().IamNoZombie();
                }
            }
            else
            {
                other.GetComponent<PlayerController>().WillBeZombieOpen();
            }
            
        }
    }
}
