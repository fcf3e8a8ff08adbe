/*
 * Fades a Text and the Image on its first child out together, lowering both alphas by speed times
 * the frame time each frame, and destroys the object once the text is transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForPlus : MonoBehaviour {

	/// <summary>
	/// Alpha lost per second: at 1, a fully opaque text fades out in one second.
	/// </summary>
	public float speed = 1;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.GetComponent<Text>().color = new Color(this.transform.GetComponent<Text>().color.r, this.transform.GetComponent<Text>().color.g, this.transform.GetComponent<Text>().color.b, 
															  this.transform.GetComponent<Text>().color.a - Time.deltaTime * speed );
		this.transform.GetChild(0).GetComponent<Image>().color = new Color(this.transform.GetChild(0).GetComponent<Image>().color.r, this.transform.GetChild(0).GetComponent<Image>().color.g, this.transform.GetChild(0).GetComponent<Image>().color.b, 
															  this.transform.GetChild(0).GetComponent<Image>().color.a - Time.deltaTime * speed );
		// Only the text's alpha ends the fade, so the child image is destroyed even if it is not
		// yet transparent.
		if (this.transform.GetComponent<Text>().color.a <= 0)
			Destroy(this.gameObject);
	}
}
