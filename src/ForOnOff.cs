using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ForOnOff : MonoBehaviour {

	Image spr;
	public float timer;
	bool isOn = true;

	// Use this for initialization
	void Start () {
		spr = this.transform.GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		if (isOn)
		{	
			// One blink at a time: the next starts once this one has shown the image again.
			isOn = false;
			StartCoroutine("OnOff");
		}
	}

	/// <summary>
	/// Hides the image after timer seconds, then shows it after another timer, so one blink takes
	/// twice timer.
	/// </summary>
	IEnumerator OnOff()
	{
		yield return new WaitForSeconds(timer);
		spr.enabled = false;
		isOn = false;

		yield return new WaitForSeconds(timer);
		spr.enabled = true;
		isOn = true;
		
	}
}
