/*
 * Keeps the camera at a fixed offset from a target and loops one random ambience clip from the
 * list.
 */
using System.CodeDom;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public Transform target;
	private Vector3 offset;
	private Vector3 targetCamPos;
	public float maxX;

	public List<AudioClip> ambience = new List<AudioClip>();

	void Start () {
		// The offset is taken once from the scene layout, so every later move keeps that same
		// spacing.
		offset = transform.position - target.position;
		transform.GetComponent<AudioSource>().clip = ambience[Random.Range(0,ambience.Count)];
		transform.GetComponent<AudioSource>().loop = true;
		transform.GetComponent<AudioSource>().Play();
	}

		void Update () {

		if (target.position.x <= maxX) {
			targetCamPos = target.position + offset;
			transform.position = targetCamPos;
		}
		else
		{
			targetCamPos = target.position + offset;
			// Once the target is past maxX, the camera's x stays frozen while y and z keep
			// following.
			transform.position = new Vector3(transform.position.x, targetCamPos.y, targetCamPos.z);
		}
	}
}
