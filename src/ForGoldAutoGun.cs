/*
 * Each frame, keeps the particle system playing while the MeshRenderer is enabled and stopped
 * otherwise, calling Play or Stop only when the state changes.
 */
using UnityEngine;

public class ForGoldAutoGun : MonoBehaviour {
	private MeshRenderer mesh;
	private ParticleSystem particle;
	void Start () {
		mesh=GetComponent<MeshRenderer>();
		particle=GetComponent<ParticleSystem>();
	}
	
	void Update () {
		if(mesh.enabled==true && particle.isPlaying!=true){
			particle.Play();
		}else if(!mesh.enabled && particle.isPlaying==true){
			particle.Stop();
		}
		
	}
}
