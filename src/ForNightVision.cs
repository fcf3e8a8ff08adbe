/*
 * Toggles a night-vision effect when Pnv is called. Turning it on brightens the scene's ambient
 * light, shows a translucent overlay, and plays the "on" sound. Turning it off sets a fixed darker
 * ambient and hides the overlay. isDark selects which pair of light levels is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForNightVision : MonoBehaviour
{
	private bool isPnv;
	public AudioClip nightVisionOn;
	public AudioClip nightVisionOff;
	AudioSource audio;

	public GameObject pnv;
	public bool isDark = true;

	// Use this for initialization
	void Start ()
	{
		// The overlay is found by the name "ForPnv" and hidden at start. The sound volume comes
		// from the saved "Sound" setting.
		pnv = GameObject.Find ("ForPnv").gameObject;
		pnv.SetActive (false);
		audio = transform.GetComponent<AudioSource> ();
		audio.volume = PlayerPrefs.GetFloat ("Sound");
	}

	// Update is called once per frame
	void Update ()
	{

	}

    //Ночное видение
	public void Pnv ()
	{
		if (!isPnv) {
			if (isDark) {
				RenderSettings.ambientLight = Color.grey;
				// Only the alpha is changed, to 0.27, so the overlay keeps its own colour.
				pnv.GetComponent<Image> ().color = new Color (pnv.GetComponent<Image> ().color.r, pnv.GetComponent<Image> ().color.g, pnv.GetComponent<Image> ().color.b, 0.27f);
			} else {
				RenderSettings.ambientLight = Color.white;
				pnv.GetComponent<Image> ().color = new Color (pnv.GetComponent<Image> ().color.r, pnv.GetComponent<Image> ().color.g, pnv.GetComponent<Image> ().color.b, 0.27f);
			}
			audio.clip = nightVisionOn;
			pnv.SetActive (true);
			audio.Play ();
			isPnv = true;
		}
		else {
			if (isDark) {
				// Turning it off sets fixed values instead of restoring a saved one: 0.1 grey when
				// isDark, otherwise grey.
				RenderSettings.ambientLight = new Color (0.1f, 0.1f, 0.1f, 1);
			}
			else
				RenderSettings.ambientLight = Color.grey;
			audio.clip = nightVisionOff;
			pnv.SetActive (false);
			audio.Play ();
			isPnv = false;
		}
	}
}
