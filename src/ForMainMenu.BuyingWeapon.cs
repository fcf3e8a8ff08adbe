/*
 * Spends the player's money on the weapon shown in the `newWeapon` offer and records the purchase
 * in PlayerPrefs. It tracks the two most recently bought weapons by sprite name, plays a sound and
 * hides the offer. It then selects the new weapon through `SetBuyingWeapon` and grants starting
 * ammo for it. It reads price, icon and child objects from `newWeapon` by fixed child indexes, so
 * the offer's hierarchy must keep that order.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;


public partial class ForMainMenu : MonoBehaviour, IRewardedVideoAdListener
{
    
	
///Покупка оружия
	public void BuyingWeapon(){
		// The price is the Text under child 2 of the offer. `int.Parse` throws if that text is not
		// a whole number, and then nothing is written. For example, Money 500 with price "120"
		// leaves 380.
		PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - int.Parse(newWeapon.transform.GetChild(2).GetComponentInChildren<Text>().text));
		
		minusMoney.GetComponentInChildren<Text>().color = Color.red;
		// The same price text is shown with a leading minus sign, so the example above shows
		// "-120".
		minusMoney.GetComponentInChildren<Text>().text = "-" + newWeapon.transform.GetChild(2).GetComponentInChildren<Text>().text;
		
		money.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Money").ToString();
		
		// Ownership is keyed by the offer object's name, and the selection checks below read this
		// key.
		PlayerPrefs.SetString(newWeapon.name, "yes");
		
		//2 оружия
		if(PlayerPrefs.GetString("firstBuyingWeapon") == "null" & PlayerPrefs.GetString("secondBuyingWeapon") == "null"){
			// The string "null" marks an empty slot. Both slots empty puts the new icon in the
			// first slot. With the first slot empty and the second filled, no branch matches and
			// neither slot changes.
			PlayerPrefs.SetString("firstBuyingWeapon", newWeapon.transform.GetChild(1).GetChild(1).GetComponent<Image>().sprite.name);
		}	
		else if(PlayerPrefs.GetString("firstBuyingWeapon") != "null" & PlayerPrefs.GetString("secondBuyingWeapon") != "null"){
			// Both slots full shifts them: first A and second B, after buying C, become B and C.
			PlayerPrefs.SetString("firstBuyingWeapon", PlayerPrefs.GetString("secondBuyingWeapon"));
			PlayerPrefs.SetString("secondBuyingWeapon", newWeapon.transform.GetChild(1).GetChild(1).GetComponent<Image>().sprite.name);
		}
		
		else if(PlayerPrefs.GetString("firstBuyingWeapon") != "null"&PlayerPrefs.GetString("secondBuyingWeapon")== "null"){
			PlayerPrefs.SetString("secondBuyingWeapon", newWeapon.transform.GetChild(1).GetChild(1).GetComponent<Image>().sprite.name);
		}
		
		// The icon's sprite name gets its own owned flag, separate from the object-name flag.
		PlayerPrefs.SetString(newWeapon.transform.GetChild(1).GetChild(1).GetComponent<Image>().sprite.name, "yes");
		// Persists the money and ownership changes before the sound and UI updates.
		PlayerPrefs.Save();
		
		InstMusic(buyingWeapon);
		
		// Hides the offer's image along with children 0 and 3.
		newWeapon.GetComponent<Image>().enabled = false;
		newWeapon.transform.GetChild(0).gameObject.SetActive(false);
		newWeapon.transform.GetChild(3).gameObject.SetActive(false);
				
				
		//выбрать купленое оружие
			if(PlayerPrefs.GetString("Handgun") == "yes" & newWeapon.name == "Handgun"){
				SetBuyingWeapon(0);
			}
			
			if(PlayerPrefs.GetString("Revolver") == "yes" & newWeapon.name == "Revolver"){
				SetBuyingWeapon(1);
				
				PlayerPrefs.SetInt("ammo_Ico_1_1_glock", PlayerPrefs.GetInt("ammo_Ico_1_1_glock") + 6);
			}
			
			if(PlayerPrefs.GetString("Riffle") == "yes" & newWeapon.name == "Riffle"){
				SetBuyingWeapon(4);
				
				// Riffle and Double both add to this shotgun ammo key.
				PlayerPrefs.SetInt("ammo_Ico_3_1_shotgun", PlayerPrefs.GetInt("ammo_Ico_3_1_shotgun") + 8);
			}
			
			
			
			if(PlayerPrefs.GetString("Thompson") == "yes" & newWeapon.name == "Thompson"){
				SetBuyingWeapon(6);
				
				PlayerPrefs.SetInt("ammo_Ico_2_2_tompson", PlayerPrefs.GetInt("ammo_Ico_2_2_tompson") + 50);
			}
			
			if(PlayerPrefs.GetString("M16") == "yes" & newWeapon.name == "M16"){
			SetBuyingWeapon(7);
			
			PlayerPrefs.SetInt("ammo_M16", PlayerPrefs.GetInt("ammo_M16") + 30);
			}
			
			if(PlayerPrefs.GetString("Autogun") == "yes" & newWeapon.name == "Autogun"){
			SetBuyingWeapon(8);
			
			PlayerPrefs.SetInt("ammo_Ico_2_3_ak47", PlayerPrefs.GetInt("ammo_Ico_2_3_ak47") + 30);
			}
			
			if(PlayerPrefs.GetString("Machinegun") == "yes" & newWeapon.name == "Machinegun"){
			SetBuyingWeapon(9);
			
			PlayerPrefs.SetInt("ammo_Ico_4_1_machingun", PlayerPrefs.GetInt("ammo_Ico_4_1_machingun") + 200);
			}
			
			if(PlayerPrefs.GetString("Launcher") == "yes" & newWeapon.name == "Launcher"){
			SetBuyingWeapon(10);
			
			PlayerPrefs.SetInt("ammo_Ico_5_2_bazooka", PlayerPrefs.GetInt("ammo_Ico_5_2_bazooka") + 1);
			}
			
			if(PlayerPrefs.GetString("Gold_AK") == "yes" & newWeapon.name == "Gold_AK"){
			SetBuyingWeapon(11);
			
			PlayerPrefs.SetInt("ammo_Ico_gold_2_3_ak47", PlayerPrefs.GetInt("ammo_Ico_gold_2_3_ak47") + 30);
			}
			
			
			

			if(PlayerPrefs.GetString("Desert") == "yes" & newWeapon.name == "Desert"){
				SetBuyingWeapon(2);
				
				PlayerPrefs.SetInt("ammo_Desert", PlayerPrefs.GetInt("ammo_Desert") + 7);
			}
			
			if(PlayerPrefs.GetString("Uzi") == "yes" & newWeapon.name == "Uzi"){
				SetBuyingWeapon(5);
				
				PlayerPrefs.SetInt("ammo_Uzi", PlayerPrefs.GetInt("ammo_Uzi") + 30);
			}
			
			if(PlayerPrefs.GetString("Double") == "yes" & newWeapon.name == "Double"){
				SetBuyingWeapon(3);
				
				PlayerPrefs.SetInt("ammo_Ico_3_1_shotgun", PlayerPrefs.GetInt("ammo_Ico_3_1_shotgun") + 8);
			}
			
			
		
		// A second save is needed because the ammo grants come after the first one.
		PlayerPrefs.Save();
		//Закрытие анимации
		
		CloseiTween(backgroundBuyNewWeapon.gameObject);
	}
}
