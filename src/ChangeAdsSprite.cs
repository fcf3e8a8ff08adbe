/*
 * Blinks between two sprites every half second for sixty seconds after the first game, then shows
 * sprStart, disables itself and saves AdsShow so later runs skip it.
 */
using System.CodeDom;
using UnityEngine;

public class ChangeAdsSprite : MonoBehaviour {

	public Sprite spr1, spr2, sprStart;
	private SpriteRenderer spriteRenderer;
	public float timer = 0.5f;
	private float allTime = 60f;
	private bool change;

	void Start () {
		spriteRenderer = transform.GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = spr1;
    }
	void Update () {
		// Both preference checks must hold, or neither countdown advances.
		if(PlayerPrefs.GetString("FirstGame") == "no" & PlayerPrefs.GetString("AdsShow") != "yes"){
			allTime -=Time.deltaTime;

		if(allTime <= 0){
			spriteRenderer.sprite = sprStart;
			this.enabled = false;
			PlayerPrefs.SetString("AdsShow", "yes");
			PlayerPrefs.Save();
			return;
		}

		timer -=Time.deltaTime;
		if(timer <= 0){
			if(!change){
				spriteRenderer.sprite = spr1;
				change = true;
				// Resets to a fixed half second, not to the timer's inspector value.
				timer = 0.5f;
			}
			else
			{
				spriteRenderer.sprite = spr2;
				change = false;
				timer = 0.5f;
			}
		}
	}
}
}
