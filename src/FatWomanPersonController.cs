/*
 * Customizes the base person for this body type. The level controller decides whether a cap is
 * worn, and the tail parts are hidden to suit that choice. The bottom and all three tail parts
 * share the material the base class generates.
 */
using UnityEngine;

public class FatWomanPersonController : BasePersonController {
	public GameObject personPartBottom;
	public GameObject personPartTailLeft;
	public GameObject personPartTailRight;
	public GameObject personPartTailCenter;

	protected override void generateCap() {
		// With a cap, the cap takes a colour from the level controller, both side tails are
		// hidden, and the centre tail is hidden half the time.
		if (levelController.generateFatWoonamCap ()) {
			personPartCap.GetComponent<Renderer> ().material.color = levelController.generateCapColor();
			personPartTailLeft.GetComponent<Renderer> ().enabled = false;
			personPartTailRight.GetComponent<Renderer> ().enabled = false;
			if (UnityEngine.Random.Range (0, 2) == 0) {
				personPartTailCenter.GetComponent<Renderer> ().enabled = false;
			}
		} else {
			personPartCap.GetComponent<Renderer> ().enabled = false;
			generateTail ();
		}
	}

	void generateTail() {
		// Range(0, 3) gives 0, 1 or 2 with equal chance: 0 hides all tails, 1 leaves only the
		// centre, and 2 leaves only the two side tails.
		int index = UnityEngine.Random.Range (0, 3);
		if (index == 0) {
			personPartTailLeft.GetComponent<Renderer> ().enabled = false;
			personPartTailCenter.GetComponent<Renderer> ().enabled = false;
			personPartTailRight.GetComponent<Renderer> ().enabled = false;
		} else if (index == 1) {
			personPartTailLeft.GetComponent<Renderer> ().enabled = false;
			personPartTailRight.GetComponent<Renderer> ().enabled = false;
		} else {
			personPartTailCenter.GetComponent<Renderer> ().enabled = false;
		}
	}

	protected override void generateTexture () {
		base.generateTexture ();
		personPartBottom.GetComponent<Renderer> ().material = texture;
		personPartTailLeft.GetComponent<Renderer> ().material = texture;
		personPartTailRight.GetComponent<Renderer> ().material = texture;
		personPartTailCenter.GetComponent<Renderer> ().material = texture;
	}
}
