using UnityEngine;

/// <summary>
/// Handles a cart that a player or bot can carry. DropCart detaches it from the carrier and puts
/// the carrier's weapon visuals and UI back. It then throws the cart with a random up or down
/// force, updates the ForLearning arrow state and turns off the cart's box detector. Update
/// disables this component once the rigidbody stops, which also frees its rotation.
/// </summary>
public class ForCart : MonoBehaviour
{
    private Rigidbody rb;
    public ForLearning arrow;
    public GameObject aura;

	void Start ()
    {
        rb = GetComponent<Rigidbody>();
        // The aura is always the cart's last child.
        aura = transform.GetChild(transform.childCount - 1).gameObject;
	}

    public void DropCart()
    {
        transform.GetComponent<AudioSource>().Stop();
        if (transform.parent)
        {
            // The carrier is the grandparent. Its tag decides whether the player's UI or a bot's
            // weapon gets restored.
            if (transform.parent.parent.CompareTag("Player"))
            {
                PlayerController player = transform.parent.parent.GetComponent<PlayerController>();
                // The PlayerController is fetched before unparenting, because afterwards the
                // carrier can no longer be reached through the parent chain.
                transform.parent = null;
                player.handGunCopy.SetActive(false);
                player.aimTexture.SetActive(true);
                player.forRainbow.GetComponent<UnityEngine.UI.Button>().interactable = false;
                player.buttonTakeItem.SetActive(false);
                player.buttonTakeItemsFromCart.SetActive(false);
                player.rainbowFull.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
                // The active weapon gets its line and mesh renderers back and becomes the player's
                // laser, with child 1 as the laser start. The silencer mesh on child 1 is re-shown
                // for every weapon while the "Silencer" pref is "yes".
                for (int i = 0; i < player.weapons.Count; i++)
                {
                    if (player.weapons[i].activeSelf)
                    {
                        player.weapons[i].GetComponent<LineRenderer>().enabled = true;
                        player.weapons[i].GetComponent<MeshRenderer>().enabled = true;
                        player.laser = player.weapons[i].GetComponent<LineRenderer>();
                        player.laserStart = player.weapons[i].transform.GetChild(1).gameObject;
                    }
                    if (PlayerPrefs.GetString("Silencer") == "yes")
                    {
                        if (player.weapons[i].transform.GetChild(1).GetComponent<MeshRenderer>())
                        {
                            player.weapons[i].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = true;
                        }
                    }
                }
            }
            else if (transform.parent.parent.CompareTag("Untagged"))
            {
                BasePersonController botScript = transform.parent.parent.GetComponent<BasePersonController>();
                // For a bot, only the first active weapon found has its mesh shown again.
                for (int i = 0; i < botScript.weapons.Count; i++)
                {
                    if (botScript.weapons[i].activeSelf)
                    {
                        botScript.weapons[i].GetComponent<MeshRenderer>().enabled = true;
                        break;
                    }
                }
            }
        }
        transform.GetComponent<Rigidbody>().isKinematic = false;
        transform.GetComponent<Rigidbody>().useGravity = true;
        // The integer Random.Range excludes its upper bound, so rand is 0 or 1. Exactly one
        // 700-unit push runs, along -up or +up.
        int rand = Random.Range(0, 2);
        if (rand == 0)
        {
            transform.GetComponent<Rigidbody>().AddForce((-transform.up) * 700, ForceMode.Force);
        }
        if (rand == 1)
        {
            transform.GetComponent<Rigidbody>().AddForce((transform.up) * 700, ForceMode.Force);
        }
        transform.parent = null;
        // Both operands of & are evaluated. The block only runs while the "FirstGame" pref is not
        // "no" and an arrow is assigned.
        if (PlayerPrefs.GetString("FirstGame") != "no" & arrow)
        {
            if (arrow.cart.gameObject == transform.gameObject)
            {
                // If the arrow was on a box or a cass, it moves to this cart and the cart's aura
                // starts. The box's last-child particles are stopped either way.
                if (arrow.isBox || arrow.isCass)
                {
                    aura.GetComponent<ParticleSystem>().Play();
                }
                if (arrow.box)
                {
                    arrow.box.transform.GetChild(arrow.box.transform.childCount - 1).GetComponent<ParticleSystem>().Stop();
                }
                if (arrow.isBox || arrow.isCass)
                {
                    arrow.isCart = true;
                }
                arrow.isBox = false;
                arrow.isCass = false;
            }
        }
        // The detector object under forGetOutBoxes is turned off so a loose cart stops collecting
        // boxes.
        transform.GetComponent<ForCartMass>().forGetOutBoxes.GetComponent<ForDetectBoxes>().enabled = false;
        transform.GetComponent<ForCartMass>().forGetOutBoxes.GetComponent<SphereCollider>().enabled = false;
    }

    void Update ()
    {
        // The velocity must be exactly zero. After this, Update no longer runs, but DropCart can
        // still be called.
        if (rb.velocity == Vector3.zero)
        {
            this.enabled = false;
            transform.GetComponent<Rigidbody>().freezeRotation = false;
        }
	}
}
