/*
 * A fire patch that stays at full size for ten seconds and then shrinks until it destroys itself.
 * While it exists, any person or zombie staying within one unit of its centre is set alight
 * through its own DeactiveFire coroutine. Child 0 is the glow and child 1 the smoke, scaled
 * alongside the main object.
 */
using UnityEngine;
using System.Collections;

public class ForFire : MonoBehaviour
{
    private float lerpScaleMain;
    private float lerpScaleChild;

    private GameObject Glow;
    private GameObject Smoke;
    private float timer;

    private bool isSmaller;

    private IEnumerator GetSmaller()
    {
        yield return new WaitForSeconds(10f);
        isSmaller = true;
    }

    void Start()
    {
        Glow = transform.GetChild(0).gameObject;
        Smoke = transform.GetChild(1).gameObject;

        lerpScaleMain = transform.localScale.x;
        lerpScaleChild = Glow.transform.localScale.x;

        // Makes the main shrink take ten seconds whatever the start size: scale 2 gives timer 5,
        // so it loses 0.2 per second and reaches 0 after 10 seconds.
        timer = 10 / lerpScaleMain;

        StartCoroutine("GetSmaller");

    }

    void Update()
    {
        if (isSmaller)
        {
            lerpScaleMain -= Time.deltaTime / timer;
            // Glow and smoke lose a fixed 0.1 per second instead, so they are not tied to the main
            // scale's timing.
            lerpScaleChild -= Time.deltaTime / 10f;

            transform.localScale = new Vector3(lerpScaleMain, lerpScaleMain, lerpScaleMain);
            Glow.transform.localScale = new Vector3(lerpScaleChild, lerpScaleChild, lerpScaleChild);
            Smoke.transform.localScale = new Vector3(lerpScaleChild, lerpScaleChild, lerpScaleChild);

            if (lerpScaleMain <= 0)
            {
                Destroy(this.gameObject);
            }
        }
    }


    void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Untagged") && other.name != "ForAutoAim")
        {
            BasePersonController personController = other.GetComponent<BasePersonController>();

            // A squared distance under 1 means closer than one unit, checked without a square
            // root.
            if (Vector3.SqrMagnitude(other.transform.position - transform.position) < 1f &&
                !personController.isFire)
            {
                // Started by name on the person's own component, so the burn runs there, and its
                // isFire flag stops it from being restarted.
                personController.StartCoroutine("DeactiveFire");
            }
        }
        else if(other.CompareTag("ZombieFull"))
        {
            Zombie zombie = other.GetComponent<Zombie>();

            if(Vector3.SqrMagnitude(other.transform.position - transform.position) < 1f &&
                !zombie.isFire)
            {
                zombie.StartCoroutine("DeactiveFire");
            }
        }     
    }
}
