/*
 * Waits until the zombie's skinned mesh has gone unseen by any camera for two frames. It then
 * restores the parent's scale, re-enables the body collider, the Zombie script and the
 * NavMeshAgent, and switches itself off.
 */
using UnityEngine;
using UnityEngine.AI;

public class ZombieInvisible : MonoBehaviour
{
    public Zombie zombieScript;
    public SkinnedMeshRenderer skin;

    int hiddenFrames = 0;

    // Use this for initialization
    void Start ()
    {
        zombieScript = transform.parent.GetComponent<Zombie>();
        skin = transform.GetComponent<SkinnedMeshRenderer>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!skin.isVisible)
        {
            // The counter is never reset, so the two hidden frames need not be consecutive.
            hiddenFrames++;
        }

        if (hiddenFrames >= 2)
        {
            OnBecameInvisible();
        }
    }

    void OnBecameInvisible()
    {
        if (zombieScript.isWoman)
        {
            transform.parent.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
        else
        {
            transform.parent.localScale = new Vector3(10, 10, 10);
        }
        zombieScript.body.GetComponent<CapsuleCollider>().enabled = true;
        zombieScript.enabled = true;
        transform.parent.GetComponent<NavMeshAgent>().enabled = true;
        // Disabling this component stops Update, so the restore runs only once from the counter
        // path.
        this.enabled = false;
    }
}
