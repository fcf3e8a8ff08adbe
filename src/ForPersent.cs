using UnityEngine;

public class ForPersent : MonoBehaviour
{
	public bool isRandom;
	bool isRender;
	public float speedRot = 3f;
	void Start ()
	{
	}

	/// <summary>
	/// The spin starts once the pickup is first seen by any camera and never stops after, even if
	/// it leaves view.
	/// </summary>
	void OnBecameVisible()
	{
		isRender = true;
	}
	// Update is called once per frame
	void Update ()
	{
		if(isRender)
		{
			// Rotates speedRot degrees per frame, so the speed depends on frame rate.
			transform.Rotate(0f,0f,speedRot);
		}
	}
}
