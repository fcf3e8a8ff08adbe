/*
 * Randomizes one character's look when its Unity scene object starts. It finds the LevelController
 * for the percentage odds, then runs four steps in a fixed order: pick a texture, maybe show
 * tinted glasses, maybe show a tinted cap, and turn on the pulBig object. Texturing comes first
 * because the cap step later hides some of the tail meshes it textures.
 */
using UnityEngine;

public class GeneratorFatWomen : MonoBehaviour {

	public GameObject pist;
	public GameObject rev;
	public GameObject drob;
	public GameObject avt;
	public GameObject pul;
	public GameObject pulBig;
	public GameObject baz;

	public Texture2D[] textures;
	
	private int weapon;
	private GameObject cap;
	private GameObject glasses;
	private LevelController levelController;

	/// <summary>
	/// Color.gray and Color.grey are the same color, so grey comes up for 2 of the 7 picks.
	/// </summary>
	private Color[] capColors = new Color[] {
		Color.black, Color.blue, Color.cyan, Color.gray, Color.green, Color.grey, Color.red
	};

	private Color[] glassesColors = new Color[] {
		Color.black, Color.blue, Color.cyan, Color.gray, Color.green, Color.grey, Color.red
	};

	// Use this for initialization
	void Start () {

		// Must run before the generators, since the glasses and cap steps read their odds from it.
		levelController = FindObjectOfType<LevelController>();

		textureGenerator ();
		glassesGenerator ();
		capGenerator ();
		weaponGenerator ();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void capGenerator(){

		cap = transform.Find ("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Head/Bip001 HeadNub/Cap").gameObject;

		// Random.Range with int bounds gives 0 to 99. With pFatWomanCap at 30, rolls 0 to 30 keep
		// the cap, so 31 of the 100 values do.
		int roll = Random.Range (0, 100);

		// A cap shows only the center tail. No cap shows only the left and right tails.
		if (roll > levelController.pFatWomanCap) {

			transform.Find("FatWoman_Tail Center").gameObject.SetActive(false);
			cap.SetActive(false);

		} else {
			
			transform.Find("FatWoman_Tail Left").gameObject.SetActive(false);
			transform.Find("FatWoman_Tail Right").gameObject.SetActive(false);
			
			generateCapColor ();
		}

	}

	private void glassesGenerator(){

		glasses = transform.Find ("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Head/Bip001 HeadNub/Glasses").gameObject;

		int roll = Random.Range (0, 100);

		if (roll > levelController.pFatWomanGlasses)
			glasses.SetActive (false);
		else
			generateGlassesColor ();
	}

	private void generateCapColor(){
		int colorIndex = Random.Range (0, capColors.Length);
		// Renderer.material gives this renderer its own material copy, so the tint does not spread
		// to other characters.
		cap.GetComponent<Renderer> ().material.color = capColors [colorIndex];
	}

	private void generateGlassesColor(){
		int colorIndex = Random.Range (0, glassesColors.Length);
		glasses.GetComponent<Renderer> ().material.color = glassesColors [colorIndex];
	}

	private void textureGenerator(){

		// The same texture goes on all six meshes so the parts match. An empty textures array
		// makes the index read throw.
		int textureIndex = Random.Range (0, textures.Length);
		Texture2D texture = textures [textureIndex];

		transform.Find ("FatWoman_Body").gameObject.GetComponent<Renderer> ().material.mainTexture = texture;
		transform.Find ("FatWoman_Bottom").gameObject.GetComponent<Renderer> ().material.mainTexture = texture;
		transform.Find ("FatWoman_Head").gameObject.GetComponent<Renderer> ().material.mainTexture = texture;
		transform.Find ("FatWoman_Tail Center").gameObject.GetComponent<Renderer> ().material.mainTexture = texture;
		transform.Find("FatWoman_Tail Left").gameObject.GetComponent<Renderer> ().material.mainTexture = texture;
		transform.Find("FatWoman_Tail Right").gameObject.GetComponent<Renderer> ().material.mainTexture = texture;
	}

	private void weaponGenerator(){

		pulBig.SetActive (true);
	}

}
