/*
 * Range trigger for a turret. Enemy colliders are resolved to their parent person, while the
 * collider named Player is used directly. Each is flagged through inTargetList while inside. The
 * turret takes the first one found shooting while it has no target, and drops it again when that
 * object leaves.
 */
using UnityEngine;

public class ForDetectTarget : MonoBehaviour
{
    public ForTurret turret;

    void OnTriggerStay(Collider other)
    {
        if(other.tag == "Enemy")
        {
            other.transform.parent.GetComponent<BasePersonController>().inTargetList = true;
            // A target is assigned only while the turret has none, so the first shooter stays
            // targeted until it exits, even if others start shooting.
            if (other.transform.parent.GetComponent<BasePersonController>().isWeaponShoot == true && turret.target == null)
            {
                turret.target = other.transform.parent.gameObject;
            }            
        }
        else if(other.name == "Player")
        {
            other.transform.GetComponent<PlayerController>().inTargetList = true;
            if (other.transform.GetComponent<PlayerController>().isWeaponShoot == true && turret.target == null)
            {
                turret.target = other.transform.gameObject;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.tag == "Enemy")
        {
            other.transform.parent.GetComponent<BasePersonController>().inTargetList = false;
            if (other.transform.parent.gameObject == turret.target)
            {
                turret.target = null;
            }           
        }
        else if(other.name == "Player")
        {
            other.transform.GetComponent<PlayerController>().inTargetList = false;
            if(other.gameObject == turret.target)
            {
                turret.target = null;
            }
        }
    }
}
