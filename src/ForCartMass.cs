using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tracks a cart's cargo and ground behaviour. While parented, it holds the cart at a fixed hand
/// offset and registers the cart on a carrying bot. When the cart is not parented and is hit by a
/// Player or an Enemy, it plays a touch sound. Each frame it picks a physic material from the
/// cart's rounded tilt, and when x is 0 or 90 it has a random chance to spill all carried boxes at
/// the drop points under forGetOutBoxes. Setting IsBloodTrack records a start position. Once the
/// cart or its carrier has moved far enough from it, the first child under each wheel is detached.
/// </summary>
public class ForCartMass : MonoBehaviour
{
    /// <summary>
    /// The children of forGetOutBoxes are the drop points. The same object carries the
    /// ForDetectBoxes and SphereCollider that ForCart switches off.
    /// </summary>
    public GameObject forGetOutBoxes;
    public int startMass = 50;
    public int maxMassAfterUpdate = 120;
    public int maxMass = 50;
    public PhysicMaterial mat;
    public PhysicMaterial matDrop;
    private Rigidbody rb;
    public GameObject forWheel1;
    public GameObject forWheel2;
    public bool IsBloodTrack;
    private BoxCollider boxCol;
    /// <summary>
    /// getUpedItems holds the boxes currently in the cart. forDroppedItems holds the drop points
    /// not yet used in the current spill.
    /// </summary>
    public List<GameObject> getUpedItems = new List<GameObject>();
    public List<GameObject> veryBigItemsInCart = new List<GameObject>();
    public List<GameObject> bigItemsInCart = new List<GameObject>();
    public List<GameObject> mediumItemsInCart = new List<GameObject>();
    public List<GameObject> smallItemsInCart = new List<GameObject>();
    public List<GameObject> verySmallItemsInCart = new List<GameObject>();
    public List<GameObject> forDroppedItems = new List<GameObject>();
    /// <summary>
    /// A zero vector means no blood track is being measured. A track that starts exactly at the
    /// world origin therefore counts as none.
    /// </summary>
    private Vector3 startPosition = new Vector3(0f, 0f, 0f);
    public bool isImportant;
    public bool isExploid;
    public GameObject ballon;
    private Vector3 posInArms = new Vector3(0, 2.7f, 0);
    public List<AudioClip> trolleyTouch = new List<AudioClip>();
    public List<AudioClip> trolleyMove = new List<AudioClip>();

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        boxCol = transform.GetComponent<BoxCollider>();
    }

    void DropBoxes()
    {
        // The drop-point count is read before the loop, so the pool can be rebuilt afterwards from
        // the same children.
        int pointCount = forGetOutBoxes.transform.childCount;
        for (int i = 0; i < getUpedItems.Count; i++)
        {
            // Each box takes a random remaining point, and that point is removed below, so no two
            // boxes share one. This needs at least as many points in forDroppedItems as there are
            // boxes in getUpedItems.
            int rand = Random.Range(0, forDroppedItems.Count);
            // Only the point's x and z are used. The box is placed at y 0.
            getUpedItems[i].transform.position = new Vector3(forDroppedItems[rand].transform.position.x, 0, forDroppedItems[rand].transform.position.z);
            getUpedItems[i].GetComponent<BoxCollider>().enabled = true;
            getUpedItems[i].transform.GetChild(0).gameObject.SetActive(true);
            // A 70 sale box gets particle size 2 right away, which matches what ForBox uses for a
            // loose box.
            if (getUpedItems[i].GetComponent<ForBox>().saleOff == 70)
            {
                getUpedItems[i].transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 2;
            }
            // The box is made a standalone "Box" again. Its collider, first child and
            // NavMeshObstacle are turned back on, and the rotation stored by ForBox is restored.
            getUpedItems[i].tag = "Box";
            getUpedItems[i].transform.parent = null;
            getUpedItems[i].GetComponent<UnityEngine.AI.NavMeshObstacle>().enabled = true;
            getUpedItems[i].transform.rotation = getUpedItems[i].GetComponent<ForBox>().rot;
            forDroppedItems.Remove(forDroppedItems[rand].gameObject);
        }
        // After the spill the capacity returns to startMass, and the point pool is refilled in
        // child order for the next spill.
        maxMass = startMass;
        getUpedItems.Clear();
        forDroppedItems.Clear();
        for (int i = 0; i < pointCount; i++)
        {
            forDroppedItems.Add(forGetOutBoxes.transform.GetChild(i).gameObject);
        }
        // The five size lists hold in-cart display meshes. All of them are hidden once the real
        // boxes are out.
        for (int i = 0; i < verySmallItemsInCart.Count; i++)
        {
            MeshRenderer mesh = verySmallItemsInCart[i].GetComponent<MeshRenderer>();
            if (mesh.enabled)
            {
                mesh.enabled = false;
            }
        }
        for (int i = 0; i < smallItemsInCart.Count; i++)
        {
            MeshRenderer mesh = smallItemsInCart[i].GetComponent<MeshRenderer>();
            if (mesh.enabled)
            {
                mesh.enabled = false;
            }
        }
        for (int i = 0; i < mediumItemsInCart.Count; i++)
        {
            MeshRenderer mesh = mediumItemsInCart[i].GetComponent<MeshRenderer>();
            if (mesh.enabled)
            {
                mesh.enabled = false;
            }
        }
        for (int i = 0; i < bigItemsInCart.Count; i++)
        {
            MeshRenderer mesh = bigItemsInCart[i].GetComponent<MeshRenderer>();
            if (mesh.enabled)
            {
                mesh.enabled = false;
            }
        }
        for (int i = 0; i < veryBigItemsInCart.Count; i++)
        {
            MeshRenderer mesh = veryBigItemsInCart[i].GetComponent<MeshRenderer>();
            if (mesh.enabled)
            {
                mesh.enabled = false;
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        // The sound only plays for a loose cart. Both tag checks and the parent test are evaluated
        // because & is used.
        if ((other.transform.CompareTag("Player") || other.transform.CompareTag("Enemy")) & transform.parent == null)
        {
            if (!transform.GetComponent<AudioSource>().isPlaying)
            {
                // The index is 0 or 1, so trolleyTouch needs at least two clips.
                transform.GetComponent<AudioSource>().clip = trolleyTouch[Random.Range(0, 2)];
                transform.GetComponent<AudioSource>().loop = false;
                transform.GetComponent<AudioSource>().Play();
            }
        }
    }

    void Update()
    {
        if (transform.parent)
        {
            // While held, the cart is pinned back to the hand offset, local to the carrier's aim.
            if (transform.localPosition != posInArms)
            {
                transform.localPosition = posInArms;
            }
        }
        if (transform.parent)
        {
            // A carrying bot that has no cart yet gets this cart assigned. A carrier without a
            // BasePersonController is left alone.
            BasePersonController bot = transform.parent.parent.GetComponent<BasePersonController>();
            if (bot)
            {
                if (!bot.cart)
                {
                    bot.cart = transform.gameObject;
                }
            }
        }
        // The grip material is used only at rest, when the rounded x angle is not 0, 90 or 180 and
        // the rounded z angle is not 90 or 270. For example, x = 350 and z = 0 qualifies.
        if (rb.velocity == Vector3.zero & (Mathf.RoundToInt(transform.eulerAngles.x) != 0 & Mathf.RoundToInt(transform.eulerAngles.x) != 180 & Mathf.RoundToInt(transform.eulerAngles.x) != 90 & Mathf.RoundToInt(transform.eulerAngles.z) != 90 & Mathf.RoundToInt(transform.eulerAngles.z) != 270))
        {
            boxCol.sharedMaterial = mat;
        }
        // When the rounded x angle is 0 or 90, Random.Range(0, 100) < 30 gives a 30 in 100 chance
        // each frame to switch to the drop material and spill any boxes. The roll happens every
        // frame because & evaluates both sides.
        if ((Mathf.RoundToInt(transform.eulerAngles.x) == 0 || Mathf.RoundToInt(transform.eulerAngles.x) == 90) & Random.Range(0, 100) < 30)
        {
            boxCol.sharedMaterial = matDrop;
            if (getUpedItems.Count > 0)
            {
                DropBoxes();
            }
        }
        // IsBloodTrack is a one-shot request. It records the carrier's position if the cart is
        // held, otherwise the cart's own position, and then clears itself.
        if (IsBloodTrack)
        {
            if (transform.parent != null)
            {
                startPosition = transform.parent.parent.transform.position;
                IsBloodTrack = false;
            }
            else
            {
                startPosition = transform.position;
                IsBloodTrack = false;
            }
        }
        if (startPosition != new Vector3(0, 0, 0))
        {
            Vector3 endPosition;
            if (transform.parent)
            {
                PlayerController player = transform.parent.parent.GetComponent<PlayerController>();
                BasePersonController bot = transform.parent.parent.GetComponent<BasePersonController>();
                endPosition = transform.parent.parent.transform.position;
                // A held cart ends the track once its carrier is more than 1.5 units away. For
                // example, a start at (0,0,5) and a carrier at (0,0,6.6) gives a distance of 1.6.
                // This only happens if the carrier has a PlayerController or a
                // BasePersonController.
                if (Vector3.Distance(startPosition, endPosition) > 1.5f)
                {
                    if (player)
                    {
                        player.isBloodTrack = false;
                        if (forWheel1.transform.childCount > 0)
                        {
                            // Unparenting each wheel's first child leaves it where it is in the
                            // world, while the cart moves on.
                            forWheel1.transform.GetChild(0).transform.parent = null;
                        }
                        if (forWheel2.transform.childCount > 0)
                        {
                            forWheel2.transform.GetChild(0).transform.parent = null;
                        }
                        startPosition = new Vector3(0, 0, 0);
                    }
                    else if (bot)
                    {
                        bot.isBloodTrack = false;
                        if (forWheel1.transform.childCount > 0)
                        {
                            forWheel1.transform.GetChild(0).transform.parent = null;
                        }
                        if (forWheel2.transform.childCount > 0)
                        {
                            forWheel2.transform.GetChild(0).transform.parent = null;
                        }
                        startPosition = new Vector3(0, 0, 0);
                    }
                }
            }
            else
            {
                endPosition = transform.position;
                // A loose cart uses a 2-unit threshold measured from its own position.
                if (Vector3.Distance(startPosition, endPosition) > 2)
                {
                    if (forWheel1.transform.childCount > 0)
                    {
                        forWheel1.transform.GetChild(0).transform.parent = null;
                    }
                    if (forWheel2.transform.childCount > 0)
                    {
                        forWheel2.transform.GetChild(0).transform.parent = null;
                    }
                    startPosition = new Vector3(0, 0, 0);
                }
            }
        }
    }

    IEnumerator SetOldTagCart()
    {
        // Five seconds after this coroutine starts, the cart's tag is set back to "Cart".
        yield return new WaitForSeconds(5);
        transform.tag = "Cart";
    }
}
