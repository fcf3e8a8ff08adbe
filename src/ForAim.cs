/*
 * Each frame moves the on-screen aim marker to where the camera sees the main aim object; the
 * references come from PlayerController at Start.
 */
using UnityEngine;

public class ForAim : MonoBehaviour {
	private RectTransform aimRect;
	private Camera cam;
	private GameObject mainAim;

	void Start () {
		aimRect = transform.GetComponent<PlayerController>().aimRect;
		mainAim = transform.GetComponent<PlayerController>().mainAim;
		cam = transform.GetComponent<PlayerController>().cam;
	}

	void Update () {
		aimRect.position = cam.WorldToScreenPoint (mainAim.transform.position);
	}

}
