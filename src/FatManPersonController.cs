/*
 * Gives the bottom and arm parts the material the base class generates, so the whole body matches.
 */
using UnityEngine;

public class FatManPersonController : BasePersonController {
	public GameObject personPartBottom;
	public GameObject personPartArms;

	protected override void generateTexture () {
		base.generateTexture ();
		personPartBottom.GetComponent<Renderer> ().material = texture;
		personPartArms.GetComponent<Renderer> ().material = texture;
	}
}
