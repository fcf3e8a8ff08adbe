/*
 * Fills the emergency purchase panel of PlayerController with what can currently be bought. Weapon
 * ammo slots take their sprites and figures from the Shooting components on the player's children
 * 1 and 2. Health and grenade amounts come from PlayerPrefs counters, each capped by a per-scene
 * limit that never shrinks from scene 3 to scene 7. Every health and grenade label is written
 * twice, once in an emergency* list and once in its emergency*_2 twin, so both sets show the same
 * figures. The rewarded-video buttons are then enabled or dimmed by Appodeal's load state, each
 * slot list is reset to its first entry, PlayerPrefs is saved, and ChangePrice runs last.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using Facebook.Unity;

public partial class PlayerController : MonoBehaviour, IRewardedVideoAdListener {

	/// <summary>
	/// Reads weapons, scene and the PlayerPrefs keys CountShops, Health_little, Health_big,
	/// GrenadeFire, Mine and GrenadeFlash, and writes only UI state; no SetInt call appears here,
	/// so the stored counters are unchanged. The order matters. The weapon slots' child 4 texts are
	/// written first because the scene blocks parse them back with int.Parse to build each ammo
	/// label. Slot visibility is reset only after all labels are filled, so the panel ends on index
	/// 0 of every list whichever scene branch ran.
	/// </summary>
	public void ShowingEmergency()
	{
		// With three weapons, the player's children 1 and 2 feed slots emergencyWeapon_2[0] and
		// [1]; the player's child 0 is never read here. Inside each slot, child 0 is the weapon
		// Image, child 1 the ammo Image, child 3 the SellingAmmo text and child 4 the
		// countBuyingAmmo text. Any count other than 3 or 2 leaves both slots exactly as they
		// were.
		if (weapons.Count == 3)
		{
			// Each line calls GetComponent<Shooting> afresh on the player's child, so that child
			// must carry a Shooting component or the property access throws.
			emergencyWeapon_2[0].transform.GetChild (0).GetComponent<Image> ().sprite = transform.GetChild (1).GetComponent<Shooting> ().weaponSprite;
			emergencyWeapon_2[1].transform.GetChild (0).GetComponent<Image> ().sprite = transform.GetChild (2).GetComponent<Shooting> ().weaponSprite;

			emergencyWeapon_2[0].transform.GetChild (1).GetComponent<Image> ().sprite = transform.GetChild (1).GetComponent<Shooting> ().ammo;
			emergencyWeapon_2[1].transform.GetChild (1).GetComponent<Image> ().sprite = transform.GetChild (2).GetComponent<Shooting> ().ammo;

			// SellingAmmo is shown as plain text in child 3; nothing else in this method reads it
			// back.
			emergencyWeapon_2[0].transform.GetChild (3).GetComponent<Text> ().text = transform.GetChild (1).GetComponent<Shooting> ().SellingAmmo.ToString();
			emergencyWeapon_2[1].transform.GetChild (3).GetComponent<Text> ().text = transform.GetChild (2).GetComponent<Shooting> ().SellingAmmo.ToString();

			// countBuyingAmmo in child 4 matters beyond display. The scene blocks below parse this
			// text to pick the multiplier for the ammo amount label in the slot's last child.
			emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text = transform.GetChild (1).GetComponent<Shooting> ().countBuyingAmmo.ToString();
			emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text = transform.GetChild (2).GetComponent<Shooting> ().countBuyingAmmo.ToString();
		}
		else if (weapons.Count == 2)
		{
			// With two weapons, only slot 0 is filled from the player's child 1, and its child 2
			// is hidden. Slot 1 is not rewritten, so its child 4 keeps whatever text it already
			// held. The scene blocks still parse that text for slot 1's label.
			emergencyWeapon_2[0].transform.GetChild (2).gameObject.SetActive (false);

			emergencyWeapon_2[0].transform.GetChild (0).GetComponent<Image> ().sprite = transform.GetChild (1).GetComponent<Shooting> ().weaponSprite;

			emergencyWeapon_2[0].transform.GetChild (1).GetComponent<Image> ().sprite = transform.GetChild (1).GetComponent<Shooting> ().ammo;

			emergencyWeapon_2[0].transform.GetChild (3).GetComponent<Text> ().text = transform.GetChild (1).GetComponent<Shooting> ().SellingAmmo.ToString();

			emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text = transform.GetChild (1).GetComponent<Shooting> ().countBuyingAmmo.ToString();
		}

		// Only scenes 3 to 7 have blocks; any other scene value skips straight to SetiTween and
		// leaves every amount label as it was. Each item follows one rule: remaining = limit -
		// stored counter, and the label is "x" + min(cap, remaining), or "x0" when remaining is
		// zero or negative. The limits are fixed at 15 for Health_little, 10 for Health_big and 5
		// for each grenade type. The per-scene cap is the number in the first branch.
		if (scene == 3) 
		{
			// CountShops 1 hides child 2 of health slot 0 and grenade slot 0 in both list sets.
			// CountShops 2 hides child 2 of grenade slot 1 only. Any other value, including 0 when
			// the key is missing, hides nothing. Nothing in this method shows these children
			// again.
			if (PlayerPrefs.GetInt ("CountShops") == 1) 
			{
				emergencyHealth_2[0].transform.GetChild (2).gameObject.SetActive (false);
				emergencyHealth[0].transform.GetChild (2).gameObject.SetActive (false);

				emergencyGrenade_2[0].transform.GetChild (2).gameObject.SetActive (false);
				emergencyGrenade[0].transform.GetChild (2).gameObject.SetActive (false);

			}
			else if (PlayerPrefs.GetInt ("CountShops") == 2) 
			{
				emergencyGrenade_2[1].transform.GetChild (2).gameObject.SetActive (false);
				emergencyGrenade[1].transform.GetChild (2).gameObject.SetActive (false);
			}

			// Health_little in health slot 0, scene 3 cap 1. Stored 3 gives remaining 12 > 1, so
			// "x1". Stored 14 gives remaining 1, which fails the first test but passes the second,
			// so it is still "x1". Stored 15 or more gives "x0". The label is always the slot's
			// last child, whatever its child count.
			if (15 - PlayerPrefs.GetInt ("Health_little") > 1) 
			{
				// The same text goes to the _2 twin first and then to the plain list, keeping both
				// panels in step.
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x1";
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x1";
			}
			else if (15 - PlayerPrefs.GetInt ("Health_little") > 0)
			{
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (15 - PlayerPrefs.GetInt ("Health_little")).ToString();
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (15 - PlayerPrefs.GetInt ("Health_little")).ToString();
			}
			else
			{
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// Health_big sits in health slot 1 with limit 10 and scene 3 cap 1. Stored 9 gives
			// remaining 1, so "x1". Stored 10 gives 0, so "x0".
			if (10 - PlayerPrefs.GetInt ("Health_big") > 1) 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x1";
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x1";
			}
			else if (10 - PlayerPrefs.GetInt ("Health_big") > 0) 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x" + (10 - PlayerPrefs.GetInt ("Health_big")).ToString();
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x" + (10 - PlayerPrefs.GetInt ("Health_big")).ToString();
			}
			else 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x0";
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x0";
			}

			// Ammo label for weapon slot 0 from its child 4 count n. In scenes 3 to 5, n == 1
			// gives 5 * 1 = "x5", n == 200 gives "x200", and any other n is doubled, for example
			// 30 gives "x60". int.Parse throws FormatException when child 4 does not hold a plain
			// integer. Only the _2 weapon list receives this label.
			if (int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text) == 1)
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 * int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}
			else if (int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text) == 200) 
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();		
			}
			else
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (2 * int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}

			// Same rule for weapon slot 1. When weapons.Count is 2, this parses whatever child 4
			// text slot 1 already held, because the fill step above skipped it.
			if (int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text) == 1)
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 * int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}
			else if (int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text) == 200) 
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();		
			}
			else
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (2 * int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}

			// GrenadeFire lives in grenade slot 0, limit 5, scene 3 cap 2. Stored 0 gives
			// remaining 5 > 2, so "x2". Stored 4 gives remaining 1, so "x1". Stored 5 gives "x0".
			if (5 - PlayerPrefs.GetInt ("GrenadeFire") > 2) 
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyGrenade_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x2";
				emergencyGrenade[0].transform.GetChild (emergencyGrenade[0].transform.childCount- 1).GetComponent<Text> ().text = "x2";
			}
			else if (5 - PlayerPrefs.GetInt ("GrenadeFire") > 0)
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyGrenade_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFire")).ToString();
				emergencyGrenade[0].transform.GetChild (emergencyGrenade[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFire")).ToString();
			}
			else
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyGrenade_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[0].transform.GetChild (emergencyGrenade[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// Mine lives in grenade slot 2, not slot 1, with cap 1 here. Stored 4 gives "x1";
			// stored 5 or more gives "x0".
			if (5 - PlayerPrefs.GetInt ("Mine") > 1) 
			{
				emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount- 1).GetComponent<Text> ().text = "x1";
				emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount- 1).GetComponent<Text> ().text = "x1";
			}
			else if (5 - PlayerPrefs.GetInt ("Mine") > 0)
			{
				emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("Mine")).ToString();
				emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("Mine")).ToString();
			}
			else
			{
				emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// GrenadeFlash lives in grenade slot 1, with cap 1 in scene 3. The slot order is fire
			// 0, flash 1, mine 2, even though the code checks mine before flash.
			if (5 - PlayerPrefs.GetInt ("GrenadeFlash") > 1) 
			{
				emergencyGrenade_2[1].transform.GetChild (emergencyGrenade_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x1";
				emergencyGrenade[1].transform.GetChild (emergencyGrenade[1].transform.childCount- 1).GetComponent<Text> ().text = "x1";
			}
			else if (5 - PlayerPrefs.GetInt ("GrenadeFlash") > 0)
			{
				emergencyGrenade_2[1].transform.GetChild (emergencyGrenade_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFlash")).ToString();
				emergencyGrenade[1].transform.GetChild (emergencyGrenade[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFlash")).ToString();
			}
			else
			{
				emergencyGrenade_2[1].transform.GetChild (emergencyGrenade_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[1].transform.GetChild (emergencyGrenade[1].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}
		}

		else if (scene == 4) 
		{
			// Scene 4 always hides child 2 of grenade slot 1 in both list sets. CountShops is not
			// read here, so this happens on every call in this scene.
			emergencyGrenade_2[1].transform.GetChild (2).gameObject.SetActive (false);
			emergencyGrenade[1].transform.GetChild (2).gameObject.SetActive (false);

			// Scene 4 raises the Health_little cap to 3. Stored 10 gives remaining 5 > 3, so "x3".
			// Stored 13 gives remaining 2, so "x2". Stored 15 gives "x0".
			if (15 - PlayerPrefs.GetInt ("Health_little") > 3) 
			{
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x3";
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x3";
			}
			else if (15 - PlayerPrefs.GetInt ("Health_little") > 0)
			{
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (15 - PlayerPrefs.GetInt ("Health_little")).ToString();
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (15 - PlayerPrefs.GetInt ("Health_little")).ToString();
			}
			else
			{
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// Health_big keeps cap 1 in scene 4, the same as scene 3.
			if (10 - PlayerPrefs.GetInt ("Health_big") > 1) 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x1";
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x1";
			}
			else if (10 - PlayerPrefs.GetInt ("Health_big") > 0) 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x" + (10 - PlayerPrefs.GetInt ("Health_big")).ToString();
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x" + (10 - PlayerPrefs.GetInt ("Health_big")).ToString();
			}
			else 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x0";
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x0";
			}

			// Scene 4 ammo labels use the same multipliers as scene 3. A count of 1 gives "x5",
			// 200 gives "x200", and any other count is doubled.
			if (int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text) == 1)
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 * int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}
			else if (int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text) == 200) 
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();		
			}
			else
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (2 * int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}

			// Slot 1 follows the same rule as slot 0. For example, a count of 50 shows "x100".
			if (int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text) == 1)
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 * int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}
			else if (int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text) == 200) 
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();		
			}
			else
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (2 * int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}

			// GrenadeFire cap stays at 2 in scene 4. Stored 2 gives remaining 3 > 2, so "x2".
			if (5 - PlayerPrefs.GetInt ("GrenadeFire") > 2) 
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyGrenade_2[0].transform.childCount - 1).GetComponent<Text> ().text = "x2";
				emergencyGrenade[0].transform.GetChild (emergencyGrenade[0].transform.childCount - 1).GetComponent<Text> ().text = "x2";
			}
			else if (5 - PlayerPrefs.GetInt ("GrenadeFire") > 0)
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyGrenade_2[0].transform.childCount - 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFire")).ToString();
				emergencyGrenade[0].transform.GetChild (emergencyGrenade[0].transform.childCount - 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFire")).ToString();
			}
			else
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyGrenade_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[0].transform.GetChild (emergencyGrenade[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// Mine cap stays at 1 in scene 4. Stored 4 gives "x1"; stored 5 gives "x0".
			if (5 - PlayerPrefs.GetInt ("Mine") > 1) 
			{
				emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount - 1).GetComponent<Text> ().text = "x1";
				emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount - 1).GetComponent<Text> ().text = "x1";
			}
			else if (5 - PlayerPrefs.GetInt ("Mine") > 0)
			{
				emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount - 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("Mine")).ToString();
				emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount - 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("Mine")).ToString();
			}
			else
			{
				emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// GrenadeFlash cap stays at 1 in scene 4, in grenade slot 1.
			if (5 - PlayerPrefs.GetInt ("GrenadeFlash") > 1) 
			{
				emergencyGrenade_2[1].transform.GetChild (emergencyGrenade_2[1].transform.childCount - 1).GetComponent<Text> ().text = "x1";
				emergencyGrenade[1].transform.GetChild (emergencyGrenade[1].transform.childCount - 1).GetComponent<Text> ().text = "x1";
			}
			else if (5 - PlayerPrefs.GetInt ("GrenadeFlash") > 0)
			{
				emergencyGrenade_2[1].transform.GetChild (emergencyGrenade_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFlash")).ToString();
				emergencyGrenade[1].transform.GetChild (emergencyGrenade[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFlash")).ToString();
			}
			else
			{
				emergencyGrenade_2[1].transform.GetChild (emergencyGrenade_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[1].transform.GetChild (emergencyGrenade[1].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}
		}

		else if (scene == 5) 
		{
			// Scene 5 hides no child 2 objects and raises several caps. Health_little keeps cap 3,
			// so stored 12 gives remaining 3, which is not > 3, and falls to the second branch as
			// "x3".
			if (15 - PlayerPrefs.GetInt ("Health_little") > 3) 
			{
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x3";
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x3";
			}
			else if (15 - PlayerPrefs.GetInt ("Health_little") > 0)
			{
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (15 - PlayerPrefs.GetInt ("Health_little")).ToString();
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (15 - PlayerPrefs.GetInt ("Health_little")).ToString();
			}
			else
			{
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// Health_big cap rises to 2. Stored 7 gives remaining 3 > 2, so "x2". Stored 9 gives
			// "x1".
			if (10 - PlayerPrefs.GetInt ("Health_big") > 2) 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x2";
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x2";
			}
			else if (10 - PlayerPrefs.GetInt ("Health_big") > 0) 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x" + (10 - PlayerPrefs.GetInt ("Health_big")).ToString();
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x" + (10 - PlayerPrefs.GetInt ("Health_big")).ToString();
			}
			else 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x0";
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x0";
			}

			// Scene 5 keeps the scene 3 ammo multipliers: 1 gives "x5", 200 gives "x200", and any
			// other count is doubled.
			if (int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text) == 1)
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 * int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}
			else if (int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text) == 200) 
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();		
			}
			else
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (2 * int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}

			// Slot 1 uses the same rule. When weapons.Count was 2, this still reads the old child
			// 4 text.
			if (int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text) == 1)
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 * int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}
			else if (int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text) == 200) 
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();		
			}
			else
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (2 * int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}

			// GrenadeFire cap rises to 3. Stored 1 gives remaining 4 > 3, so "x3". Stored 3 gives
			// "x2".
			if (5 - PlayerPrefs.GetInt ("GrenadeFire") > 3) 
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyGrenade_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x3";
				emergencyGrenade[0].transform.GetChild (emergencyGrenade[0].transform.childCount - 1).GetComponent<Text> ().text = "x3";
			}
			else if (5 - PlayerPrefs.GetInt ("GrenadeFire") > 0)
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyGrenade_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFire")).ToString();
				emergencyGrenade[0].transform.GetChild (emergencyGrenade[0].transform.childCount - 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFire")).ToString();
			}
			else
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyGrenade_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[0].transform.GetChild (emergencyGrenade[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// Mine cap rises to 2. Stored 0 gives "x2". Stored 4 gives "x1".
			if (5 - PlayerPrefs.GetInt ("Mine") > 2) 
			{
				emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount- 1).GetComponent<Text> ().text = "x2";
				emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount- 1).GetComponent<Text> ().text = "x2";
			}
			else if (5 - PlayerPrefs.GetInt ("Mine") > 0)
			{
				emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("Mine")).ToString();
				emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("Mine")).ToString();
			}
			else
			{
				emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// GrenadeFlash cap rises to 2. Stored 3 gives remaining 2, which is not > 2, so the
			// second branch writes "x2".
			if (5 - PlayerPrefs.GetInt ("GrenadeFlash") > 2) 
			{
				emergencyGrenade_2[1].transform.GetChild (emergencyGrenade_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x2";
				emergencyGrenade[1].transform.GetChild (emergencyGrenade[1].transform.childCount- 1).GetComponent<Text> ().text = "x2";
			}
			else if (5 - PlayerPrefs.GetInt ("GrenadeFlash") > 0)
			{
				emergencyGrenade_2[1].transform.GetChild (emergencyGrenade_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFlash")).ToString();
				emergencyGrenade[1].transform.GetChild (emergencyGrenade[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFlash")).ToString();
			}
			else
			{
				emergencyGrenade_2[1].transform.GetChild (emergencyGrenade_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[1].transform.GetChild (emergencyGrenade[1].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}
		}

		else if (scene == 6) 
		{
			// Scene 6 keeps Health_little cap 3. Stored 14 gives remaining 1, so "x1".
			if (15 - PlayerPrefs.GetInt ("Health_little") > 3) 
			{
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x3";
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x3";
			}
			else if (15 - PlayerPrefs.GetInt ("Health_little") > 0)
			{
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (15 -PlayerPrefs.GetInt ("Health_little")).ToString();
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (15 -PlayerPrefs.GetInt ("Health_little")).ToString();
			}
			else
			{
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// Health_big cap stays 2 in scene 6.
			if (10 - PlayerPrefs.GetInt ("Health_big") > 2) 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x2";
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x2";
			}
			else if (10 - PlayerPrefs.GetInt ("Health_big") > 0) 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x" + (10 - PlayerPrefs.GetInt ("Health_big")).ToString();
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x" + (10 - PlayerPrefs.GetInt ("Health_big")).ToString();
			}
			else 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x0";
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x0";
			}

			// Scene 6 raises the ammo multipliers. A count of 1 gives 7 * 1 = "x7", 200 gives 2 *
			// 200 = "x400", and any other count is tripled, for example 30 gives "x90".
			if (int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text) == 1)
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (7 * int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}
			else if (int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text) == 200) 
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (2 * int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();		
			}
			else
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (3 * int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}

			// Slot 1 uses the scene 6 multipliers 7, 2 and 3 in the same order of tests.
			if (int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text) == 1)
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (7 * int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}
			else if (int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text) == 200) 
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (2 * int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();		
			}
			else
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (3 * int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}

			// GrenadeFire cap 3 in scene 6. Stored 0 gives remaining 5 > 3, so "x3".
			if (5 - PlayerPrefs.GetInt ("GrenadeFire") > 3) 
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyGrenade_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x3";
				emergencyGrenade[0].transform.GetChild (emergencyGrenade[0].transform.childCount- 1).GetComponent<Text> ().text = "x3";
			}
			else if (5 - PlayerPrefs.GetInt ("GrenadeFire") > 0)
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyGrenade_2[0].transform.childCount - 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFire")).ToString();
				emergencyGrenade[0].transform.GetChild (emergencyGrenade[0].transform.childCount - 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFire")).ToString();
			}
			else
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyGrenade_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[0].transform.GetChild (emergencyGrenade[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// Mine cap rises to 3 in scene 6, one above GrenadeFlash's cap. Stored 1 gives
			// remaining 4 > 3, so "x3".
			if (5 - PlayerPrefs.GetInt ("Mine") > 3) 
			{
				emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount- 1).GetComponent<Text> ().text = "x3";
				emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount- 1).GetComponent<Text> ().text = "x3";
			}
			else if (5 - PlayerPrefs.GetInt ("Mine") > 0)
			{
				emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("Mine")).ToString();
				emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("Mine")).ToString();
			}
			else
			{
				emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// GrenadeFlash cap stays 2 in scene 6.
			if (5 - PlayerPrefs.GetInt ("GrenadeFlash") > 2) 
			{
				emergencyGrenade_2[1].transform.GetChild (emergencyGrenade_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x2";
				emergencyGrenade[1].transform.GetChild (emergencyGrenade[1].transform.childCount- 1).GetComponent<Text> ().text = "x2";
			}
			else if (5 - PlayerPrefs.GetInt ("GrenadeFlash") > 0)
			{
				emergencyGrenade_2[1].transform.GetChild (emergencyGrenade_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFlash")).ToString();
				emergencyGrenade[1].transform.GetChild (emergencyGrenade[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFlash")).ToString();
			}
			else
			{
				emergencyGrenade_2[1].transform.GetChild (emergencyGrenade_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[1].transform.GetChild (emergencyGrenade[1].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}
		}

		else if (scene == 7) 
		{
			// Scene 7 has the highest health caps. For Health_little the cap is 4: stored 10 gives
			// remaining 5 > 4, so "x4", and stored 12 gives "x3".
			if (15 - PlayerPrefs.GetInt ("Health_little") > 4) 
			{
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x4";
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x4";
			}
			else if (15 - PlayerPrefs.GetInt ("Health_little") > 0)
			{
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (15 - PlayerPrefs.GetInt ("Health_little")).ToString();
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (15 - PlayerPrefs.GetInt ("Health_little")).ToString();
			}
			else
			{
				emergencyHealth_2 [0].transform.GetChild (emergencyHealth_2 [0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// Health_big cap 3 in scene 7. Stored 6 gives remaining 4 > 3, so "x3".
			if (10 - PlayerPrefs.GetInt ("Health_big") > 3) 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x3";
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x3";
			}
			else if (10 - PlayerPrefs.GetInt ("Health_big") > 0) 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x" + (10 - PlayerPrefs.GetInt ("Health_big")).ToString();
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x" + (10 - PlayerPrefs.GetInt ("Health_big")).ToString();
			}
			else 
			{
				emergencyHealth_2 [1].transform.GetChild (emergencyHealth_2 [1].transform.childCount - 1).GetComponent<Text> ().text = "x0";
				emergencyHealth[1].transform.GetChild (emergencyHealth[1].transform.childCount - 1).GetComponent<Text> ().text = "x0";
			}

			// Scene 7 ammo multipliers: a count of 1 gives "x10", 200 gives 4 * 200 = "x800", and
			// any other count is multiplied by 5, for example 30 gives "x150".
			if (int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text) == 1)
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (10 * int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}
			else if (int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text) == 200) 
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (4 * int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();		
			}
			else
			{
				emergencyWeapon_2[0].transform.GetChild (emergencyWeapon_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 * int.Parse (emergencyWeapon_2[0].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}

			// Slot 1 uses the scene 7 multipliers 10, 4 and 5.
			if (int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text) == 1)
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (10 * int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}
			else if (int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text) == 200) 
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (4 * int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();		
			}
			else
			{
				emergencyWeapon_2[1].transform.GetChild (emergencyWeapon_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 * int.Parse (emergencyWeapon_2[1].transform.GetChild (4).GetComponent<Text> ().text)).ToString();
			}

			// Scene 7 applies no cap to grenades. The label is the full remaining count, so stored
			// 1 gives "x4" and stored 6 gives remaining -1, so "x0".
			if (5 - PlayerPrefs.GetInt ("GrenadeFire") > 0)
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyGrenade_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFire")).ToString();
				emergencyGrenade[0].transform.GetChild (emergencyGrenade[0].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFire")).ToString();
			}
			else
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyGrenade_2[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[0].transform.GetChild (emergencyGrenade[0].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// Mine is uncapped in scene 7 as well. Stored 0 shows "x5".
			if (5 - PlayerPrefs.GetInt ("Mine") > 0) 
			{
				emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("Mine")).ToString();
				emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("Mine")).ToString();
			}
			else
			{
				emergencyGrenade_2[2].transform.GetChild (emergencyGrenade_2[2].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[2].transform.GetChild (emergencyGrenade[2].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}

			// GrenadeFlash is uncapped in scene 7. Any stored value of 5 or more shows "x0".
			if (5 - PlayerPrefs.GetInt ("GrenadeFlash") > 0) 
			{
				emergencyGrenade_2[1].transform.GetChild (emergencyGrenade_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFlash")).ToString();
				emergencyGrenade[1].transform.GetChild (emergencyGrenade[1].transform.childCount- 1).GetComponent<Text> ().text = "x" + (5 - PlayerPrefs.GetInt ("GrenadeFlash")).ToString();
			}
			else
			{
				emergencyGrenade_2[1].transform.GetChild (emergencyGrenade_2[1].transform.childCount- 1).GetComponent<Text> ().text = "x0";
				emergencyGrenade[1].transform.GetChild (emergencyGrenade[1].transform.childCount- 1).GetComponent<Text> ().text = "x0";
			}
		}
		
		// SetiTween receives the panel's game object after every label is written and before the
		// ad buttons are set.
		SetiTween (backgroundShowEmergency.gameObject);

		// Appodeal.isLoaded reports whether a rewarded video is ready to show. Both loops walk the
		// children of backgroundShowEmergency's child 0 / child 0, except the last one, since the
		// bound is childCount - 1. With 3 children, i runs 0 and 1. A container with one child or
		// none runs no iterations. In each visited child, child 1 holds the Button and that
		// button's child 0 holds the Image.
		if (Appodeal.isLoaded (Appodeal.REWARDED_VIDEO))
		{
			for (int i = 0; i < backgroundShowEmergency.transform.GetChild (0).GetChild (0).transform.childCount-1; i++) 
			{
				// The Image color is read first so that only the alpha changes. Red, green and
				// blue are kept, and alpha 1 makes the icon fully opaque while the button accepts
				// clicks.
				Color col = backgroundShowEmergency.transform.GetChild (0).GetChild (0).GetChild (i).GetChild (1).GetChild (0).GetComponent<Image> ().color;
				backgroundShowEmergency.transform.GetChild (0).GetChild (0).GetChild (i).GetChild (1).GetComponent<Button> ().interactable = true;
				backgroundShowEmergency.transform.GetChild (0).GetChild (0).GetChild (i).GetChild (1).GetChild (0).GetComponent<Image> ().color = new Color (col.r, col.g, col.b, 1f);
			}
		}
		else 
		{
			// With no rewarded video loaded, the same children are walked, and each button is made
			// non-interactable.
			for (int i = 0; i <backgroundShowEmergency. transform.GetChild (0).GetChild (0).transform.childCount-1; i++) 
			{
				Color col = backgroundShowEmergency.transform.GetChild (0).GetChild (0).GetChild (i).GetChild (1).GetChild (0).GetComponent<Image> ().color;
				backgroundShowEmergency.transform.GetChild (0).GetChild (0).GetChild (i).GetChild (1).GetComponent<Button> ().interactable = false;
				// Alpha 0.5 dims the icon to half opacity and keeps its hue, so the state can flip
				// back on a later call without losing the color.
				backgroundShowEmergency.transform.GetChild (0).GetChild (0).GetChild (i).GetChild (1).GetChild (0).GetComponent<Image> ().color = new Color (col.r, col.g, col.b, 0.5f);
			}
		}

		// The container's children 0 and 1 are alternatives. One weapon shows child 1 and hides
		// child 0. Any other count, including 0, shows child 0 and hides child 1. This runs after
		// the ad loop, which may already have touched these same children's buttons.
		if (weapons.Count == 1) 
		{
			backgroundShowEmergency.transform.GetChild (0).GetChild (0).GetChild (0).gameObject.SetActive (false);
			backgroundShowEmergency.transform.GetChild (0).GetChild (0).GetChild (1).gameObject.SetActive (true);
		} 
		else 
		{
			backgroundShowEmergency.transform.GetChild (0).GetChild (0).GetChild (0).gameObject.SetActive (true);
			backgroundShowEmergency.transform.GetChild (0).GetChild (0).GetChild (1).gameObject.SetActive (false);
		}

		// Each list is reset so that only index 0 is active and every later entry is hidden. An
		// empty list runs no iterations and activates nothing. The same pattern repeats for all
		// six lists, so the panel starts on the first health, weapon and grenade entry in both
		// list sets.
		for (int i = 0; i < emergencyHealth.Count; i++)
		{
			if (i != 0)
			{
				emergencyHealth[i].SetActive (false);
			}
			else
			{
				emergencyHealth[i].SetActive (true);
			}
		}

		// emergencyWeapon gets no labels in this method; it is only reset to its first entry here.
		for (int i = 0; i < emergencyWeapon.Count; i++)
		{
			if (i != 0) {
				emergencyWeapon [i].SetActive (false);
			} else {
				emergencyWeapon [i].SetActive (true);
			}
		}

		// Grenade entries 1 and 2, which hold flash and mine, are hidden here even though their
		// labels were just written; they stay filled for when they are shown.
		for (int i = 0; i < emergencyGrenade.Count; i++) 
		{
			if (i != 0) {
				emergencyGrenade[i].SetActive (false);
			} else {
				emergencyGrenade[i].SetActive (true);
			}
		}


		// The _2 twins are reset the same way as the plain lists above.
		for (int i = 0; i < emergencyHealth_2.Count; i++)
		{
			if (i != 0)
			{
				emergencyHealth_2[i].SetActive (false);
			}
			else
			{
				emergencyHealth_2[i].SetActive (true);
			}
		}

		// emergencyWeapon_2 slot 1 is hidden here, whichever weapon count filled it.
		for (int i = 0; i < emergencyWeapon_2.Count; i++)
		{
			if (i != 0) 
			{
				emergencyWeapon_2 [i].SetActive (false);
			} 
			else 
			{
				emergencyWeapon_2 [i].SetActive (true);
			}
		}

		// Only grenade slot 0, the fire grenade, is left active in the _2 set.
		for (int i = 0; i < emergencyGrenade_2.Count; i++) 
		{
			if (i != 0) {
				emergencyGrenade_2[i].SetActive (false);
			} else {
				emergencyGrenade_2[i].SetActive (true);
			}
		}

		// Both branches set the same states, so weapons.Count does not change the result here. The
		// child index comes from emergencyHealth[0].childCount - 2 for all four objects. With 6
		// children, that is index 4 in each one, so all four must have the same child count for
		// the same marker to be targeted.
		if (weapons.Count > 1) 
		{
			// The second-to-last child of health slot 0 is shown only when Health_little is 15 or
			// more. That is exactly when remaining = 15 - stored is 0 or below and the label reads
			// "x0". Stored 14 hides it.
			if (PlayerPrefs.GetInt ("Health_little") < 15)
			{
				emergencyHealth_2[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (false);
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (false);
			}
			else
			{
				emergencyHealth_2[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (true);
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (true);
			}

			// The same marker on grenade slot 0 follows GrenadeFire. It is shown at 5 or more,
			// where its label is "x0" in every scene, and hidden below 5.
			if (PlayerPrefs.GetInt ("GrenadeFire") < 5) 
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (false);
				emergencyGrenade[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (false);
			} 
			else 
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (true);
				emergencyGrenade[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (true);
			}
		}
		else 
		{
			// This branch repeats the health rule above: hidden below 15, shown at 15 or more.
			if (PlayerPrefs.GetInt ("Health_little") < 15)
			{
				emergencyHealth_2[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (false);
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (false);
			}
			else
			{
				emergencyHealth_2[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (true);
				emergencyHealth[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (true);
			}

			// This branch repeats the fire grenade rule above: hidden below 5, shown at 5 or more.
			if (PlayerPrefs.GetInt ("GrenadeFire") < 5) 
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (false);
				emergencyGrenade[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (false);
			} 
			else 
			{
				emergencyGrenade_2[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (true);
				emergencyGrenade[0].transform.GetChild (emergencyHealth[0].transform.childCount - 2).gameObject.SetActive (true);
			}
		}

		// PlayerPrefs.Save writes all pending PlayerPrefs to persistent storage now instead of
		// waiting for the application to quit.
		PlayerPrefs.Save ();

		// ChangePrice is called last, after every label, button state and slot visibility has been
		// set.
		ChangePrice ();
	}
}
