/*
 * Main-menu handlers for the task board, currency packs and kits, the free-money rewarded video,
 * hero and skin selection, and the weapon and item description panels. Most state lives in
 * PlayerPrefs: Money, Person (an index into the hero lists), skin{i} ownership flags, task
 * progress and CurArmor. Handlers read and write those keys, then refresh labels from them. Hero
 * browsing moves one active index across two parallel lists, heroes_1 and heroes_2, and each
 * browse method ends with SetWeaponsOnSkinsHero. The free-money flow is split: GetMoney shows the
 * ad, and the reward is only added in onRewardedVideoFinished.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using UnityEngine.Analytics;

public partial class ForMainMenu : MonoBehaviour, IRewardedVideoAdListener
{
	public void OpenTasks()
	{
		// selectShop is 1-based, so shop 1 opens allTasks[0]; a value of 0 or above the list size
		// would index out of range.
		SetiTween (allTasks[PlayerPrefs.GetInt ("selectShop") - 1].gameObject);

		var taskPanel = allTasks[PlayerPrefs.GetInt ("selectShop") - 1].GetComponent<Tasks>();
		// Progress for row j is stored under "Tasks{shop}_{j+1}", e.g. shop 2, row 0 reads
		// "Tasks2_1". The row's third child holds the target text, and its first child is
		// rewritten as "progress/target".
		for (int j = 0; j < taskPanel.levelsTasks.Count; j++) 
		{	
			taskPanel.levelsTasks [j].transform.GetChild (0).GetComponent<Text>().text = PlayerPrefs.GetInt ("Tasks" + PlayerPrefs.GetInt ("selectShop").ToString () + "_" + (j + 1).ToString ()) + "/" + taskPanel.levelsTasks [j].transform.GetChild (2).GetComponent<Text>().text;
			// Completion needs progress to equal the parsed target exactly, so a progress value
			// that overshoots the target never flips the row to its done state.
			if (PlayerPrefs.GetInt ("Tasks" + PlayerPrefs.GetInt ("selectShop").ToString () + "_" + (j + 1).ToString ()) == int.Parse (taskPanel.levelsTasks [j].transform.GetChild (2).GetComponent<Text>().text)) {
				taskPanel.levelsTasks [j].transform.GetChild (1).GetChild (0).gameObject.SetActive (true);
				taskPanel.levelsTasks [j].transform.GetChild (1).GetChild (1).gameObject.SetActive (false);
			}

		}
		// Shop 5 adjusts its rows after the generic pass, so these writes win over what the loop
		// just set.
		if (PlayerPrefs.GetInt ("selectShop") == 5)
		{
			// Row 3 stores progress scaled by 1000 and is shown out of 100 with one decimal, e.g.
			// 12345 becomes 12.345 and then "12.3/100".
			float friends = PlayerPrefs.GetInt ("Tasks5_4") / 1000f;
			taskPanel.levelsTasks[3].transform.GetChild (0).GetComponent<Text>().text = Math.Round(friends, 1) + "/100";

			// The rows form chains 1 → 2 → 10 → 11 and 7 → 8: when a row's done marker is active
			// it is hidden and its successor shown. Because the checks run in this order, one call
			// can cascade through several finished rows in the first chain.
			if (taskPanel.levelsTasks [1].transform.GetChild (1).GetChild (0).gameObject.activeSelf) {
				taskPanel.levelsTasks [1].SetActive (false);
				taskPanel.levelsTasks [2].SetActive (true);
			}
			if (taskPanel.levelsTasks [2].transform.GetChild (1).GetChild (0).gameObject.activeSelf) {
				taskPanel.levelsTasks [2].SetActive (false);
				taskPanel.levelsTasks [10].SetActive (true);
			}
			if (taskPanel.levelsTasks [10].transform.GetChild (1).GetChild (0).gameObject.activeSelf) {
				taskPanel.levelsTasks [10].SetActive (false);
				taskPanel.levelsTasks [11].SetActive (true);
			}
			if (taskPanel.levelsTasks [7].transform.GetChild (1).GetChild (0).gameObject.activeSelf) {
				taskPanel.levelsTasks [7].SetActive (false);
				taskPanel.levelsTasks [8].SetActive (true);
			}
		}
	}

	public void BuyPack1()
	{
		// Each pack delegates the purchase to Test.Instance, then redraws the money label from the
		// stored Money value right after the call returns.
		Test.Instance.Buy5 ();

		money.transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt ("Money").ToString ();
	}

	public void BuyPack2()
	{
		Test.Instance.Buy15 ();

		money.transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt ("Money").ToString ();
	}

	public void BuyPack3()
	{
		Test.Instance.Buy30 ();

		money.transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt ("Money").ToString ();
	}

	public void BuyPack4()
	{
		Test.Instance.Buy50 ();

		money.transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt ("Money").ToString ();
	}

	public void BuyPack5()
	{
		Test.Instance.Buy500 ();

		money.transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt ("Money").ToString ();
	}

	public void OpenURL()
	{
		// Hands a fixed address to Application.OpenURL, which opens it outside the game.
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.zalvafen.BlackFridayZombieShops");
	}


	public void BuyKit_1()
	{
		// The kit buttons only forward to the matching Test.Instance method and do not touch the
		// money label here.
		Test.Instance.BuyKit_1 ();
	}

	public void BuyKit_2()
	{
		Test.Instance.BuyKit_2 ();
	}

	public void BuyKit_3()
	{
		Test.Instance.BuyKit_3 ();
	}

	public void BuyKit_4()
	{
		Test.Instance.BuyKit_4 ();
	}

	public void OpenGetMoney()
	{
		// SetiTween and CloseiTween are the shared open/close helpers for the menu's overlay
		// panels.
		SetiTween (backgroundFreeMoney.gameObject);
	}

	public void CloseGetMoney()
	{
		CloseiTween (backgroundFreeMoney.gameObject);
	}

	public void AnalyticsAdds()
	{
		var parameters = new Dictionary<string, object>();
		string ads = PlayerPrefs.GetString ("Ads");
		// The event carries the count as it was before this call, e.g. "3" is sent and "4" is then
		// stored.
		parameters.Add ("ads", ads);
		Analytics.CustomEvent ("Ads", parameters);

		// "Ads" is kept as a string and parsed as an int; the first-run defaults start it at "0".
		PlayerPrefs.SetString ("Ads", (int.Parse(PlayerPrefs.GetString ("Ads")) + 1).ToString());
		PlayerPrefs.Save ();
	}

	public void GetMoney()
	{
		// Only requests the rewarded video; the 500 coins are added in onRewardedVideoFinished
		// once the ad reports completion.
		Appodeal.show (Appodeal.REWARDED_VIDEO);
		InstMusic (buyingMoney);
		// The current time is saved as a string under FreeMoney, and both money panels are closed
		// before the video plays.
		PlayerPrefs.SetString ("FreeMoney", DateTime.Now.ToString ());
		CloseiTween (backgroundFreeMoney.gameObject);
		CloseiTween (backgroundNoMoney.gameObject);	
		// free_money stays true until onRewardedVideoFinished clears it, marking that a reward is
		// pending.
		free_money = true;
		// The analytics count goes up when the ad is requested, whether or not the video is later
		// finished.
		AnalyticsAdds ();
	}

	#region Video callback handlers

	/// <summary>
	/// These empty handlers exist because IRewardedVideoAdListener requires them; load, show and
	/// close events change nothing here.
	/// </summary>
	public void onRewardedVideoFailedToLoad ()
	{
	}

	public void onRewardedVideoLoaded ()
	{
	}

	public void onRewardedVideoShown()
	{
	}

	public void onRewardedVideoClosed()
	{
	}

	/// <summary>
	/// The amount and name passed in are ignored; the reward is always a fixed 500. minusMoney is
	/// the same popup label that BuySkinHero paints red for spending, so it is recoloured green
	/// here.
	/// </summary>
	public void onRewardedVideoFinished (int amount, string name)
	{
		minusMoney.GetComponentInChildren<UnityEngine.UI.Text> ().color = Color.green;
		minusMoney.GetComponentInChildren<UnityEngine.UI.Text> ().text = "+ " + 500;

		// Saving right away keeps the reward stored even if the app is closed before the next
		// save.
		PlayerPrefs.SetInt ("Money", PlayerPrefs.GetInt ("Money") + 500);
		PlayerPrefs.Save ();

		money.transform.GetChild (0).GetComponent<UnityEngine.UI.Text> ().text = PlayerPrefs.GetInt("Money").ToString();
		free_money = false;
	}

	#endregion

	//Выбор экипировки
	public void OpenSelectSecurity()
	{
		// Opens the weapon shop as usual, then switches its inner panel by hiding the first child
		// and showing the fourth.
		OpenWeaponShop ();
		backgroundWeaponShop.transform.GetChild (0).GetChild (0).GetChild (0).gameObject.SetActive (false);
		backgroundWeaponShop.transform.GetChild (0).GetChild (0).GetChild (3).gameObject.SetActive (true);

	}
		
	public void BuySkinHero(UnityEngine.UI.Text sell)
	{
		// The price is parsed from the button's label, so the label must hold a plain integer.
		// Example: Money 1200 and price 800 pass the check and leave 400.
		if (PlayerPrefs.GetInt ("Money") >= int.Parse (sell.text)) {
			PlayerPrefs.SetInt ("Money", PlayerPrefs.GetInt ("Money") - int.Parse (sell.text));
			minusMoney.GetComponentInChildren<UnityEngine.UI.Text> ().color = Color.red;
			minusMoney.GetComponentInChildren<UnityEngine.UI.Text> ().text = "-" + sell.text;
			money.GetComponentInChildren<UnityEngine.UI.Text> ().text = PlayerPrefs.GetInt ("Money").ToString ();
			InstMusic (buyingWeapon);
			PlayerPrefs.Save ();


			// The skin goes to the first active entry in heroes_2, which is the hero currently on
			// screen. Its second-to-last child is hidden and its last child shown, the same swap
			// the browse methods apply when skin{i} is "yes".
			for (int i = 0; i < heroes_2.Count; i++) {
				if (heroes_2 [i].gameObject.activeSelf) {
					heroes_2 [i].transform.GetChild (heroes_2 [i].transform.childCount - 2).gameObject.SetActive (false);
					heroes_2 [i].transform.GetChild (heroes_2 [i].transform.childCount - 1).gameObject.SetActive (true);
					// Hiding the price label's parent takes the buy button away once the skin is
					// owned.
					sell.transform.parent.gameObject.SetActive (false);
					PlayerPrefs.SetString("skin" + i.ToString(), "yes");
					PlayerPrefs.Save ();
					break;
				}
			}
		} else {
			// When the price is not covered, Money is left as it is and the no-money panel opens
			// instead.
			SetiTween (backgroundNoMoney.gameObject);
			InstMusic (noMoney);
		}
	}

	public void CloseBackgroundNewSkin()
	{
		CloseiTween2 (backgroundSelectHero.gameObject);
	}
		
	public void OpenSelectHero()
	{
		// Every preview in heroes_2 is hidden so only the stored Person index is shown when the
		// panel opens.
		for (int i = 0; i < heroes_1.Count; i++) {
			heroes_2[i].SetActive (false);
		}

		heroes_2[PlayerPrefs.GetInt ("Person")].SetActive (true);

		// An owned skin is shown by swapping the last two children and hiding the sixth child of
		// the third-from-last child, the same layout the other browse methods use.
		if (PlayerPrefs.GetString ("skin" + PlayerPrefs.GetInt ("Person")) == "yes") {
			heroes_2[PlayerPrefs.GetInt ("Person")].transform.GetChild (heroes_2[PlayerPrefs.GetInt ("Person")].transform.childCount - 1).gameObject.SetActive (true);
			heroes_2[PlayerPrefs.GetInt ("Person")].transform.GetChild (heroes_2[PlayerPrefs.GetInt ("Person")].transform.childCount - 2).gameObject.SetActive (false);

			heroes_2[PlayerPrefs.GetInt ("Person")].transform.GetChild (heroes_2[PlayerPrefs.GetInt ("Person")].transform.childCount - 3).GetChild(5).gameObject.SetActive (false);

		}

		SetiTween (backgroundSelectHero.gameObject);
		SetWeaponsOnSkinsHero ();

	}

	public void RealCloseSelectHero()
	{
		// Closes without saving a choice: heroes_1 goes back to the stored Person, discarding any
		// browsing done in the panel.
		CloseiTween (backgroundSelectHero.gameObject);

		for (int i = 0; i < heroes_1.Count; i++) {
			heroes_1 [i].SetActive (false);
		}
		heroes_1[PlayerPrefs.GetInt ("Person")].SetActive (true);

		SetWeaponsOnSkinsHero ();
	}


	public void CloseSelectHero()
	{
		CloseiTween (backgroundSelectHero.gameObject);

		for (int i = 0; i < heroes_1.Count; i++) {
			heroes_1 [i].SetActive (false);
		}

		// The loop does not break, so if several previews are active the last active index becomes
		// Person.
		for (int i = 0; i < heroes_2.Count; i++) {
			if (heroes_2 [i].gameObject.activeSelf) {
				PlayerPrefs.SetInt ("Person", i);
			}
		}
		heroes_1[PlayerPrefs.GetInt ("Person")].SetActive (true);

		// The chosen hero's HeroParameters are copied into PlayerPrefs under the keys as written,
		// so other scenes can read them without the hero object.
		PlayerPrefs.SetFloat ("HeroHelath", heroes_1[PlayerPrefs.GetInt ("Person")].GetComponent<HeroParameters>().health);
		PlayerPrefs.SetFloat ("HeroSpeed", heroes_1[PlayerPrefs.GetInt ("Person")].GetComponent<HeroParameters>().speed);
		PlayerPrefs.SetFloat ("HeroAccur", heroes_1[PlayerPrefs.GetInt ("Person")].GetComponent<HeroParameters>().accur);
		PlayerPrefs.SetFloat ("HeroLucky", heroes_1[PlayerPrefs.GetInt ("Person")].GetComponent<HeroParameters>().lucky);
		PlayerPrefs.Save ();

		SetWeaponsOnSkinsHero ();
	}

	public void MoreSelectHero()
	{
		for (int i = 0; i < heroes_1.Count; i++) {
			if (heroes_1 [i].activeSelf) {
				// Before branching, heroes_2[0] is always set to the skinned look, whichever index
				// was found active.
				heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 1).gameObject.SetActive (true);
				heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 2).gameObject.SetActive (false);

				heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 3).GetChild(5).gameObject.SetActive (false);
				// Heroes come in pairs: even index is the base look and the odd index after it is
				// the skin. Stepping forward moves to the next pair's base (i + 2 from even, i + 1
				// from odd) and wraps to 0 from the last pair. This assumes six heroes.
				if (i == 0 || i == 2 || i == 4) {
					heroes_1 [i].SetActive (false);
					heroes_2 [i].SetActive (false);
					// From an even index, Count - 2 is the last pair's base, so it wraps to 0;
					// with six heroes, 4 goes to 0 and 2 goes to 4.
					if (i == heroes_1.Count - 2) {
						heroes_1 [0].SetActive (true);
						PlayerPrefs.Save ();

						heroes_2 [0].SetActive (true);
						if (PlayerPrefs.GetString ("skin" + 0.ToString ()) == "yes") {
							heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 1).gameObject.SetActive (true);
							heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 2).gameObject.SetActive (false);

							heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 3).GetChild(5).gameObject.SetActive (false);

						}
					} else {
						heroes_1 [i + 2].SetActive (true);
						PlayerPrefs.Save ();
						heroes_2 [i + 2].SetActive (true);

						if (PlayerPrefs.GetString ("skin" + (i + 2).ToString ()) == "yes") {
							heroes_2[i + 2].transform.GetChild (heroes_2[i + 2].transform.childCount - 1).gameObject.SetActive (true);
							heroes_2[i + 2].transform.GetChild (heroes_2[i + 2].transform.childCount - 2).gameObject.SetActive (false);

							heroes_2[i + 2].transform.GetChild (heroes_2[i + 2].transform.childCount - 3).GetChild(5).gameObject.SetActive (false);
						}
					}
				} else if (i == 1 || i == 3 || i == 5) {
					heroes_1 [i].SetActive (false);
					heroes_2 [i].SetActive (false);
					// From an odd index, Count - 1 is the last pair's skin and wraps to 0; 1 goes
					// to 2 and 3 goes to 4.
					if (i == heroes_1.Count - 1) {
						heroes_1 [0].SetActive (true);	
						PlayerPrefs.Save ();

						heroes_2 [0].SetActive (true);

						if (PlayerPrefs.GetString ("skin" + 0.ToString ()) == "yes") {
							heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 1).gameObject.SetActive (true);
							heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 2).gameObject.SetActive (false);

							heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 3).GetChild(5).gameObject.SetActive (false);
						}
					} else {
						heroes_1 [i + 1].SetActive (true);
						PlayerPrefs.Save ();
						heroes_2 [i + 1].SetActive (true);

						if (PlayerPrefs.GetString ("skin" + (i + 1).ToString ()) == "yes") {
							heroes_2[i + 1].transform.GetChild (heroes_2[i + 1].transform.childCount - 1).gameObject.SetActive (true);
							heroes_2[i + 1].transform.GetChild (heroes_2[i + 1].transform.childCount - 2).gameObject.SetActive (false);

							heroes_2[i + 1].transform.GetChild (heroes_2[i + 1].transform.childCount - 3).GetChild(5).gameObject.SetActive (false);
						}
					}
				}
				// The break stops the scan after the first active hero, so only one step is taken
				// per call.
				break;
			}
		}
		PlayerPrefs.Save ();

		SetWeaponsOnSkinsHero ();

	}

	public void LessSelectHero()
	{
		for (int i = 0; i < heroes_1.Count; i++) {
			if (heroes_1 [i].activeSelf) {
				// As in MoreSelectHero, heroes_2[0] is set to the skinned look before the branch
				// runs.
				heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 1).gameObject.SetActive (true);
				heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 2).gameObject.SetActive (false);

				heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 3).GetChild(5).gameObject.SetActive (false);

				if (i == 0 || i == 2 || i == 4) {
					heroes_1 [i].SetActive (false);
					heroes_2 [i].SetActive (false);
					// Stepping back from index 0 wraps to the last index, Count - 1, and not to
					// the last pair's even base.
					if (i == 0) {
						heroes_1 [heroes_1.Count - 1].SetActive (true);
						PlayerPrefs.Save ();
						heroes_2 [heroes_2.Count - 1].SetActive (true);

						if (PlayerPrefs.GetString ("skin" + (heroes_2.Count - 1).ToString ()) == "yes") {
							heroes_2[heroes_2.Count - 1].transform.GetChild (heroes_2[heroes_2.Count - 1].transform.childCount - 1).gameObject.SetActive (true);
							heroes_2[heroes_2.Count - 1].transform.GetChild (heroes_2[heroes_2.Count - 1].transform.childCount - 2).gameObject.SetActive (false);

							heroes_2[heroes_2.Count - 1].transform.GetChild (heroes_2[heroes_2.Count - 1].transform.childCount - 3).GetChild(5).gameObject.SetActive (false);
						}
					} else {
						heroes_1 [i - 2].SetActive (true);
						PlayerPrefs.Save ();
						heroes_2 [i - 2].SetActive (true);

						if (PlayerPrefs.GetString ("skin" + (i - 2).ToString ()) == "yes") {
							heroes_2[i - 2].transform.GetChild (heroes_2[i - 2].transform.childCount - 1).gameObject.SetActive (true);
							heroes_2[i - 2].transform.GetChild (heroes_2[i - 2].transform.childCount - 2).gameObject.SetActive (false);

							heroes_2[i - 2].transform.GetChild (heroes_2[i - 2].transform.childCount - 3).GetChild(5).gameObject.SetActive (false);
						}
					}
				} else if (i == 1 || i == 3 || i == 5) {
					heroes_1 [i].SetActive (false);
					heroes_2 [i].SetActive (false);
					// From index 1 the wrap also lands on Count - 1. From 3 or 5, i - 3 gives the
					// previous pair's base: 3 goes to 0 and 5 goes to 2.
					if (i == 1) {
						heroes_1 [heroes_1.Count - 1].SetActive (true);
						PlayerPrefs.Save ();
						heroes_2 [heroes_2.Count - 1].SetActive (true);

						if (PlayerPrefs.GetString ("skin" + (heroes_2.Count - 1).ToString ()) == "yes") {
							heroes_2[heroes_2.Count - 1].transform.GetChild (heroes_2[heroes_2.Count - 1].transform.childCount - 1).gameObject.SetActive (true);
							heroes_2[heroes_2.Count - 1].transform.GetChild (heroes_2[heroes_2.Count - 1].transform.childCount - 2).gameObject.SetActive (false);

							heroes_2[heroes_2.Count - 1].transform.GetChild (heroes_2[heroes_2.Count - 1].transform.childCount - 3).GetChild(5).gameObject.SetActive (false);
						}
					} else {
						heroes_1 [i - 3].SetActive (true);
						PlayerPrefs.Save ();
						heroes_2 [i - 3].SetActive (true);

						if (PlayerPrefs.GetString ("skin" + (i - 3).ToString ()) == "yes") {
							heroes_2[i - 3].transform.GetChild (heroes_2[i - 3].transform.childCount - 1).gameObject.SetActive (true);
							heroes_2[i - 3].transform.GetChild (heroes_2[i - 3].transform.childCount - 2).gameObject.SetActive (false);

							heroes_2[i - 3].transform.GetChild (heroes_2[i - 3].transform.childCount - 3).GetChild(5).gameObject.SetActive (false);
						}
					}
				}
				break;
			}
		}
		PlayerPrefs.Save ();

		SetWeaponsOnSkinsHero ();

	}

	public void SelectHeroSkin()
	{
		// Switches between the two members of the active pair: even i moves to i + 1 and odd i to
		// i - 1, e.g. 2 goes to 3 and 5 goes to 4.
		for (int i = 0; i < heroes_1.Count; i++) {
			if (heroes_1 [i].activeSelf) {
				heroes_1 [i].SetActive (false);
				heroes_2 [i].SetActive (false);

				heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 1).gameObject.SetActive (true);
				heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 2).gameObject.SetActive (false);

				heroes_2[0].transform.GetChild (heroes_2[0].transform.childCount - 3).GetChild(5).gameObject.SetActive (false);

				if (i == 0 || i == 2 || i == 4) {
					heroes_1 [i + 1].SetActive (true);
					PlayerPrefs.Save ();
					heroes_2 [i + 1].SetActive (true);

					if (PlayerPrefs.GetString ("skin" + (i + 1).ToString ()) == "yes") {
						heroes_2[i + 1].transform.GetChild (heroes_2[i + 1].transform.childCount - 1).gameObject.SetActive (true);
						heroes_2[i + 1].transform.GetChild (heroes_2[i + 1].transform.childCount - 2).gameObject.SetActive (false);

						heroes_2[i + 1].transform.GetChild (heroes_2[i + 1].transform.childCount - 3).GetChild(5).gameObject.SetActive (false);

					}
				} else if (i == 1 || i == 3 || i == 5) {
					heroes_1 [i - 1].SetActive (true);
					PlayerPrefs.Save ();
					heroes_2 [i - 1].SetActive (true);

					if (PlayerPrefs.GetString ("skin" + (i - 1).ToString()) == "yes") {
						heroes_2[i - 1].transform.GetChild (heroes_2[i - 1].transform.childCount - 1).gameObject.SetActive (true);
						heroes_2[i - 1].transform.GetChild (heroes_2[i - 1].transform.childCount - 2).gameObject.SetActive (false);

						heroes_2[i - 1].transform.GetChild (heroes_2[i - 1].transform.childCount - 3).GetChild(5).gameObject.SetActive (false);
					}
				}
				break;
			}
		}
		PlayerPrefs.Save ();

		SetWeaponsOnSkinsHero ();

	}

	public void OpenWeaponDiscription(int number)
	{
		// Reads the clicked button through EventSystem.current, so it relies on a selected UI
		// object. If the button's grandparent Image is disabled, the description's tenth child is
		// hidden.
		if (!EventSystem.current.currentSelectedGameObject.transform.parent.parent.GetComponent<Image> ().enabled)
			weaponDiscription [number].transform.GetChild (9).gameObject.SetActive (false);
		// Deactivating each description only toggles its root, so the child states set above and
		// below carry over to later opens.
		for (int i = 0; i < weaponDiscription.Count; i++) {
			weaponDiscription[i].SetActive (false);
		}

		// Ownership is keyed by the description object's own name, so that name must match the
		// PlayerPrefs key the purchase writes.
		if (PlayerPrefs.GetString (weaponDiscription[number].name) == "yes") {
			weaponDiscription [number].transform.GetChild (8).gameObject.SetActive (true);
			weaponDiscription [number].transform.GetChild (9).gameObject.SetActive (false);
		}
		weaponDiscription [number].SetActive (true);
		SetiTween (backgroundWeaponDiscription);
	}

	public void OpenItemsDiscription(int number)
	{
		// Before any panel is shown, every description is refreshed. Descriptions 0 onward mirror
		// the rash list: child 5 follows the entry's Image enabled state, and child 6 copies its
		// price text.
		for (int i = 0; i < rash.Count; i++) {
			if (!rash [i].GetComponent<UnityEngine.UI.Image> ().enabled)
				itemsDiscription [i].transform.GetChild (5).gameObject.SetActive (false);
			else
				itemsDiscription [i].transform.GetChild (5).gameObject.SetActive (true);
			itemsDiscription [i].transform.GetChild (6).GetComponent<UnityEngine.UI.Text> ().text = rash [i].transform.GetChild (4).GetComponent<UnityEngine.UI.Text> ().text;

		}

		// Entries in items map to descriptions from index 5 on, so item i uses itemsDiscription[i
		// + 5].
		for (int i = 0; i < items.Count; i++) {
			if (items [i].transform.GetChild (4).gameObject.activeSelf) {
				itemsDiscription [i + 5].transform.GetChild (5).gameObject.SetActive (true);
				itemsDiscription [i + 5].transform.GetChild (4).gameObject.SetActive (false);
				if (items [i].transform.GetChild (4).GetChild (0).gameObject.activeSelf)
					itemsDiscription [i + 5].transform.GetChild (5).GetChild (0).gameObject.SetActive (true);
				else
					itemsDiscription [i + 5].transform.GetChild (5).GetChild (0).gameObject.SetActive (false);

				// Item 0 gets the repair view while CurArmor is below 200, the value treated as
				// full durability.
				if (i == 0 && PlayerPrefs.GetInt ("CurArmor") < 200) {
					itemsDiscription [i + 5].transform.GetChild (6).GetChild (0).gameObject.SetActive (true);
					if (PlayerPrefs.GetInt ("CurArmor") <= 0) {
						if (Application.systemLanguage.ToString () != "Russian") {
							itemsDiscription [i + 5].transform.GetChild (6).GetChild (0).GetChild (0).GetComponent<Text> ().text = "Repair " + itemsDiscription [i + 5].transform.GetChild (2).GetComponent<Text> ().text + "$";
							itemsDiscription [i + 5].transform.GetChild (6).GetChild (1).GetComponent<Text> ().text = "Durability: 0%";
						} else if (Application.systemLanguage.ToString () == "Russian") {
							itemsDiscription [i + 5].transform.GetChild (6).GetChild (0).GetChild (0).GetComponent<Text> ().text = "Починка " + itemsDiscription [i + 5].transform.GetChild (2).GetComponent<Text> ().text + "$";
							itemsDiscription [i + 5].transform.GetChild (6).GetChild (1).GetComponent<Text> ().text = "Прочность: 0%";
						}

				
					} else {
						if (Application.systemLanguage.ToString () != "Russian") {
							// The price is multiplied by the missing durability before the
							// division by 200. Example: price 350, CurArmor 120 gives
							// 350 * 80 / 200 = 140.
							itemsDiscription [i + 5].transform.GetChild (6).GetChild (0).GetChild (0).GetComponent<Text> ().text = "Repair " + (int.Parse(itemsDiscription [i + 5].transform.GetChild (2).GetComponent<Text> ().text) * (200 - PlayerPrefs.GetInt ("CurArmor")) / 200).ToString () + "$";
							// Durability is CurArmor halved with integer division and the fill is
							// CurArmor / 200, e.g. 150 shows 75% and a fill of 0.75.
							itemsDiscription [i + 5].transform.GetChild (6).GetChild (1).GetComponent<Text> ().text = "Durability: " + (PlayerPrefs.GetInt ("CurArmor") / 2).ToString () + "%";
							itemsDiscription [i + 5].transform.GetChild (8).GetComponent<Image> ().fillAmount = (float)PlayerPrefs.GetInt ("CurArmor") / 200;
						} else if (Application.systemLanguage.ToString () == "Russian") {
							itemsDiscription [i + 5].transform.GetChild (6).GetChild (0).GetChild (0).GetComponent<Text> ().text = "Починка " + (int.Parse(itemsDiscription [i + 5].transform.GetChild (2).GetComponent<Text> ().text) * (200 - PlayerPrefs.GetInt ("CurArmor")) / 200).ToString () + "$";
							itemsDiscription [i + 5].transform.GetChild (6).GetChild (1).GetComponent<Text> ().text = "Прочность: " + (PlayerPrefs.GetInt ("CurArmor") / 2).ToString () + "%";
							itemsDiscription [i + 5].transform.GetChild (8).GetComponent<Image> ().fillAmount = (float)PlayerPrefs.GetInt ("CurArmor") / 200;

						}

					}
				}

			} else {
				itemsDiscription [i + 5].transform.GetChild (4).gameObject.SetActive (true);
				itemsDiscription [i + 5].transform.GetChild (5).gameObject.SetActive (false);
			}
			// An item whose Image is disabled has its description's child 4 hidden, whichever
			// branch ran above.
			if (!items [i].GetComponent<UnityEngine.UI.Image> ().enabled)
				itemsDiscription [i + 5].transform.GetChild (4).gameObject.SetActive (false);
		}
		// Once all panels are refreshed, only the requested description is shown before the
		// background opens.
		for (int i = 0; i < itemsDiscription.Count; i++) {
			itemsDiscription [i].SetActive (false);
		}
		itemsDiscription [number].SetActive (true);
		SetiTween (backgroundItemsDiscription);
	}
}
