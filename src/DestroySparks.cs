/*
 * Each enable starts particle emission and plays a random clip; the coroutine stops emission after
 * 0.15 s, then stops audio and unspawns after 0.7 s in total.
 */
using System.Collections;
using System.CodeDom;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class DestroySparks : MonoBehaviour {
	
	public EllipsoidParticleEmitter epe;
	public AudioSource audioForLevel;
	public List<AudioClip> sound = new List<AudioClip>();

	void OnEnable () {
		epe.emit = true;
		audioForLevel.clip = sound[Random.Range(0,sound.Count)];
		audioForLevel.Play();
	}
	
	 IEnumerator DestroyThisObject (){
	yield return new WaitForSeconds(0.15f);
	epe.emit = false;
	yield return new WaitForSeconds(0.55f);
	audioForLevel.Stop();
	GameObjectPool.Unspawn(this.transform.gameObject);
	}
}
