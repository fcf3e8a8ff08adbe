using UnityEngine;

/// <summary>
/// Holds a box's data (mass, price, sale sprite, pickup rotation). Each frame, its first child's
/// particle size is chosen from the saleOff value and from where the box sits in the hierarchy.
/// DropBoxes in ForCartMass restores rot and resets the same particle size when a cart spills its
/// boxes.
/// </summary>
public class ForBox : MonoBehaviour
{
    public GameObject arrowTexture;
    private GameObject canvas;
    private GameObject arrow;
    private float rangeX;
    private float rangeY;
    public int massBox = 10;
    public GameObject player;
    public Quaternion rot;
    public GameObject level;
    private float x;
    private float y;
    public Sprite boxImage;
    public float sell;
    public float saleOff;
    public Sprite imageSaleOff;
    public GameObject point;
    private ParticleSystem partSys;
    public float pers30;
    public float pers50;
    public float pers70;

    void Start()
    {
        // The first child must carry a ParticleSystem, or Update has nothing to resize.
        partSys = transform.GetChild(0).GetComponent<ParticleSystem>();
        // The spawn rotation is kept so the box can be put back upright when it is dropped from a
        // cart.
        rot = transform.rotation;
    }

    void Update()
    {
        // Boxes on a 30 or 50 sale only get size 2 while they are unparented. When they are
        // parented, their size is left as it was.
        if (saleOff == 30 || saleOff == 50)
        {
            if (transform.parent == null)
            {
                // Each of these != checks skips the assignment when the size is already correct.
                if (partSys.startSize != 2)
                {
                    partSys.startSize = 2;
                }
            }
        }
        else if (saleOff == 70)
        {
            if (transform.parent == null)
            {
                if (partSys.startSize != 2)
                {
                    partSys.startSize = 2;
                }
            }
            else if (transform.parent != null)
            {
                // The box is checked three levels up. If nothing is there, it shows size 1.4.
                if (transform.parent.parent.parent == null)
                {
                    if (partSys.startSize != 1.4f)
                    {
                        partSys.startSize = 1.4f;
                    }
                }
                else
                {
                    // A box carried three levels under a "Player" object hides its particles (size
                    // 0). Under an "Enemy" object it uses 1.4. Under any other tag the size is
                    // left unchanged.
                    if (transform.parent.parent.parent.tag == "Player")
                    {
                        if (partSys.startSize != 0)
                        {
                            partSys.startSize = 0;
                        }
                    }
                    else if (transform.parent.parent.parent.tag == "Enemy")
                    {
                        if (partSys.startSize != 1.4f)
                        {
                            partSys.startSize = 1.4f;
                        }
                    }
                }
            }
        }
    }
}
