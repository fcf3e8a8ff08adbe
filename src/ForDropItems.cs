/*
 * Plays a random clip from sounds on this object's AudioSource each time it hits a Concrete-tagged
 * collider while isReady is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForDropItems : MonoBehaviour {

    public List<AudioClip> sounds = new List<AudioClip>();
    public bool isReady = true;

	void OnCollisionEnter(Collision other)
    {
        if(isReady && other.transform.CompareTag("Concrete"))
        {
            // The int overload of Random.Range excludes its upper bound, so any index from 0 to
            // Count - 1 can be chosen.
            transform.GetComponent<AudioSource>().clip = sounds[Random.Range(0, sounds.Count)];
            transform.GetComponent<AudioSource>().Play();
        }
    }
}
