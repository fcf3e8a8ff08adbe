/*
 * Cycles the sprite through random picks from the list forever: the current one fades out, is
 * swapped while invisible, then the new one fades back in.
 */
using System.CodeDom;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class ChangeWater : MonoBehaviour {

	public List<Sprite> changes = new List<Sprite>();
	private SpriteRenderer mainSprite;
	private bool isMore;

	void Start () {
		mainSprite = GetComponent<SpriteRenderer>();
		mainSprite.sprite = changes[Random.Range(0,changes.Count)];
	}
	void Update () {
		
		if(mainSprite.color.a > 0 & !isMore){
			// Alpha drops by deltaTime/1.5 each frame, so a full fade from 1 to 0 takes about 1.5
			// seconds.
			mainSprite.color = new Color(mainSprite.color.r,mainSprite.color.g,mainSprite.color.b,mainSprite.color.a-Time.deltaTime/1.5f);
		}
			if(mainSprite.color.a <= 0 & !isMore)
			{
				// isMore switches the cycle to fading in.
				isMore = true;
				mainSprite.sprite = changes[Random.Range(0,changes.Count)];
			}

		if(mainSprite.color.a < 1 & isMore == true){
			mainSprite.color =new Color(mainSprite.color.r,mainSprite.color.g,mainSprite.color.b,mainSprite.color.a+Time.deltaTime/1.5f);
		}

		if(mainSprite.color.a >= 1 & isMore == true){
			isMore = false;
		}


	}
}
