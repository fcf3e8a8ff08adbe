/*
 * Shows frames per second in the Canvas's first child: a coroutine recomputes the figure every
 * second, and Update writes the latest value into that child's Text each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour {
	private int FramesPerSec;
	int fps;
	private GameObject fpsString;
	private float frequency = 1f;

	// Use this for initialization
	void Start () {
		fpsString = GameObject.Find ("Canvas").transform.GetChild(0).gameObject;
		StartCoroutine (FPS ());
	}

	IEnumerator FPS (){
		while (true) {
			int lastFrameCount = Time.frameCount;
			float lastTime = Time.realtimeSinceStartup;
			yield return new WaitForSeconds (frequency);
			float timeSpan = Time.realtimeSinceStartup - lastTime;
			int frameCount = Time.frameCount - lastFrameCount;
			// Example: 58 frames over 1.02 real seconds gives 56.9, shown as 57.
			fps = Mathf.RoundToInt (frameCount / timeSpan);
		}
	}
	
	// Update is called once per frame
	void Update () {
		fpsString.GetComponent<Text> ().text = fps.ToString();
	}
}
