/*
 * Shows the countdown for one featured sale item. Each frame it works out the remaining time from
 * dateOfBuy, timeToSale and the TimeOffset stored under childCount, the same way the sale list
 * rows do, and writes it to child 4 and the fill image. When the time is up the display is
 * blanked; when item is gone, the component also disables itself. Sounds play through pooled audio
 * objects that are returned by a coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
public class ForSellMainItem : MonoBehaviour 
{
	public GameObject item;
	public Image persent;
	public float timer;
	public float timeToSale;
	public double timeBetween;
	public string dateOfBuy;
	public int childCount;
	public ForMainMenu menu;
	public GameObject minusMoney;
	public GameObject money;
	public GameObject audioForLevel;
	public AudioClip sale;
	public GameObject backgroundItemsShop;
	private int destroyNumber;


	public void InstMusic(AudioClip music)
	{
		GameObject newAudio = GameObjectPool.Spawn(audioForLevel,transform.position,transform.rotation);
		newAudio.transform.position = transform.position;
		newAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Volume");
		newAudio.GetComponent<AudioSource>().clip = music;
		newAudio.GetComponent<AudioSource>().Play();
		this.StartCoroutine("DestroyMusic",newAudio);
	}


	/// <summary>
	/// Returns the pooled audio object after a fixed 3 seconds, whatever the clip length.
	/// </summary>
	IEnumerator DestroyMusic(GameObject newAudio)
	{
		yield return new WaitForSeconds(3);
		GameObjectPool.Unspawn(newAudio);
	}

	void Update () 
	{
		if(item.gameObject != null)
		{
			timeBetween = (DateTime.Now - DateTime.Parse(dateOfBuy)).TotalSeconds;
			// This reads the same TimeOffset key as the list row with that index, so plus and
			// minus presses there also change this countdown.
			timer = timeToSale - (float)timeBetween - PlayerPrefs.GetFloat("TimeOffset"+childCount.ToString());
			if(timer > 0)
			{
				int minute = Mathf.FloorToInt(timer / 60F);
				int seconds = Mathf.RoundToInt(timer - minute * 60);
				if (seconds == 60)
				{
					seconds = 59;
				}
				if(minute >= 10)
				{
					if(seconds >= 10)
					{
						transform.GetChild(4).GetComponent<Text>().text =" "+minute.ToString()+":"+seconds.ToString();
					}
					else
					{
						transform.GetChild(4).GetComponent<Text>().text =" "+minute.ToString()+":0"+seconds.ToString();
					}
				}
				else
				{
					if(seconds >= 10)
					{
						transform.GetChild(4).GetComponent<Text>().text =" 0"+minute.ToString()+":"+seconds.ToString();
					}
					else
					{
						transform.GetChild(4).GetComponent<Text>().text =" 0"+minute.ToString()+":0"+seconds.ToString();
					}
				}
				persent.fillAmount = 1f - (timer / timeToSale);
			}
			else 
			{
				persent.fillAmount = 0;
				transform.GetChild(4).GetComponent<Text>().text = string.Empty;
			}
		}
		else
		{



			persent.fillAmount = 0;
			transform.GetChild(4).GetComponent<Text>().text = string.Empty;
			// Disabling the component stops Update, so the blank display stays until the component
			// is enabled again.
			transform.GetComponent<ForSellMainItem>().enabled = false;
		}
	}
}
