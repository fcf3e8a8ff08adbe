/*
 * Picks an aim target for the player when a tagged object enters this trigger volume, and drops it
 * when one leaves. It writes directly into the parent PlayerController: on entry it sets autoAim,
 * target and the saved joystick inputs. On exit, or when the collider is found disabled, it clears
 * them, calls SetAim and returns mainAim to startAimPosition. Targeting only runs while the
 * AutoAim preference is "yes".
 */
using UnityEngine;

public class AutoAim : MonoBehaviour
{
    PlayerController player;
    MeshCollider col;

    void Awake()
    {
        // Expects to sit under the object carrying PlayerController; without a parent this throws.
        player = transform.parent.gameObject.GetComponent<PlayerController>();
        col = transform.GetComponent<MeshCollider>();
    }

    void OnTriggerEnter(Collider other)
    {
        // Only a player whose brain is null gets a target; exits are not gated this way.
        if(player.brain == null)
        {
            if (other.CompareTag("Enemy"))
            {
                // This reduces to !isAction || target == null, so a stick held with a target
                // already set blocks retargeting.
                if (PlayerPrefs.GetString("AutoAim") == "yes" && (!player.joystick_right.isAction || player.joystick_right.isAction && player.target == null))
                {
                    player.autoAim = true;
                    player.startPositionRightJoystick = player.joystick_right.JoystickInput;
                    player.startPositionLeftJoystick = player.joystick_left.JoystickInput;
                    // The collider hit is a child, so its parent becomes the target; balloons
                    // below are targeted directly.
                    player.target = other.transform.parent.gameObject;
                }
            }

            else if (other.CompareTag("GasBallon"))
            {
                if (PlayerPrefs.GetString("AutoAim") == "yes" && (!player.joystick_right.isAction || player.joystick_right.isAction && player.target == null))
                {
                    player.autoAim = true;
                    player.startPositionRightJoystick = player.joystick_right.JoystickInput;
                    player.startPositionLeftJoystick = player.joystick_left.JoystickInput;
                    player.target = other.gameObject;
                }
            }


            else if (other.CompareTag("Zombie") && !player.isZombie)
            {
                if (PlayerPrefs.GetString("AutoAim") == "yes" && (!player.joystick_right.isAction || player.joystick_right.isAction && player.target == null))
                {
                    player.autoAim = true;
                    player.startPositionRightJoystick = player.joystick_right.JoystickInput;
                    player.startPositionLeftJoystick = player.joystick_left.JoystickInput;
                    player.target = other.transform.parent.gameObject;
                }
            }
        }        
    }

    /// <summary>
    /// Restores the untargeted state in any frame where the collider is found disabled, then
    /// re-enables it.
    /// </summary>
    void Update()
    {
        if(!col.enabled)
        {
            player.autoAim = false;
            player.target = null;
            player.SetAim();
            player.mainAim.transform.localPosition = player.startAimPosition;
            col.enabled = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Any tagged object leaving clears the target, even if it is not the current one, unless
        // the right stick is in use.
        if (other.CompareTag("Enemy"))
        {
            if (PlayerPrefs.GetString("AutoAim") == "yes" && !player.joystick_right.isAction)
            {
                player.autoAim = false;
                player.target = null;
                player.SetAim();
                player.mainAim.transform.localPosition = player.startAimPosition;
                // Cycling the collider off and on resets its trigger contacts, so an object still
                // inside can enter again and be picked.
                col.enabled = false;
                col.enabled = true;
            }
        }

        else if (other.CompareTag("GasBallon"))
        {
            if (PlayerPrefs.GetString("AutoAim") == "yes" && !player.joystick_right.isAction)
            {
                player.autoAim = false;
                player.target = null;
                player.SetAim();
                player.mainAim.transform.localPosition = player.startAimPosition;
                col.enabled = false;
                col.enabled = true;
            }
        }

        else if(other.CompareTag("Zombie") && !player.isZombie)
        {
            if (PlayerPrefs.GetString("AutoAim") == "yes" && !player.joystick_right.isAction)
            {
                player.autoAim = false;
                player.target = null;
                player.SetAim();
                player.mainAim.transform.localPosition = player.startAimPosition;
                col.enabled = false;
                col.enabled = true;
            }
        }
    }
}
