/*
 * Picks a random head material and a matching body texture for a woman character, unless its name
 * starts with "Wild" or "Secu". Head setup runs before the base Start. generateTexture then puts
 * the stored texture on the body and bottom parts.
 */
using UnityEngine;

public class WomanPersonController : BasePersonController
{
	public GameObject personPartBottom;
	public GameObject personPartHead1;
	public GameObject personPartHead2;
	public GameObject personPartHead3;
	public GameObject personPartHead4;
	
	protected override void Start(){
		if(transform.name.Substring(0,4) != "Wild" && transform.name.Substring(0,4) != "Secu"){
			generateHead();
		}
		base.Start();
	}
	
	private void generateHead(){
		int personType = Random.Range(1,4);
		// The integer Random.Range excludes its upper bound, so the index is always valid. The
		// same index picks from womanTextures1, which pairs each head material with its body
		// texture.
		int textureIndex = Random.Range(0, levelController.womanHeadTextures1.Length );

		{
			personPartHead = personPartHead1;
			personPartHead1.GetComponent<Renderer>().material = levelController.womanHeadTextures1[textureIndex];
			texture = levelController.womanTextures1[textureIndex];
			personPartHead.gameObject.SetActive (true);
			personPartHead.GetComponent<SkinnedMeshRenderer>().enabled = true;
			return;
		}
	}
	
	protected override void generateTexture(){
		personPartBody.GetComponent<Renderer>().material = texture;
		personPartBottom.GetComponent<Renderer>().material = texture;
	}
}
