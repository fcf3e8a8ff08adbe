/*
 * Sits on a child of a person. On entering a Fire-tagged trigger while the person is not burning,
 * it marks the person as burning for five seconds and attaches a pooled flame effect to them.
 */
using UnityEngine;
using System.Collections;

public class ForFireOnPerson : MonoBehaviour {

    public GameObject fireOnPerson;

	IEnumerator DeactiveFire()
    {
        transform.parent.GetComponent<BasePersonController>().isFire = true;

        GameObject fire =
            GameObjectPool.Spawn(fireOnPerson,
            transform.parent.position, Quaternion.Euler(-90f, 0f, 0f));
        // The flame is parented to the person so it moves with them, and its local placement is
        // set after parenting so the values are relative to the person.
        fire.transform.parent = transform.parent;
        fire.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        fire.transform.localPosition = new Vector3(0, 0.1f, 0);
        fire.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);

        yield return new WaitForSeconds(5f);

        // Clearing isFire after five seconds lets a later fire contact ignite the person again.
        transform.parent.GetComponent<BasePersonController>().isFire = false;
    }

    protected void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Fire" && !transform.parent.GetComponent<BasePersonController>().isFire)
        {
            StartCoroutine("DeactiveFire");
        }
    }
}
