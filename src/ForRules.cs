/*
 * Runs the first-game tutorial popups, and only while "FirstGame" is not "no"; ForMainMenu sets
 * that value. Each popup in rules slides down from the top and then freezes game time after the
 * 0.5-second slide. rules[0] shows at start, rules[1] once when the player is in a cart, and
 * rules[2] once on OnCass. OnExit replaces rules[2] with rules[3] in the same place, and GetRule
 * unfreezes time and slides a window away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ForRules : MonoBehaviour
{
	public List<GameObject> rules = new List<GameObject> ();
	private PlayerController player;
	bool isRule2;
	public bool isRule3;

	// Use this for initialization
	void Start ()
	{
		// player is only assigned on this branch. Disabling the component in the other branch
		// keeps Update from reading a null player.
		if (PlayerPrefs.GetString ("FirstGame") != "no") {
			player = transform.GetComponent <PlayerController> ();
			rules [0].SetActive (true);
			// Target y is one seventh below the top; for a 1080-pixel screen that is 1080 - 154.3
			// = 925.7.
			iTween.MoveTo (rules [0].gameObject, iTween.Hash ("y", Screen.height - Screen.height / 7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			// The pause waits as long as the slide takes, so the popup finishes moving before
			// timeScale becomes 0.
			StartCoroutine ("SetPause", 0.5f);
		} else {
			transform.GetComponent <ForRules> ().enabled = false;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// isRule2 keeps this popup from reappearing after it has been closed.
		if (player.isCart & !rules [1].activeSelf & !isRule2) {
			rules [1].SetActive (true);
			iTween.MoveTo (rules [1].gameObject, iTween.Hash ("y", Screen.height - Screen.height / 7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			StartCoroutine ("SetPause", 0.5f);
			isRule2 = true;
		}
	}

	public void OnCass ()
	{
		if (PlayerPrefs.GetString ("FirstGame") != "no" && !isRule3) {
			rules [2].SetActive (true);
			iTween.MoveTo (rules [2].gameObject, iTween.Hash ("y", Screen.height - Screen.height / 7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			isRule3 = true;
			StartCoroutine ("SetPause", 0.5f);
		}
	
	}

	public void OnExit ()
	{
		if (PlayerPrefs.GetString ("FirstGame") != "no") {
			rules [2].SetActive (false);
			// rules[3] takes over the screen position of the popup it replaces.
			rules [3].GetComponent<RectTransform> ().position = rules [2].GetComponent<RectTransform> ().position;
			rules [3].SetActive (true);
		}
	}

	public void GetRule (GameObject window)
	{
		// "window3" is swapped for the next popup instead of being closed, and time stays frozen.
		if (window.name == "window3") {
			OnExit ();
		} else {
			Time.timeScale = 1;
			// Time is restored first so the tween can run; the target is a third of a screen above
			// the top, which is 1440 on a 1080 screen.
			iTween.MoveTo (window.gameObject, iTween.Hash ("y", Screen.height + Screen.height / 3f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		}
	}

	IEnumerator SetPlay (float time)
	{
		yield return new WaitForSeconds (time);
		Time.timeScale = 1;
	}

	IEnumerator SetPause (float time)
	{
		yield return new WaitForSeconds (time);
		Time.timeScale = 0;
	}

	public void ExitFromCheck ()
	{
		// rules[4] is hidden only outside the first game.
		if (PlayerPrefs.GetString ("FirstGame") == "no") {
			rules [4].SetActive (false);
		}
	}
}
