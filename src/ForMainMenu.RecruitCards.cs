/*
 * Manages recruit cards and shop carousels in the main menu, keeping counters in PlayerPrefs. A
 * recruit's current hp lives under its object name plus "hp", its maximum under name plus "Allhp",
 * and its spare heals under "health_" plus the name's last character. SelectReqruit shows a card,
 * installs its weapon and heals it automatically through HealingReqruit if a heal is left and hp
 * is below maximum. The six select methods move through shop lists, where exactly one entry is
 * expected to be active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using Stores;
using UnityEngine.Purchasing;
using System.Xml.Serialization;

public partial class ForMainMenu : MonoBehaviour, IRewardedVideoAdListener {

	/// <summary>
	/// Spends one heal and restores the recruit's hp to the number shown in card child 7. The heal
	/// key uses only the name's last character, so "BackgroundBuyRecruit_3" reads "health_3", and a
	/// two-digit suffix would collapse to its final digit. Nothing happens when that counter is 0
	/// or below.
	/// </summary>
	public void HealingReqruit(GameObject newReqruit){
		if(PlayerPrefs.GetInt("health_"+newReqruit.name.Substring(newReqruit.name.Length-1, 1))>0){
			InstMusic (healing);
			PlayerPrefs.SetInt ("health_"+newReqruit.name.Substring(newReqruit.name.Length-1, 1), PlayerPrefs.GetInt("health_"+newReqruit.name.Substring(newReqruit.name.Length-1, 1))-1);
			newReqruit.transform.GetChild (0).GetChild(0).GetChild(10).GetChild(0).GetComponent<Text> ().text = PlayerPrefs.GetInt("health_"+newReqruit.name.Substring(newReqruit.name.Length-1, 1))+"/10";
			// The refill reads child 7's text, not the "Allhp" key, so int.Parse throws if that
			// label isn't a plain integer.
			PlayerPrefs.SetInt (newReqruit.name + "hp", int.Parse(newReqruit.transform.GetChild (0).GetChild(0).GetChild(7).GetComponent<Text> ().text));
			PlayerPrefs.Save ();
			// Refreshes every security label from PlayerPrefs, assuming securitys[i] belongs to
			// "BackgroundBuyRecruit_" plus i+1. An hp of exactly 1 is shown in red.
			for(int i = 0; i < securitys.Count; i++){
				securitys [i].transform.GetChild(2).GetComponent<Text> ().text = PlayerPrefs.GetInt("BackgroundBuyRecruit_"+(i+1).ToString()+"hp")
					+"/"+PlayerPrefs.GetInt("BackgroundBuyRecruit_"+(i+1).ToString()+"Allhp");
				if(PlayerPrefs.GetInt("BackgroundBuyRecruit_"+(i+1).ToString()+"hp")==1){
					securitys [i].transform.GetChild (2).GetComponent<Text> ().color = Color.red;
				}else
					securitys [i].transform.GetChild (2).GetComponent<Text> ().color = Color.white;
				
			}
			newReqruit.transform.GetChild (0).GetChild (0).GetChild (8).gameObject.SetActive (false);
			newReqruit.transform.GetChild (0).GetChild (0).GetChild (6).GetComponent<Text> ().text = PlayerPrefs.GetInt(newReqruit.name+"hp")
				+"/"+ PlayerPrefs.GetInt(newReqruit.name+"Allhp");
			if (PlayerPrefs.GetInt(newReqruit.name+"hp") == 1) {
				newReqruit.transform.GetChild (0).GetChild (0).GetChild (6).GetComponent<Text> ().color = Color.red;
			}else
				newReqruit.transform.GetChild (0).GetChild (0).GetChild (6).GetComponent<Text> ().color = Color.white;
			
			// Resets the heal icon to its start sprite and stops changeSprite, which SelectReqruit
			// turns on while hp is below maximum.
			newReqruit.transform.GetChild (0).GetChild (0).GetChild (10).GetComponent<Image> ().sprite = newReqruit.transform.GetChild (0).GetChild (0).GetChild (10).GetComponent<changeSprite> ().sprStart;
			newReqruit.transform.GetChild (0).GetChild (0).GetChild (10).GetComponent<changeSprite> ().enabled = false;
			for(int i = 0; i < securitys_1.Count; i++){
				securitys_1[i].GetComponent<SelectWeaponSecurity>().AnimationUpdate();
			}
			// securitys_3 uses the same index, so it must hold at least as many entries as
			// securitys_2.
			for(int i = 0; i < securitys_2.Count; i++){
				securitys_2[i].GetComponent<SelectWeaponSecurity>().AnimationUpdate();
				securitys_3[i].GetComponent<SelectWeaponSecurity>().AnimationUpdate();
			}

		}
	}
	/// <summary>
	/// Fills in a recruit card. The later auto-heal runs after the hp label is first written, so
	/// the label is written again inside HealingReqruit.
	/// </summary>
	public void SelectReqruit(GameObject newReqruit){
		// Starts the heal-icon animation whenever hp is not at maximum, even when no heals are
		// left.
		if (PlayerPrefs.GetInt(newReqruit.name+"hp") != PlayerPrefs.GetInt(newReqruit.name+"Allhp")) {
			newReqruit.transform.GetChild (0).GetChild (0).GetChild (10).GetComponent<changeSprite> ().enabled = true;
		}
		if (PlayerPrefs.GetInt(newReqruit.name+"hp") > 0) {
			newReqruit.transform.GetChild (0).GetChild (0).GetChild (6).GetComponent<Text> ().text = PlayerPrefs.GetInt(newReqruit.name+"hp")
				+ "/" + newReqruit.transform.GetChild (0).GetChild (0).GetChild (7).GetComponent<Text> ().text;
			if (PlayerPrefs.GetInt (newReqruit.name + "hp") == 1) {
				newReqruit.transform.GetChild (0).GetChild (0).GetChild (6).GetComponent<Text> ().color = Color.red;
			} else
				newReqruit.transform.GetChild (0).GetChild (0).GetChild (6).GetComponent<Text> ().color = Color.white;
		}
		// Hides the card's purchase-related children and installs the weapon only for living
		// recruits. Names other than suffixes 1 to 5 get no weapon.
		if(PlayerPrefs.GetInt(newReqruit.name+"hp")>0){
			newReqruit.transform.GetChild (0).GetChild (0).GetChild (0).gameObject.SetActive (false);
			newReqruit.transform.GetChild (0).GetChild (0).GetChild (1).GetChild (2).gameObject.SetActive (false);
			newReqruit.transform.GetChild (0).GetChild (0).GetChild (1).GetChild (3).gameObject.SetActive (false);
			newReqruit.transform.GetChild (0).GetChild (0).GetChild (4).gameObject.SetActive (false);
			if (newReqruit.name == "BackgroundBuyRecruit_1") {
				InstallWeapon (newReqruit, "1security", "1securityMat", "1sec");
				newReqruit.transform.GetChild (0).GetChild (0).GetChild (10).GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt("health_1")+ "/10";
			} else if (newReqruit.name == "BackgroundBuyRecruit_2") {
				InstallWeapon (newReqruit, "2security", "2securityMat", "2sec");
				newReqruit.transform.GetChild (0).GetChild (0).GetChild (10).GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt("health_2")+ "/10";
			} else if (newReqruit.name == "BackgroundBuyRecruit_3") {
				InstallWeapon (newReqruit, "3security", "3securityMat", "3sec");
				newReqruit.transform.GetChild (0).GetChild (0).GetChild (10).GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt("health_3")+ "/10";
			} else if (newReqruit.name == "BackgroundBuyRecruit_4") {
				InstallWeapon (newReqruit, "4security", "4securityMat", "4sec");
				newReqruit.transform.GetChild (0).GetChild (0).GetChild (10).GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt("health_4")+ "/10";
			} else if (newReqruit.name == "BackgroundBuyRecruit_5") {
				InstallWeapon (newReqruit, "5security", "5securityMat", "5sec");
				newReqruit.transform.GetChild (0).GetChild (0).GetChild (10).GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt("health_5")+ "/10";
			}
		}
		// Heals automatically on selection. For example, hp 3 of 10 with health_2 = 4 leaves
		// health_2 at 3 and hp refilled. The non-short-circuit & evaluates both PlayerPrefs reads,
		// which has no side effect.
		if(PlayerPrefs.GetInt("health_"+newReqruit.name.Substring(newReqruit.name.Length-1, 1))>0 &
			PlayerPrefs.GetInt(newReqruit.name+"hp")<PlayerPrefs.GetInt(newReqruit.name+"Allhp")){
			HealingReqruit (newReqruit.gameObject);
		}
		SetiTween (newReqruit.gameObject);
	}
		
	/// <summary>
	/// Shows only the third shop list and hides the rest, so it needs at least three entries to
	/// show anything.
	/// </summary>
	public void SelectListWhats(){
		for(int i = 0; i < listInShop.Count; i++){
			if(i == 2){
				listInShop [i].SetActive (true);
			}else{
				listInShop [i].SetActive (false);
			}

		}

	}

	/// <summary>
	/// Moves to the next weapon and wraps from the last to index 0. If none is active, nothing
	/// changes. With a single entry, it is turned off and on again.
	/// </summary>
	public void selectNextWeaponBying(){
		for(int i = 0; i < toByingWeapons.Count; i++){
			if(toByingWeapons [i].activeSelf){
				if(i == toByingWeapons.Count-1){
					toByingWeapons [i].SetActive (false);
					toByingWeapons [0].SetActive (true);
				}else{
					toByingWeapons [i].SetActive (false);
					toByingWeapons [i + 1].SetActive (true);
				}
				// Without this break, the entry just activated would be found active on the next
				// pass and the selection would run to the end.
				break;
			}
		}
	}
	/// <summary>
	/// Mirrors selectNextWeaponBying backwards, wrapping from index 0 to the last entry.
	/// </summary>
	public void selectPrevWeaponBying(){
		for(int i = 0; i < toByingWeapons.Count; i++){
			if(toByingWeapons [i].activeSelf){
				if(i == 0){
					toByingWeapons [i].SetActive (false);
					toByingWeapons [toByingWeapons.Count - 1].SetActive (true);
				}else{
					toByingWeapons [i].SetActive (false);
					toByingWeapons [i - 1].SetActive (true);
				}
				break;
			}
		}
	}



	/// <summary>
	/// Uses the same first-active, wrap-around stepping as the weapon carousel, applied to
	/// toByingBullets.
	/// </summary>
	public void selectNextBulletBying(){
		for(int i = 0; i < toByingBullets.Count; i++){
			if(toByingBullets [i].activeSelf){
				if(i == toByingBullets.Count-1){
					toByingBullets [i].SetActive (false);
					toByingBullets [0].SetActive (true);
				}else{
					toByingBullets [i].SetActive (false);
					toByingBullets [i + 1].SetActive (true);
				}
				break;
			}
		}
	}
	/// <summary>
	/// Steps the bullet carousel backwards, wrapping from 0 to Count - 1.
	/// </summary>
	public void selectPrevBulletBying(){
		for(int i = 0; i < toByingBullets.Count; i++){
			if(toByingBullets [i].activeSelf){
				if(i == 0){
					toByingBullets [i].SetActive (false);
					toByingBullets [toByingBullets.Count - 1].SetActive (true);
				}else{
					toByingBullets [i].SetActive (false);
					toByingBullets [i - 1].SetActive (true);
				}
				break;
			}
		}
	}



	/// <summary>
	/// Uses the same forward stepping over toByingItems, and the break again stops the loop from
	/// chaining.
	/// </summary>
	public void selectNextItemsBying(){
		for(int i = 0; i < toByingItems.Count; i++){
			if(toByingItems [i].activeSelf){
				if(i == toByingItems.Count-1){
					toByingItems [i].SetActive (false);
					toByingItems [0].SetActive (true);
				}else{
					toByingItems [i].SetActive (false);
					toByingItems [i + 1].SetActive (true);
				}
				break;
			}
		}
	}
	/// <summary>
	/// Steps the items carousel backwards with wrap-around. An empty list or no active entry leaves
	/// it unchanged.
	/// </summary>
	public void selectPrevItemsBying(){
		for(int i = 0; i < toByingItems.Count; i++){
			if(toByingItems [i].activeSelf){
				if(i == 0){
					toByingItems [i].SetActive (false);
					toByingItems [toByingItems.Count - 1].SetActive (true);
				}else{
					toByingItems [i].SetActive (false);
					toByingItems [i - 1].SetActive (true);
				}
				break;
			}
		}
	}

}
