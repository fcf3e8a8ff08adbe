/*
 * Flickers a set of UI lamp images: every 0.5 to 1 s a randomly picked lamp turns on and the
 * previously lit one turns off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class FroOnOffLights : MonoBehaviour
{
	public List<Image> lights = new List<Image>();

	private float time;

	private int oldIndex;

	private bool isChange = true;

	private void Start()
	{
	}

	private void Update()
	{
		// isChange allows only one OnOffLights coroutine to be pending at a time.
		if (this.isChange)
		{
			int index = UnityEngine.Random.Range(0, this.lights.Count);
			this.time = UnityEngine.Random.Range(0.5f, 1f);
			this.isChange = false;
			base.StartCoroutine("OnOffLights", index);
		}
	}

	private IEnumerator OnOffLights(int index)
	{
		yield return new WaitForSeconds(this.time);
		// oldIndex starts at 0, so the first switch turns lamp 0 off.
		this.lights[this.oldIndex].enabled = false;
		this.lights[index].enabled = true;
		this.oldIndex = index;
		this.isChange = true;
		yield break;
	}
}
