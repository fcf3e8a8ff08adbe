/*
 * A healing station holds a finite pool, maxHP, that it transfers to a player standing in its
 * trigger. While a qualifying player is below allHealth, OnTriggerStay starts one PlusHealth
 * coroutine at a time, guarded by isReady. After timer seconds, that coroutine moves speedHealth
 * from the pack to the player and updates the bar and the percentage text. The sound starts on
 * entry and stops when the player is full or leaves. Once the pool is empty, Update hides child 0
 * and turns the sound off a single time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ForHealthPack : MonoBehaviour {
	public float speedHealth=1;
	public float timer=1;
	private bool isReady=true;
	public float maxHP=100;
	private float allHP;
	public Image healthBar;
	public Text healthBar2;
	private AudioSource sound;
	void Awake () {
		sound=GetComponent<AudioSource>();
		allHP=maxHP;
	}

	void Update () {
		if(maxHP<=0 && sound.enabled==true){
			transform.GetChild(0).gameObject.SetActive(false);
			sound.enabled=false;
		}
	}
		IEnumerator PlusHealth(PlayerController player){	
			yield return new WaitForSeconds(timer);
			if(player.isFire){
				// A burning player also gets its fire-clearing coroutine started on each tick of
				// healing.
				player.StartCoroutine("DeactiveFireInMoment");
			}
			maxHP-=speedHealth;
			healthBar.fillAmount=maxHP/allHP;	
			if(maxHP>0){
				// For example, 37 left of 100 shows "37%"; once the pool reaches zero or below,
				// the text is fixed at "0%".
				healthBar2.text=Mathf.RoundToInt((maxHP/allHP)*100).ToString()+"%";	
			}
			else{
				healthBar2.text="0%";	
			}
			player.health+=speedHealth; 
			isReady=true;
		}
			void OnTriggerEnter(Collider other){		
				// A qualifying collider is tagged Player but not named Player, and its
				// PlayerController sits two levels up; zombies are excluded.
				if(other.tag=="Player"	&& other.name!="Player" && maxHP>0 && other.transform.parent.parent.GetComponent<PlayerController>().health<other.transform.parent.parent.GetComponent<PlayerController>().allHealth && !other.transform.parent.parent.GetComponent<PlayerController>().isZombie){
					sound.Play();
				}						
			}
			void OnTriggerStay(Collider other){
				if(other.tag=="Player"	&& other.name!="Player" && maxHP>0 && !other.transform.parent.parent.GetComponent<PlayerController>().isZombie){
					if(other.transform.parent.parent.GetComponent<PlayerController>().health<other.transform.parent.parent.GetComponent<PlayerController>().allHealth && isReady==true){							
						// isReady stays false until the coroutine finishes, so standing in the
						// trigger gives one speedHealth step per timer interval.
						StartCoroutine("PlusHealth",other.transform.parent.parent.GetComponent<PlayerController>());
						isReady=false;
					}
					else if(other.transform.parent.parent.GetComponent<PlayerController>().health>=other.transform.parent.parent.GetComponent<PlayerController>().allHealth){
						sound.Stop();
					}	
				}	
			}
			void OnTriggerExit(Collider other){
				if(other.tag=="Player"	&& other.name!="Player"){
					sound.Stop();
				}			
			}	
}
