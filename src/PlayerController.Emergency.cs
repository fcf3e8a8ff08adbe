/*
 * Drives the emergency supply panel. The More and Less handlers step which option is visible in
 * the health, weapon and grenade lists. For health and grenades, they also show or hide a cap
 * overlay on the newly shown option based on the player's stored count. FreeEmergency and
 * BuyEmergency then read the visible options and add each granted amount to its PlayerPrefs
 * counter or to a weapon's ammo. Both refresh the matching HUD counter and close the panel, and
 * BuyEmergency also subtracts EmergencyMoney from Money. Which option lists they read depends on
 * whether a nested child of backgroundShowEmergency is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Facebook.Unity;
using UnityEngine.Analytics;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public partial class PlayerController : MonoBehaviour, IRewardedVideoAdListener {

	#region Emergency
	//FreeEmergency
	public void FreeEmergency () {
		#region FreeEmergency
		// Picks the option set: when this nested panel child is active, the _2 lists are read and
		// an ammo grant is included. Otherwise the plain lists are read and no ammo is given.
		if (backgroundShowEmergency.transform.GetChild (0).GetChild (0).GetChild (0).gameObject.activeSelf) {
			// Each grenade option grants only when it is the visible one and its child 3 cap
			// overlay is hidden. The `&` evaluates both sides. The else-if chain grants at most
			// one grenade type per claim.
			if (emergencyGrenade_2 [0].activeSelf & !emergencyGrenade_2 [0].transform.GetChild (3).gameObject.activeSelf) {
				// The amount is the text of the option's last child with its first character
				// dropped. A label such as "x5" gives Substring(1, 1) = "5" and adds 5 to the
				// stored GrenadeFire count. int.Parse throws a FormatException if the remaining
				// text is not a whole number.
				PlayerPrefs.SetInt ("GrenadeFire", PlayerPrefs.GetInt ("GrenadeFire") + int.Parse (emergencyGrenade_2 [0].transform.GetChild (emergencyGrenade_2 [0].transform.childCount - 1).GetComponent <Text> ().text.Substring (1, emergencyGrenade_2 [0].transform.GetChild (emergencyGrenade_2 [0].transform.childCount - 1).GetComponent <Text> ().text.Length - 1)));
				// Save writes the updated count to persistent storage right away instead of
				// leaving it for application quit.
				PlayerPrefs.Save ();
				// The HUD counter is rebuilt from the stored total in the same "x"+count form. The
				// button is activated so it shows even if it had been hidden.
				grenadeFire.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("GrenadeFire");
				grenadeFire.SetActive (true);
			} else if (emergencyGrenade_2 [1].activeSelf & !emergencyGrenade_2 [1].transform.GetChild (3).gameObject.activeSelf) {
				// Reached only when the fire option did not qualify; the flash amount is parsed
				// the same way and added to GrenadeFlash.
				PlayerPrefs.SetInt ("GrenadeFlash", PlayerPrefs.GetInt ("GrenadeFlash") + int.Parse (emergencyGrenade_2 [1].transform.GetChild (emergencyGrenade_2 [1].transform.childCount - 1).GetComponent <Text> ().text.Substring (1, emergencyGrenade_2 [1].transform.GetChild (emergencyGrenade_2 [1].transform.childCount - 1).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				grenadeFlash.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("GrenadeFlash");
				grenadeFlash.SetActive (true);
			} else if (emergencyGrenade_2[2].activeSelf & !emergencyGrenade_2[2].transform.GetChild (3).gameObject.activeSelf) {
				// Mine is the last choice; if none of the three options qualifies, no grenade
				// counter changes.
				PlayerPrefs.SetInt ("Mine",PlayerPrefs.GetInt ("Mine") + int.Parse (emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount - 1).GetComponent <Text> ().text.Substring (1, emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount - 1).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				mine.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("Mine");
				mine.SetActive (true);
			}

			// Health options read their amount from child 4 rather than from the last child. The
			// little and big options form an if/else-if pair, so at most one health type is
			// granted per claim.
			if (emergencyHealth_2 [0].activeSelf & !emergencyHealth_2 [0].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("Health_little", PlayerPrefs.GetInt ("Health_little") + int.Parse (emergencyHealth_2[0].transform.GetChild (4).GetComponent <Text> ().text.Substring (1, emergencyHealth_2[0].transform.GetChild (4).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				health_little.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("Health_little");
				health_little.SetActive (true);
			} else if (emergencyHealth_2 [1].activeSelf & !emergencyHealth_2 [1].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("Health_big", PlayerPrefs.GetInt ("Health_big") + int.Parse (emergencyHealth_2[1].transform.GetChild (4).GetComponent <Text> ().text.Substring (1, emergencyHealth_2[1].transform.GetChild (4).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				health_big.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("Health_big");
				health_big.SetActive (true);
			}

			// The ammo grant has no overlay check and uses a plain else. If option 0 is not
			// visible, option 1's amount is added whether or not option 1 is visible.
			if (emergencyWeapon_2 [0].activeSelf) {
				// The weapon amount comes from child 5 of the option with its first character
				// dropped. It is added to allAmmo of the Shooting component on this player's child
				// 1, and nothing is written to PlayerPrefs for ammo.
				transform.GetChild (1).GetComponent<Shooting> ().allAmmo += int.Parse (emergencyWeapon_2[0].transform.GetChild (5).GetComponent <Text> ().text.Substring (1, emergencyWeapon_2[0].transform.GetChild (5).GetComponent <Text> ().text.Length - 1));
			} else {
				// The second weapon option feeds the Shooting component on child 2, so the list
				// order must match the player's child order.
				transform.GetChild (2).GetComponent<Shooting> ().allAmmo += int.Parse (emergencyWeapon_2[1].transform.GetChild (5).GetComponent <Text> ().text.Substring (1, emergencyWeapon_2[1].transform.GetChild (5).GetComponent <Text> ().text.Length - 1));
			}
		} else {
			// Same grenade and health grants as above but from the plain lists; this layout has no
			// weapon option, so ammo is never changed here.
			if (emergencyGrenade [0].activeSelf & !emergencyGrenade [0].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("GrenadeFire", PlayerPrefs.GetInt ("GrenadeFire") + int.Parse (emergencyGrenade [0].transform.GetChild (emergencyGrenade [0].transform.childCount - 1).GetComponent <Text> ().text.Substring (1, emergencyGrenade [0].transform.GetChild (emergencyGrenade [0].transform.childCount - 1).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				grenadeFire.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("GrenadeFire");
				grenadeFire.SetActive (true);
			} else if (emergencyGrenade [1].activeSelf & !emergencyGrenade [1].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("GrenadeFlash", PlayerPrefs.GetInt ("GrenadeFlash") + int.Parse (emergencyGrenade [1].transform.GetChild (emergencyGrenade [1].transform.childCount - 1).GetComponent <Text> ().text.Substring (1, emergencyGrenade [1].transform.GetChild (emergencyGrenade [1].transform.childCount - 1).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				grenadeFlash.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("GrenadeFlash");
				grenadeFlash.SetActive (true);
			} else if (emergencyGrenade[2].activeSelf & !emergencyGrenade[2].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("Mine",PlayerPrefs.GetInt ("Mine") + int.Parse (emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount - 1).GetComponent <Text> ().text.Substring (1, emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount - 1).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				mine.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("Mine");
				mine.SetActive (true);
			}

			// Health options in the plain layout use the same child 4 amount and the same overlay
			// gate as in the _2 layout.
			if (emergencyHealth [0].activeSelf & !emergencyHealth [0].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("Health_little", PlayerPrefs.GetInt ("Health_little") + int.Parse (emergencyHealth[0].transform.GetChild (4).GetComponent <Text> ().text.Substring (1, emergencyHealth[0].transform.GetChild (4).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				health_little.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("Health_little");
				health_little.SetActive (true);
			} else if (emergencyHealth [1].activeSelf & !emergencyHealth [1].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("Health_big", PlayerPrefs.GetInt ("Health_big") + int.Parse (emergencyHealth[1].transform.GetChild (4).GetComponent <Text> ().text.Substring (1, emergencyHealth[1].transform.GetChild (4).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				health_big.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("Health_big");
				health_big.SetActive (true);
			}
		}
		#endregion
		// The sound plays and the panel closes on every call, even when no option passed its
		// checks and nothing was granted.
		InstMusic (changeWeapon_sound);
		// CloseiTween receives the panel's GameObject, so claiming always ends with the panel
		// closing.
		CloseiTween (backgroundShowEmergency.gameObject);
	}
	//BuyEmergency
	public void BuyEmergency () {
		#region BuyEmergency
		// Grant order and gating match FreeEmergency exactly, reading the same lists. Only the
		// money handling after the region differs.
		if (backgroundShowEmergency.transform.GetChild (0).GetChild (0).GetChild (0).gameObject.activeSelf) {
			if (emergencyGrenade_2 [0].activeSelf & !emergencyGrenade_2 [0].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("GrenadeFire", PlayerPrefs.GetInt ("GrenadeFire") + int.Parse (emergencyGrenade_2 [0].transform.GetChild (emergencyGrenade_2 [0].transform.childCount - 1).GetComponent <Text> ().text.Substring (1, emergencyGrenade_2 [0].transform.GetChild (emergencyGrenade_2 [0].transform.childCount - 1).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				grenadeFire.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("GrenadeFire");
				grenadeFire.SetActive (true);
			} else if (emergencyGrenade_2 [1].activeSelf & !emergencyGrenade_2 [1].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("GrenadeFlash", PlayerPrefs.GetInt ("GrenadeFlash") + int.Parse (emergencyGrenade_2 [1].transform.GetChild (emergencyGrenade_2 [1].transform.childCount - 1).GetComponent <Text> ().text.Substring (1, emergencyGrenade_2 [1].transform.GetChild (emergencyGrenade_2 [1].transform.childCount - 1).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				grenadeFlash.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("GrenadeFlash");
				grenadeFlash.SetActive (true);
			} else if (emergencyGrenade_2[2].activeSelf & !emergencyGrenade_2[2].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("Mine",PlayerPrefs.GetInt ("Mine") + int.Parse (emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount - 1).GetComponent <Text> ().text.Substring (1, emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount - 1).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				mine.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("Mine");
				mine.SetActive (true);
			}

			if (emergencyHealth_2 [0].activeSelf & !emergencyHealth_2 [0].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("Health_little", PlayerPrefs.GetInt ("Health_little") + int.Parse (emergencyHealth_2[0].transform.GetChild (4).GetComponent <Text> ().text.Substring (1, emergencyHealth_2[0].transform.GetChild (4).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				health_little.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("Health_little");
				health_little.SetActive (true);
			} else if (emergencyHealth_2 [1].activeSelf & !emergencyHealth_2 [1].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("Health_big", PlayerPrefs.GetInt ("Health_big") + int.Parse (emergencyHealth_2[1].transform.GetChild (4).GetComponent <Text> ().text.Substring (1, emergencyHealth_2[1].transform.GetChild (4).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				health_big.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("Health_big");
				health_big.SetActive (true);
			}

			// In the _2 layout the ammo grant is applied here too, before any money is taken.
			if (emergencyWeapon_2 [0].activeSelf) {
				transform.GetChild (1).GetComponent<Shooting> ().allAmmo += int.Parse (emergencyWeapon_2[0].transform.GetChild (5).GetComponent <Text> ().text.Substring (1, emergencyWeapon_2[0].transform.GetChild (5).GetComponent <Text> ().text.Length - 1));
			} else {
				transform.GetChild (2).GetComponent<Shooting> ().allAmmo += int.Parse (emergencyWeapon_2[1].transform.GetChild (5).GetComponent <Text> ().text.Substring (1, emergencyWeapon_2[1].transform.GetChild (5).GetComponent <Text> ().text.Length - 1));
			}
		} else {
			if (emergencyGrenade [0].activeSelf & !emergencyGrenade [0].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("GrenadeFire", PlayerPrefs.GetInt ("GrenadeFire") + int.Parse (emergencyGrenade [0].transform.GetChild (emergencyGrenade [0].transform.childCount - 1).GetComponent <Text> ().text.Substring (1, emergencyGrenade [0].transform.GetChild (emergencyGrenade [0].transform.childCount - 1).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				grenadeFire.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("GrenadeFire");
				grenadeFire.SetActive (true);
			} else if (emergencyGrenade [1].activeSelf & !emergencyGrenade [1].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("GrenadeFlash", PlayerPrefs.GetInt ("GrenadeFlash") + int.Parse (emergencyGrenade [1].transform.GetChild (emergencyGrenade [1].transform.childCount - 1).GetComponent <Text> ().text.Substring (1, emergencyGrenade [1].transform.GetChild (emergencyGrenade [1].transform.childCount - 1).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				grenadeFlash.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("GrenadeFlash");
				grenadeFlash.SetActive (true);
			} else if (emergencyGrenade[2].activeSelf & !emergencyGrenade[2].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("Mine",PlayerPrefs.GetInt ("Mine") + int.Parse (emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount - 1).GetComponent <Text> ().text.Substring (1, emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount - 1).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				mine.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("Mine");
				mine.SetActive (true);
			}

			if (emergencyHealth [0].activeSelf & !emergencyHealth [0].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("Health_little", PlayerPrefs.GetInt ("Health_little") + int.Parse (emergencyHealth[0].transform.GetChild (4).GetComponent <Text> ().text.Substring (1, emergencyHealth[0].transform.GetChild (4).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				health_little.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("Health_little");
				health_little.SetActive (true);
			} else if (emergencyHealth [1].activeSelf & !emergencyHealth [1].transform.GetChild (3).gameObject.activeSelf) {
				PlayerPrefs.SetInt ("Health_big", PlayerPrefs.GetInt ("Health_big") + int.Parse (emergencyHealth[1].transform.GetChild (4).GetComponent <Text> ().text.Substring (1, emergencyHealth[1].transform.GetChild (4).GetComponent <Text> ().text.Length - 1)));
				PlayerPrefs.Save ();
				health_big.transform.GetChild (0).GetComponent <Text> ().text = "x" + PlayerPrefs.GetInt ("Health_big");
				health_big.SetActive (true);
			}
		}
		#endregion

		InstMusic (changeWeapon_sound);
		// The charge is made after the grants and does not depend on how many were made. For
		// example, Money 300 and EmergencyMoney 120 leave Money at 180.
		PlayerPrefs.SetInt ("Money", PlayerPrefs.GetInt ("Money") - PlayerPrefs.GetInt ("EmergencyMoney"));
		PlayerPrefs.Save ();
		// The money label shows the new total as a plain number, read back from PlayerPrefs after
		// the save.
		money.transform.GetChild (0).GetComponent <Text> ().text = PlayerPrefs.GetInt ("Money").ToString ();
		// minusMoney shows the charged amount in red with a leading minus, e.g. "-120" for a price
		// of 120.
		minusMoney.GetComponentInChildren <Text> ().color = Color.red;
		minusMoney.GetComponentInChildren <Text> ().text = "-" + PlayerPrefs.GetInt ("EmergencyMoney");
		// The panel closes last, after the money display has been updated.
		CloseiTween (backgroundShowEmergency.gameObject);
	}
	//Ajust Emergency
	public void EmergencyMoreHealth () {
		// Finds the first visible health option and shows the next one instead. If no option is
		// visible, the loop ends without changes. Index i + 1 must exist, so the visible option
		// must not be the last.
		for (int i = 0; i < emergencyHealth.Count; i++) {
			if (emergencyHealth [i].gameObject.activeSelf) {
				emergencyHealth [i].gameObject.SetActive (false);
				emergencyHealth [i + 1].gameObject.SetActive (true);

				// The overlay is the option's second-to-last child. It shows once the stored
				// Health_big count reaches 10, so 9 keeps it hidden and 10 shows it.
				if (PlayerPrefs.GetInt ("Health_big") < 10) {
					emergencyHealth [i + 1].transform.GetChild (emergencyHealth [i + 1].transform.childCount - 2).gameObject.SetActive (false);	
				} else {
					emergencyHealth [i + 1].transform.GetChild (emergencyHealth [i + 1].transform.childCount - 2).gameObject.SetActive (true);
				}

				int currentPrice;
				if (emergencyHealth [i].transform.GetChild (emergencyHealth [0].transform.childCount - 2).gameObject.activeSelf) {
					currentPrice = 0;
				} else {
					currentPrice = int.Parse (emergencyHealth [i].transform.GetChild (0).GetComponent<Text> ().text);
				}

				int nextPrice;
				if (emergencyHealth [i + 1].transform.GetChild (emergencyHealth [0].transform.childCount - 2).gameObject.activeSelf) {
					nextPrice = 0;
				} else {
					nextPrice = int.Parse (emergencyHealth [i + 1].transform.GetChild (0).GetComponent<Text> ().text);
				}

				// ChangePrice is called only after the swap, so the newly shown option is already
				// active when it runs.
				ChangePrice ();

				// Without this break, the loop would reach i + 1, which is now active, and step
				// again. One call would then run through to the end of the list.
				break;
			}
		}
	}
	/// <summary>
	/// Mirror of EmergencyMoreHealth toward lower indices. The visible option must not be the
	/// first, because index i - 1 is used.
	/// </summary>
	public void EmergencyLessHealth () {
		for (int i = 0; i < emergencyHealth.Count; i++) {
			if (emergencyHealth [i].gameObject.activeSelf) {
				emergencyHealth [i].gameObject.SetActive (false);
				emergencyHealth [i - 1].gameObject.SetActive (true);

				// The little option's overlay appears at 15 stored, so 14 hides it and 15 shows
				// it.
				if (PlayerPrefs.GetInt ("Health_little") < 15) {
					emergencyHealth [i - 1].transform.GetChild (emergencyHealth [i - 1].transform.childCount - 2).gameObject.SetActive (false);	
				} else {
					emergencyHealth [i - 1].transform.GetChild (emergencyHealth [i - 1].transform.childCount - 2).gameObject.SetActive (true);
				}

				int currentPrice;

				if (emergencyHealth [i].transform.GetChild (emergencyHealth [0].transform.childCount - 2).gameObject.activeSelf) {
					currentPrice = 0;
				} else {
					currentPrice = int.Parse (emergencyHealth [i].transform.GetChild (0).GetComponent<Text> ().text);
				}

				int nextPrice;
				if (emergencyHealth [i - 1].transform.GetChild (emergencyHealth [0].transform.childCount - 2).gameObject.activeSelf) {
					nextPrice = 0;
				} else {
					nextPrice = int.Parse (emergencyHealth [i - 1].transform.GetChild (0).GetComponent<Text> ().text);
				}

				// As in the forward handler, ChangePrice runs once the lower option is active.
				ChangePrice ();
				// Stepping down cannot cascade, since i - 1 was already passed, but the break
				// still ends the scan after one step.
				break;
			}
		}
	}

	/// <summary>
	/// Steps the weapon choice forward by one, with no cap overlay. Index i + 1 must exist, so the
	/// last option must not be the visible one.
	/// </summary>
	public void EmergencyMoreWeapon () {
		for (int i = 0; i < emergencyWeapon.Count; i++) {
			if (emergencyWeapon [i].gameObject.activeSelf) {
				emergencyWeapon [i].gameObject.SetActive (false);
				emergencyWeapon [i + 1].gameObject.SetActive (true);

				// The break after ChangePrice keeps the step to a single option, for the same
				// reason as in the health handler.
				ChangePrice ();
				break;
			}
		}
	}

	/// <summary>
	/// Steps the weapon choice back by one. The first option must not be the visible one, since
	/// index i - 1 is read.
	/// </summary>
	public void EmergencyLessWeapon () {
		for (int i = 0; i < emergencyWeapon.Count; i++) {
			if (emergencyWeapon [i].gameObject.activeSelf) {
				emergencyWeapon [i].gameObject.SetActive (false);
				emergencyWeapon [i - 1].gameObject.SetActive (true);

				ChangePrice ();
				break;
			}
		}
	}

	/// <summary>
	/// Advances the grenade choice. Only the option being shown gets its overlay, child 3,
	/// refreshed from its stored count.
	/// </summary>
	public void EmergencyMoreGrenade () {
		for (int i = 0; i < emergencyGrenade.Count; i++) {
			if (emergencyGrenade [i].gameObject.activeSelf) {
				emergencyGrenade [i].gameObject.SetActive (false);
				emergencyGrenade [i + 1].gameObject.SetActive (true);

				// From index 0 the next option is index 1, checked against GrenadeFlash. A stored
				// 4 hides the overlay and 5 shows it.
				if (i == 0) {
					if (PlayerPrefs.GetInt ("GrenadeFlash") < 5) {
						emergencyGrenade [i + 1].transform.GetChild (3).gameObject.SetActive (false);	
					} else {
						emergencyGrenade [i + 1].transform.GetChild (3).gameObject.SetActive (true);
					}
				}

				// From index 1 the next option is index 2, checked against Mine with the same
				// limit of 5.
				if (i == 1) {
					if (PlayerPrefs.GetInt ("Mine") < 5) {
						emergencyGrenade [i + 1].transform.GetChild (3).gameObject.SetActive (false);	
					} else {
						emergencyGrenade [i + 1].transform.GetChild (3).gameObject.SetActive (true);
					}
				}

				int currentPrice;
				if (emergencyGrenade [i].transform.GetChild (3).gameObject.activeSelf) {
					currentPrice = 0;
				} else {
					currentPrice = int.Parse (emergencyGrenade [i].transform.GetChild (0).GetComponent<Text> ().text);
				}

				int nextPrice;
				if (emergencyGrenade [i + 1].transform.GetChild (3).gameObject.activeSelf) {
					nextPrice = 0;
				} else {
					nextPrice = int.Parse (emergencyGrenade [i + 1].transform.GetChild (0).GetComponent<Text> ().text);
				}

				// ChangePrice runs after the overlay has been set, so the shown option's overlay
				// state is current when it runs.
				ChangePrice ();

				// As in the health handler, the break keeps the loop from stepping again onto the
				// option it just activated.
				break;
			}
		}
	}

	/// <summary>
	/// Moves the grenade choice back. From index 2 the option shown is index 1 (GrenadeFlash), and
	/// from index 1 it is index 0 (GrenadeFire).
	/// </summary>
	public void EmergencyLessGrenade () {
		for (int i = 0; i < emergencyGrenade.Count; i++) {
			if (emergencyGrenade [i].gameObject.activeSelf) {
				emergencyGrenade [i].gameObject.SetActive (false);
				emergencyGrenade [i - 1].gameObject.SetActive (true);

				// From index 2, the flash overlay is rechecked against the limit of 5, so it
				// reflects the current count whenever the option reappears.
				if (i == 2) {
					if (PlayerPrefs.GetInt ("GrenadeFlash") < 5) {
						emergencyGrenade [i - 1].transform.GetChild (3).gameObject.SetActive (false);	
					} else {
						emergencyGrenade [i - 1].transform.GetChild (3).gameObject.SetActive (true);
					}
				}

				// From index 1, the fire option is rechecked: 4 stored hides its overlay and 5
				// shows it. FreeEmergency then skips it while the overlay is showing.
				if (i == 1) {
					if (PlayerPrefs.GetInt ("GrenadeFire") < 5) {
						emergencyGrenade [i - 1].transform.GetChild (3).gameObject.SetActive (false);	
					} else {
						emergencyGrenade [i - 1].transform.GetChild (3).gameObject.SetActive (true);
					}
				}

				int currentPrice;
				if (emergencyGrenade [i].transform.GetChild (3).gameObject.activeSelf) {
					currentPrice = 0;
				} else {
					currentPrice = int.Parse (emergencyGrenade [i].transform.GetChild (0).GetComponent<Text> ().text);
				}

				int nextPrice;
				if (emergencyGrenade [i - 1].transform.GetChild (3).gameObject.activeSelf) {
					nextPrice = 0;
				} else {
					nextPrice = int.Parse (emergencyGrenade [i - 1].transform.GetChild (0).GetComponent<Text> ().text);
				}

				// ChangePrice runs after the step, once the lower option is active and its overlay
				// has been set.
				ChangePrice ();

				break;
			}
		}
	}
	#endregion
}
