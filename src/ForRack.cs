using UnityEngine;

public class ForRack : MonoBehaviour
{
	Rigidbody rb;
	// Use this for initialization
	void Start ()
	{
		rb = transform.GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Needs an exact zero velocity; once settled, the prop is frozen and no longer moves under
		// physics.
		if (rb.velocity == Vector3.zero) {
			rb.isKinematic = true;
			rb.useGravity = false;
		}
	}
}
