/*
 * Prepares and starts loading a level from the main menu, with QuikStartShop used for the
 * quick-start path and StartShop for a numbered shop scene. QuikStartShop copies any bought
 * weapons from the "firstBuyingWeapon"/"secondBuyingWeapon" keys into the equipped slots and looks
 * up their bullet types. It swaps a "_black" variant for the plain weapon when the plain one is
 * owned and refreshes the two weapon slots' sprites and ammo labels. It then begins the async load
 * of the scene index stored under "Shop" and saves the ammo counts and move speed. Both paths
 * start the load paused, so the new scene waits for activation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using Facebook.Unity;

public partial class ForMainMenu : MonoBehaviour, IRewardedVideoAdListener
{
	public void QuikStartShop()
	{
		// Number of entries in weapons marked "yes" in PlayerPrefs; it is only computed and used
		// when scene is 2.
		int count = 0;

		// Both "null" and an empty string mean that slot has no bought weapon, so the equipped
		// weapon is left unchanged.
		if(PlayerPrefs.GetString("firstBuyingWeapon")!="null" & PlayerPrefs.GetString("firstBuyingWeapon")!=string.Empty)
		{
			PlayerPrefs.SetString("firstWeapon",PlayerPrefs.GetString("firstBuyingWeapon"));
			// allBullets is matched to allWeapons by index, so the two lists must stay in the same
			// order and allBullets must be at least as long.
			for(int i=0;i<allWeapons.Count;i++)
			{
				if(PlayerPrefs.GetString("firstBuyingWeapon")==allWeapons[i].name)
				{
					PlayerPrefs.SetString("firstWeaponBullets",allBullets[i].name);
					break;
				}
			}
		}
		if(PlayerPrefs.GetString("secondBuyingWeapon")!="null" & PlayerPrefs.GetString("secondBuyingWeapon")!=string.Empty)
		{
			PlayerPrefs.SetString("secondWeapon",PlayerPrefs.GetString("secondBuyingWeapon"));
			for(int i=0;i<allWeapons.Count;i++)
			{
				if(PlayerPrefs.GetString("secondBuyingWeapon")==allWeapons[i].name)
				{
					PlayerPrefs.SetString("secondWeaponBullets",allBullets[i].name);
					break;
				}
			}
		}
		PlayerPrefs.Save();

		if(PlayerPrefs.GetString("firstWeapon") != string.Empty)
		{

			// If the equipped name is the "_black" form of allWeapons[i], the ammo count is taken
			// from that weapon's bullet key. When the plain weapon is owned, the slot switches to
			// the plain name; for example "Gun_black" becomes "Gun" when PlayerPrefs "Gun" is
			// "yes".
			for(int i=0;i<allWeapons.Count;i++)
			{
				if(PlayerPrefs.GetString("firstWeapon")==allWeapons[i].name+"_black")
				{
					PlayerPrefs.SetInt("firstWeaponBulletsCount",PlayerPrefs.GetInt(allBullets[i].name));
					PlayerPrefs.Save();

					if(PlayerPrefs.GetString(allWeapons[i].name)=="yes")
					{	
						PlayerPrefs.SetString("firstWeapon",allWeapons[i].name);
						PlayerPrefs.Save();
						break;
					}
				}
				
			}

			// Sprites are loaded from Resources by the stored name; "as Sprite" leaves the image
			// with no sprite when no asset of that name exists.
			weaponOne.GetComponent<Image>().sprite = Resources.Load(PlayerPrefs.GetString("firstWeapon"),typeof(Sprite)) as Sprite;
			weaponOne.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load(PlayerPrefs.GetString("firstWeaponBullets"),typeof(Sprite)) as Sprite;
			for(int i=0;i<allWeapons.Count;i++)
			{
				// allWeaponsBad is read with the same index as allWeapons, so it must be at least
				// as long. The label shows the stored count for the matching bullet key.
				if(PlayerPrefs.GetString("firstWeapon")==allWeapons[i].name||PlayerPrefs.GetString("firstWeapon")==allWeaponsBad[i].name)
				{
					weaponOne.transform.GetChild(0).GetComponentInChildren<Text>().text = (PlayerPrefs.GetInt(allBullets[i].name)).ToString();
				}
			}

		}
		if(PlayerPrefs.GetString("secondWeapon")!=string.Empty)
		{
			
			for(int i=0;i<allWeapons.Count;i++)
			{
				if(PlayerPrefs.GetString("secondWeapon")==allWeapons[i].name+"_black")
				{
					PlayerPrefs.SetInt("secondWeaponBulletsCount",PlayerPrefs.GetInt(allBullets[i].name));
					PlayerPrefs.Save();

					if(PlayerPrefs.GetString(allWeapons[i].name)=="yes")
					{
						PlayerPrefs.SetString("secondWeapon",allWeapons[i].name);
						PlayerPrefs.Save();
						break;
					}
				}

			}

			weaponTwo.GetComponent<Image>().sprite = Resources.Load(PlayerPrefs.GetString("secondWeapon"),typeof(Sprite)) as Sprite;
			weaponTwo.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load(PlayerPrefs.GetString("secondWeaponBullets"),typeof(Sprite)) as Sprite;
			for(int i=0;i<allWeapons.Count;i++)
			{
				if(PlayerPrefs.GetString("secondWeapon")==allWeapons[i].name || PlayerPrefs.GetString("secondWeapon")==allWeaponsBad[i].name)
				{
					weaponTwo.transform.GetChild(0).GetComponentInChildren<Text>().text = (PlayerPrefs.GetInt(allBullets[i].name)).ToString();
				}
			}

		}
		PlayerPrefs.Save();

		// With exactly one owned weapon, the plus/minus buttons are disabled, since there is
		// nothing to switch to. Two or more owned weapons enable them, and zero leaves them as
		// they were.
		if(scene==2)
		{
			for(int i=0;i<weapons.Count;i++)
			{
				if(PlayerPrefs.GetString(weapons[i].name) == "yes")
				{
					count = count + 1;
				}
			}		
			if(count==1)
			{
				plus1.GetComponent<Button>().interactable = false;
				minus1.GetComponent<Button>().interactable = false;		
				plus2.GetComponent<Button>().interactable = false;
				minus2.GetComponent<Button>().interactable = false;		
			}
			if(count>=2)
			{
				plus1.GetComponent<Button>().interactable = true;
				minus1.GetComponent<Button>().interactable = true;		
				plus2.GetComponent<Button>().interactable = true;
				minus2.GetComponent<Button>().interactable = true;		
			}
		}
			
		// ForRules reads this key and only runs the first-game tutorial while it is not "no".
		PlayerPrefs.SetString("FirstGame","no");
		PlayerPrefs.Save();


		backgroundLoadLevel.SetActive(true);

		if(PlayerPrefs.GetString("firstWeapon") != string.Empty)
		{			
			for(int i=0;i<allWeapons.Count;i++)
			{
				if(PlayerPrefs.GetString("firstWeapon")==allWeapons[i].name||PlayerPrefs.GetString("firstWeapon")==allWeaponsBad[i].name)
				{
					weaponOne.transform.GetChild(0).GetComponentInChildren<Text>().text = (PlayerPrefs.GetInt(allBullets[i].name)).ToString();
				}
			}
		}
		if(PlayerPrefs.GetString("secondWeapon")!=string.Empty)
		{
			for(int i=0;i<allWeapons.Count;i++)
			{
				if(PlayerPrefs.GetString("secondWeapon")==allWeapons[i].name || PlayerPrefs.GetString("secondWeapon")==allWeaponsBad[i].name)
				{
					weaponTwo.transform.GetChild(0).GetComponentInChildren<Text>().text = (PlayerPrefs.GetInt(allBullets[i].name)).ToString();
				}
			}
		}
		PlayerPrefs.Save();
		// Stores how many children the scroll object has.
		PlayerPrefs.SetInt("CountItems",scroll.transform.childCount);

		// The "Shop" key holds a build index, so the int overload of the loader is used here.
		StartCoroutine("LoadSceneInt",PlayerPrefs.GetInt("Shop"));

		// The ammo count is read back from the label text; int.Parse throws on text that is not a
		// whole number, and an empty label is skipped.
		if(weaponOne.transform.GetChild(0).GetChild(0).GetComponent<Text>().text!=string.Empty)
		{
			PlayerPrefs.SetInt("firstWeaponBulletsCount",int.Parse(weaponOne.transform.GetChild(0).GetChild(0).GetComponent<Text>().text));
		}
		if(weaponTwo.transform.GetChild(0).GetChild(0).GetComponent<Text>().text!=string.Empty)
		{
			PlayerPrefs.SetInt("secondWeaponBulletsCount",int.Parse(weaponTwo.transform.GetChild(0).GetChild(0).GetComponent<Text>().text));
		}	
		// Owning "Speed" gives a move speed of 6 instead of 5.
		if(PlayerPrefs.GetString("Speed")=="yes")
		{
			PlayerPrefs.SetFloat("MooveSpeed",6f);
		}
		else
		{
			PlayerPrefs.SetFloat("MooveSpeed",5f);
		}
		PlayerPrefs.Save();
		this.CloseiTween(backgroundStartShop.gameObject);
		// After this, StartShop would load "Shop_10", since it uses numberShop + 1.
		numberShop = 9;

		// This stops the loader coroutine as well. The AsyncOperation already held in AsOp keeps
		// loading without it.
		StopAllCoroutines();
	}

	private IEnumerator LoadScene(string number)
	{
		// With allowSceneActivation false, Unity loads up to 90% progress and does not switch
		// scenes until the flag on AsOp becomes true. The yield therefore keeps waiting until
		// then.
		AsOp = SceneManager.LoadSceneAsync(number);
		AsOp.allowSceneActivation=false;
		yield return AsOp;

	}
	private IEnumerator LoadSceneInt(int number)
	{
		AsOp = SceneManager.LoadSceneAsync(number);
		AsOp.allowSceneActivation=false;
		yield return AsOp;
	}
	public void StartShop()
	{
	
		PlayerPrefs.SetInt("CountItems",scroll.transform.childCount);

		// The scene is picked by name; for example, numberShop 0 loads "Shop_1".
		StartCoroutine("LoadScene","Shop_" + (numberShop + 1).ToString());

		if(weaponOne.transform.GetChild(0).GetComponentInChildren<Text>().text!=string.Empty)
		{
			PlayerPrefs.SetInt("firstWeaponBulletsCount",int.Parse(weaponOne.transform.GetChild(0).GetComponentInChildren<Text>().text));
		}
		if(weaponTwo.transform.GetChild(0).GetComponentInChildren<Text>().text!=string.Empty)
		{
			PlayerPrefs.SetInt("secondWeaponBulletsCount",int.Parse(weaponTwo.transform.GetChild(0).GetComponentInChildren<Text>().text));
		}		

		// A new player without a stored hero gets "FatWoman".
		if(PlayerPrefs.GetString("Hero")==string.Empty)
		{
			PlayerPrefs.SetString("Hero","FatWoman");
		}
		if(PlayerPrefs.GetString("Speed")=="yes")
		{
			PlayerPrefs.SetFloat("MooveSpeed",6f);
		}
		else
		{
			PlayerPrefs.SetFloat("MooveSpeed",5f);
		}
		PlayerPrefs.Save();
		this.CloseiTween(backgroundStartShop.gameObject);
		backgroundLoadLevel.SetActive(true);

		StopAllCoroutines();
	}

}
