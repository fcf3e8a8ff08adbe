/*
 * Keeps a music object alive across scene loads: it loops random menu music, stays audible in the
 * menu scenes with volume from the Sound preference, and goes silent in the five shop scenes. An
 * object named BackgroundItemsShop is only kept alive, with no audio handling.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class DontDestroy : MonoBehaviour {
	
	private AudioSource source; 
	private AudioListener listener;
	public List<AudioClip> menuMusic = new List<AudioClip>();

	void  Start (){
		if(gameObject.name != "BackgroundItemsShop"){
		source = transform.GetComponent<AudioSource>();
		listener = transform.GetComponent<AudioListener>();
		}
		DontDestroyOnLoad(transform.gameObject);
		
		// source stays null for BackgroundItemsShop, so no music starts there.
		if(source != null){
		source.clip = menuMusic[Random.Range(0,menuMusic.Count)];
		source.Play();
		source.loop = true;
		}
		}



	void Update(){
	if(gameObject.name != "BackgroundItemsShop"){
	if((SceneManager.GetActiveScene().name == "MainMenu") | (SceneManager.GetActiveScene().name == "FirstMainMenu")){
		listener.enabled = false;
		// Coming back from a shop, where the source was disabled, turns it on again with a fresh
		// random track.
		if(source.enabled == false){
			source.enabled = true;
			source.clip = menuMusic[Random.Range(0,menuMusic.Count)];
			source.Play();
			source.loop = true;
		}
		else
		{
			source.volume = PlayerPrefs.GetFloat("Sound");
		}
	}
	else if(SceneManager.GetActiveScene().name == "Shop_1" | SceneManager.GetActiveScene().name == "Shop_2" | SceneManager.GetActiveScene().name == "Shop_3" | SceneManager.GetActiveScene().name == "Shop_4" | SceneManager.GetActiveScene().name == "Shop_5"){
		if(listener.enabled | source.enabled){
			listener.enabled = false;
			source.enabled = false;
		}
	}
	}
}
}
