/*
 * Cycles the active weapon through the weapons list and handles the player's death and the lose
 * screen. Entry i of weapons is paired throughout with child i of this transform, which carries
 * the Shooting component, so both are hidden or shown together. Each switch stores bullets,
 * deactivates the current pair, activates the neighbour, then refreshes the laser, HUD sprites,
 * animator and aim in that order. On death, EndLevel disables weapons and colliders, spawns
 * effects and starts DieCharacter, which waits a second, banks money, fills the lose panel and
 * sets the time scale to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using Facebook.Unity;

public partial class PlayerController : MonoBehaviour, IRewardedVideoAdListener
{
	#region Weapon switching
	/// <summary>
	/// Steps one index down the list and wraps from the first entry to the last. For example, with
	/// three weapons and index 0 active, countWeapon becomes 3 and index 2 is shown; with index 2
	/// active, index 1 is shown. If no weapon is active, countWeapon keeps its earlier value.
	/// </summary>
	public void NextWeapon()
	{
		// Runs while the outgoing weapon is still active, before the loop below hides it.
		SaveBulletCount ();
		// Stopping by name only affects coroutines that were started with the string overload.
		StopCoroutine ("EndShooting");
		isWeaponShoot = false;
		// Finds the first active weapon, clears its shooting animation bool and reload flag, hides
		// it and its paired child, and records its index.
		for (int i = 0; i < weapons.Count; i++) {
			if (weapons [i].activeSelf) {
				animator.SetBool (transform.GetChild (i).GetComponent<Shooting> ().animNameProc, false);
				isWeaponShoot = false;
				weapons [i].SetActive (false);
				transform.GetChild (i).gameObject.SetActive (false);
				transform.GetChild (i).gameObject.GetComponent<Shooting> ().isReload = false;
				countWeapon = i;
				break;
			}
		}
		// Index 0 is mapped to Count so that countWeapon-1 below selects the last weapon.
		if (countWeapon == 0) {
			countWeapon = weapons.Count;
		}
		weapons [countWeapon-1].SetActive (true);

		// laserStart is the new weapon's second child, and flashpoint is its paired child under
		// this transform.
		laserStart = weapons [countWeapon - 1].transform.GetChild (1).gameObject;
		flashpoint = transform.GetChild (countWeapon - 1).gameObject;
		// mainAim still holds its previous local position here, because SetAim resets it only at
		// the end of the method.
		aimRect.position = cam.WorldToScreenPoint (mainAim.transform.position);
		// In cart mode, every weapon except Double, HandGun and Uzi is drawn through handGunCopy
		// with its own mesh hidden, and its laser is turned off. In this branch laser keeps its
		// earlier reference.
		if (isCart) {
			if (weapons [countWeapon-1].name != "Double" & weapons [countWeapon-1].name != "HandGun" & weapons [countWeapon-1].name != "Uzi") {
				handGunCopy.SetActive (true);
				weapons [countWeapon-1].GetComponent<MeshRenderer> ().enabled = false;
			} else {
				weapons [countWeapon-1].GetComponent<MeshRenderer> ().enabled = true;
				handGunCopy.SetActive (false);
			}
			if (weapons [countWeapon-1].name == "M16") {
				weapons [countWeapon-1].transform.GetChild (2).GetComponent<MeshRenderer> ().enabled = false;
			}
			// The second child's mesh is hidden only if that child has a MeshRenderer.
			if (weapons [countWeapon-1].transform.GetChild (1).GetComponent<MeshRenderer> ()) {
				weapons [countWeapon-1].transform.GetChild (1).GetComponent<MeshRenderer> ().enabled = false;
			}
			weapons [countWeapon-1].GetComponent<LineRenderer> ().enabled = false;
		} else {
			handGunCopy.SetActive (false);
			weapons [countWeapon-1].GetComponent<MeshRenderer> ().enabled = true;
			if (weapons [countWeapon-1].name == "M16") {
				weapons [countWeapon-1].transform.GetChild (2).GetComponent<MeshRenderer> ().enabled = true;
			}
			weapons [countWeapon-1].GetComponent<LineRenderer> ().enabled = true;
			laser = weapons [countWeapon-1].GetComponent<LineRenderer> ();
		}
		// Activating the paired child lets its Shooting component run for the new weapon.
		transform.GetChild (countWeapon-1).gameObject.SetActive (true);

		weaponSprite.GetComponent<Image>().sprite = transform.GetChild (countWeapon-1).
        GetComponent<Shooting> ().weaponSprite;
		ammo.GetComponent<Image>().sprite = transform.GetChild (countWeapon-1).
        GetComponent<Shooting>().ammo;

		// With two weapons, both the prev and next slots show the other weapon. countWeapon 1
		// means index 0 is now active, so the other weapon is Count-1, which is 1. countWeapon 2
		// means index 1 is active, so the other weapon is countWeapon-2, which is 0.
		if (weapons.Count == 2) {
			if (countWeapon == 1) {
				prevWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = 
					transform.GetChild (weapons.Count-1).GetComponent<Shooting> ().weaponSprite;
				nextWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = 
					transform.GetChild (weapons.Count-1).GetComponent<Shooting> ().weaponSpriteNext;
            }
            else {
				prevWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = 
					transform.GetChild (countWeapon-2).GetComponent<Shooting> ().weaponSprite;
				nextWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = 
					transform.GetChild (countWeapon-2).GetComponent<Shooting> ().weaponSpriteNext;
			}
		}

		// With three weapons, when child k is active the next slot shows child (k+1)%3 and the
		// prev slot shows child (k+2)%3. Each check reads child activity after the switch.
		if (weapons.Count == 3) {
			if (transform.GetChild (0).gameObject.activeSelf) {
				nextWeaponSprite.transform.GetChild (0).GetComponent<Image> ().sprite = 
					transform.GetChild (1).GetComponent<Shooting> ().weaponSpriteNext;
				prevWeaponSprite.transform.GetChild (0).GetComponent<Image> ().sprite = 
					transform.GetChild (2).GetComponent<Shooting> ().weaponSprite;
			}
			if (transform.GetChild (1).gameObject.activeSelf) {
				nextWeaponSprite.transform.GetChild (0).GetComponent<Image> ().sprite = 
					transform.GetChild (2).GetComponent<Shooting> ().weaponSpriteNext;
				prevWeaponSprite.transform.GetChild (0).GetComponent<Image> ().sprite = 
					transform.GetChild (0).GetComponent<Shooting> ().weaponSprite;
			}
			if (transform.GetChild (2).gameObject.activeSelf) {
				nextWeaponSprite.transform.GetChild (0).GetComponent<Image> ().sprite = 
					transform.GetChild (0).GetComponent<Shooting> ().weaponSpriteNext;
				prevWeaponSprite.transform.GetChild (0).GetComponent<Image> ().sprite = 
					transform.GetChild (1).GetComponent<Shooting> ().weaponSprite;
			}
		}
		// Pushes the active weapon's number to the animator and then leaves the loop at the first
		// active weapon.
		for (int i = 0; i < weapons.Count; i++) {
			if (weapons [i].activeSelf) {
				animator.SetInteger ("Weapon_number", transform.GetChild (i).GetComponent<Shooting> ().weapon_number);
				// Since & binds tighter than ||, this reads as (first is Double and second is
				// weapons_Ico_3_1_shotgun) or the reverse. In that case the totals
				// (allAmmo+curAmmo) of children 1 and 2 are made equal by raising allAmmo on the
				// smaller side. For example, totals of 10+2=12 and 5+3=8 add 4 to child 2's
				// allAmmo, giving 9+3=12. Equal totals are left unchanged.
				if (PlayerPrefs.GetString ("firstWeapon") == "Double" & PlayerPrefs.GetString ("secondWeapon") == "weapons_Ico_3_1_shotgun" ||
				    PlayerPrefs.GetString ("secondWeapon") == "Double" & PlayerPrefs.GetString ("firstWeapon") == "weapons_Ico_3_1_shotgun") {
					if (transform.GetChild (1).GetComponent<Shooting> ().allAmmo + transform.GetChild (1).GetComponent<Shooting> ().curAmmo >
					transform.GetChild (2).GetComponent<Shooting> ().allAmmo + transform.GetChild (2).GetComponent<Shooting> ().curAmmo) {
						transform.GetChild (2).GetComponent<Shooting> ().allAmmo += transform.GetChild (1).GetComponent<Shooting> ().allAmmo +
						transform.GetChild (1).GetComponent<Shooting> ().curAmmo - transform.GetChild (2).GetComponent<Shooting> ().allAmmo -
						transform.GetChild (2).GetComponent<Shooting> ().curAmmo;
					} else if (transform.GetChild (1).GetComponent<Shooting> ().allAmmo + transform.GetChild (1).GetComponent<Shooting> ().curAmmo <
					           transform.GetChild (2).GetComponent<Shooting> ().allAmmo + transform.GetChild (2).GetComponent<Shooting> ().curAmmo) {
						transform.GetChild (1).GetComponent<Shooting> ().allAmmo += transform.GetChild (2).GetComponent<Shooting> ().allAmmo +
						transform.GetChild (2).GetComponent<Shooting> ().curAmmo - transform.GetChild (1).GetComponent<Shooting> ().allAmmo -
						transform.GetChild (1).GetComponent<Shooting> ().curAmmo;
					}
				}
				break;
			}
		}

		// The red reload indicator starts full for the new weapon.
		reloadImageRed.fillAmount = 1f;
		SetNormAmmo ();
		SetAim ();
	}

	/// <summary>
	/// When any weapon is active, moves mainAim to a fixed local offset and stores that offset as
	/// startAimPosition. Each pass writes the same value, so several active weapons give the same
	/// result. mistake is zeroed even when no weapon is active.
	/// </summary>
	public void SetAim() {
		for (int i = 0; i < weapons.Count; i++) {
			if (weapons[i].activeSelf) {
				mainAim.transform.localPosition = new Vector3 (0.0344f, 0.0998f, 0.5f);
				startAimPosition = mainAim.transform.localPosition;
			}	
		}
		mistake = 0f;
	}

	/// <summary>
	/// Mirror of NextWeapon that steps one index up and wraps from the last entry to the first. For
	/// example, with three weapons and index 2 active, countWeapon becomes -1 and index 0 is shown.
	/// </summary>
	public void PrevWeapon()
	{
		SaveBulletCount ();
		StopCoroutine ("EndShooting");
		isWeaponShoot = false;
		for (int i = 0; i < weapons.Count; i++) {
			if (weapons [i].activeSelf) {
				animator.SetBool (transform.GetChild (i).GetComponent<Shooting> ().animNameProc, false);
				isWeaponShoot = false;
				weapons [i].SetActive (false);
				transform.GetChild (i).gameObject.SetActive (false);
				transform.GetChild (i).gameObject.GetComponent<Shooting> ().isReload = false;
				countWeapon = i;
				break;
			}
		}
		if (countWeapon == weapons.Count - 1) 
		{
			countWeapon = -1;
		}
		weapons [countWeapon+1].SetActive (true);

		laserStart = weapons [countWeapon + 1].transform.GetChild (1).gameObject;
		flashpoint = transform.GetChild (countWeapon + 1).gameObject;
		aimRect.position = cam.WorldToScreenPoint (mainAim.transform.position);
		if (isCart) {
			if (weapons [countWeapon+1].name != "Double" & weapons [countWeapon+1].name != "HandGun" & weapons [countWeapon+1].name != "Uzi") {
				handGunCopy.SetActive (true);
				weapons[countWeapon+1].GetComponent<MeshRenderer> ().enabled = false;
			} else {
				weapons[countWeapon+1].GetComponent<MeshRenderer> ().enabled = true;
				handGunCopy.SetActive (false);
			}
			if (weapons[countWeapon+1].name == "M16") {
				weapons[countWeapon+1].transform.GetChild (2).GetComponent<MeshRenderer> ().enabled = false;
			}
			if (weapons[countWeapon+1].transform.GetChild (1).GetComponent<MeshRenderer> ()) {
				weapons[countWeapon+1].transform.GetChild (1).GetComponent<MeshRenderer> ().enabled = false;
			}
			weapons[countWeapon+1].GetComponent<LineRenderer> ().enabled = false;
		} else {
			handGunCopy.SetActive (false);
			weapons[countWeapon+1].GetComponent<MeshRenderer> ().enabled = true;
			if (weapons[countWeapon+1].name == "M16") {
				weapons[countWeapon+1].transform.GetChild (2).GetComponent<MeshRenderer> ().enabled = true;
			}
			weapons[countWeapon+1].GetComponent<LineRenderer> ().enabled = true;
			laser = weapons[countWeapon+1].GetComponent<LineRenderer> ();
		}
		transform.GetChild (countWeapon + 1).gameObject.SetActive (true);

		weaponSprite.GetComponent<Image>().sprite = transform.GetChild (countWeapon+1 ).
        GetComponent<Shooting> ().weaponSprite;
		ammo.GetComponent<Image>().sprite = transform.GetChild (countWeapon+1).
        GetComponent<Shooting>().ammo;

		// countWeapon -1 means index 0 is now active, so the other weapon is Count-1. Otherwise
		// countWeapon 0 means index 1 is active, and the other weapon is index countWeapon, which
		// is 0.
		if (weapons.Count == 2) {
			if (countWeapon == -1) {
				prevWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = 
					transform.GetChild (weapons.Count-1).GetComponent<Shooting> ().weaponSprite;
				nextWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = 
					transform.GetChild (weapons.Count-1).GetComponent<Shooting> ().weaponSpriteNext;
			} else {
				prevWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = 
					transform.GetChild (countWeapon).GetComponent<Shooting> ().weaponSprite;
				nextWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = 
					transform.GetChild (countWeapon).GetComponent<Shooting> ().weaponSpriteNext;
			}
        }

		if (weapons.Count == 3) {
			if (transform.GetChild (0).gameObject.activeSelf) {
				nextWeaponSprite.transform.GetChild(0).GetComponent<Image> ().sprite = 
					transform.GetChild (1).GetComponent<Shooting> ().weaponSpriteNext;
				prevWeaponSprite.transform.GetChild(0).GetComponent<Image> ().sprite = 
					transform.GetChild (2).GetComponent<Shooting> ().weaponSprite;
			}
			if (transform.GetChild (1).gameObject.activeSelf) {
				nextWeaponSprite.transform.GetChild(0).GetComponent<Image> ().sprite = 
					transform.GetChild (2).GetComponent<Shooting> ().weaponSpriteNext;
				prevWeaponSprite.transform.GetChild(0).GetComponent<Image> ().sprite = 
					transform.GetChild (0).GetComponent<Shooting> ().weaponSprite;
			}
			if (transform.GetChild (2).gameObject.activeSelf) {
				nextWeaponSprite.transform.GetChild(0).GetComponent<Image> ().sprite = 
					transform.GetChild (0).GetComponent<Shooting> ().weaponSpriteNext;
				prevWeaponSprite.transform.GetChild(0).GetComponent<Image> ().sprite = 
					transform.GetChild (1).GetComponent<Shooting> ().weaponSprite;
			}
		}

		// Same animator update and ammo equalization as in NextWeapon.
		for (int i = 0; i < weapons.Count; i++) {
			if (weapons [i].activeSelf) {
				animator.SetInteger ("Weapon_number", transform.GetChild (i).GetComponent<Shooting> ().weapon_number);
				if (PlayerPrefs.GetString ("firstWeapon") == "Double" & PlayerPrefs.GetString ("secondWeapon") == "weapons_Ico_3_1_shotgun" ||
					PlayerPrefs.GetString ("secondWeapon") == "Double" & PlayerPrefs.GetString ("firstWeapon") == "weapons_Ico_3_1_shotgun") {
					if (transform.GetChild (1).GetComponent<Shooting> ().allAmmo + transform.GetChild (1).GetComponent<Shooting> ().curAmmo >
						transform.GetChild (2).GetComponent<Shooting> ().allAmmo + transform.GetChild (2).GetComponent<Shooting> ().curAmmo) {
						transform.GetChild (2).GetComponent<Shooting> ().allAmmo += transform.GetChild (1).GetComponent<Shooting> ().allAmmo +
						transform.GetChild (1).GetComponent<Shooting> ().curAmmo - transform.GetChild (2).GetComponent<Shooting> ().allAmmo -
						transform.GetChild (2).GetComponent<Shooting> ().curAmmo;
					} else if (transform.GetChild (1).GetComponent<Shooting> ().allAmmo + transform.GetChild (1).GetComponent<Shooting> ().curAmmo <
						transform.GetChild (2).GetComponent<Shooting> ().allAmmo + transform.GetChild (2).GetComponent<Shooting> ().curAmmo) {
						transform.GetChild (1).GetComponent<Shooting> ().allAmmo += transform.GetChild (2).GetComponent<Shooting> ().allAmmo +
						transform.GetChild (2).GetComponent<Shooting> ().curAmmo - transform.GetChild (1).GetComponent<Shooting> ().allAmmo -
						transform.GetChild (1).GetComponent<Shooting> ().curAmmo;
					}
				}
				break;
			}
		}

		reloadImageRed.fillAmount = 1f;
		SetNormAmmo ();
		SetAim ();
	}
	#endregion

	#region Character Death
	/// <summary>
	/// The one-second wait runs in scaled time, so it passes before this method sets the time scale
	/// to zero at its end.
	/// </summary>
	IEnumerator DieCharacter()
	{
		yield return new WaitForSeconds (1f);
		lose.SetActive (true);

		// Adds the stored SallingMoney to Money and saves before the label and the tiers read the
		// total.
		PlayerPrefs.SetInt ("Money", PlayerPrefs.GetInt ("Money") + PlayerPrefs.GetInt("SallingMoney"));
		PlayerPrefs.Save ();

		money.transform.GetChild (0).GetComponent<Text>().text = 
            PlayerPrefs.GetInt("Money").ToString();

		int money_temp = PlayerPrefs.GetInt ("Money");

		// Every int lands in exactly one tier, including negative totals, which fall into the
		// first. For example, 800 falls in the third tier, giving a 200 penalty and a 300 reward,
		// while exactly 700 still falls in the second tier.
		if (money_temp <= 200) {
			money_minus_temp = 0;
			money_plus_temp = 500;
		} else if (money_temp > 200 & money_temp <= 700) {
			money_minus_temp = 100;
			money_plus_temp = 400;
		} else if (money_temp > 700 & money_temp <= 1500) {
			money_minus_temp = 200;
			money_plus_temp = 300;
		} else if (money_temp > 1500 & money_temp <= 5000) {
			money_minus_temp = 400;
			money_plus_temp = 300;
		} else if (money_temp > 5000 & money_temp <= 10000) {
			money_minus_temp = 1000;
			money_plus_temp = 300;
		} else if (money_temp > 10000) {
			money_minus_temp = 2000;
			money_plus_temp = 500;
		}

		// Child 4 of the lose panel holds the reward label.
		lose.transform.GetChild (0).GetChild (4).GetChild (0).GetComponent<Text> ().text = 
			"+" + money_plus_temp.ToString () + "$";

		// A nonzero penalty is shown as a red minus amount on both the exit dialog and the lose
		// panel. With no penalty, both show a localized plain label instead.
		if (money_minus_temp != 0) {
			backgroundExitDie.transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<Text> ().color = Color.red;
			backgroundExitDie.transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<Text> ().text =
					"-" + money_minus_temp.ToString () + "$";
			lose.transform.GetChild (0).GetChild (2).GetChild (0).GetComponent<Text> ().text = 
					"-" + money_minus_temp.ToString () + "$";
		} else {
			backgroundExitDie.transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<Text> ().color = Color.white;
			lose.transform.GetChild (0).GetChild (2).GetChild (0).GetComponent<Text> ().color = Color.white;
			// The else-if test is the exact complement, so one of the two labels is always set.
			if (Application.systemLanguage.ToString () == "Russian") {
				lose.transform.GetChild (0).GetChild (2).GetChild (0).GetComponent<Text> ().text = 
					"Продолжить";
				backgroundExitDie.transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<Text> ().text =
					"Да";
			} else if (Application.systemLanguage.ToString () != "Russian"){
				backgroundExitDie.transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<Text> ().text =
					"Yes";
				lose.transform.GetChild (0).GetChild (2).GetChild (0).GetComponent<Text> ().text = 
					"Restart";
			}
		}

		// The reward button is enabled only when a rewarded video is already loaded. Otherwise it
		// is disabled and its label and icon are drawn at half alpha, while their RGB values are
		// kept.
		if (Appodeal.isLoaded (Appodeal.REWARDED_VIDEO)) {
			lose.transform.GetChild (0).GetChild (4).GetComponent<Button> ().interactable = true;
			Color coinColRev = lose.transform.GetChild (0).GetChild (4).GetChild (0).GetComponent<Text> ().color;
			lose.transform.GetChild (0).GetChild (4).GetChild (0).GetComponent<Text> ().color =
						new Color (coinColRev.r, coinColRev.g, coinColRev.b, 1f);
			Color coinColRev1 = lose.transform.GetChild (0).GetChild (4).GetChild (1).GetComponent<Image> ().color;
			lose.transform.GetChild (0).GetChild (4).GetChild (1).GetComponent<Image> ().color =
						new Color (coinColRev1.r, coinColRev1.g, coinColRev1.b, 1f);
		} else {
			lose.transform.GetChild (0).GetChild (4).GetComponent<Button> ().interactable = false;
			Color coinColRev = lose.transform.GetChild (0).GetChild (4).GetChild (0).GetComponent<Text> ().color;
			lose.transform.GetChild (0).GetChild (4).GetChild (0).GetComponent<Text> ().color =
						new Color (coinColRev.r, coinColRev.g, coinColRev.b, 0.5f);
			Color coinColRev1 = lose.transform.GetChild (0).GetChild (4).GetChild (1).GetComponent<Image> ().color;
			lose.transform.GetChild (0).GetChild (4).GetChild (1).GetComponent<Image> ().color =
						new Color (coinColRev1.r, coinColRev1.g, coinColRev1.b, 0.5f);
		}
		// A time scale of zero pauses scaled-time waits, such as the 120-second wait in
		// DeleteBlood, until the scale is raised again.
		Time.timeScale = 0f;
	}
	#endregion

	#region End Level
	/// <summary>
	/// Picks a death clip from the list for the character's gender. Random.Range with ints excludes
	/// its upper bound, so any index is valid, but an empty list would fail on indexing.
	/// </summary>
	IEnumerator EndLevel() 
    {
        if (genderMan)
            InstMusic (die [UnityEngine.Random.Range (0, die.Count)]);
        else
            InstMusic(dieWoman[UnityEngine.Random.Range(0, dieWoman.Count)]);
        // A zero-second wait still moves the rest of the coroutine to a later frame.
        yield return new WaitForSeconds (0f);
		animator.SetTrigger ("Die1");
			
		// Smoke needs isFire and a first body part whose material red channel is at most 0.4.
		// The single & evaluates both sides, so personParts[0] is read even when isFire is false.
		if (isFire & personParts [0].GetComponent<SkinnedMeshRenderer>().sharedMaterial.color.r <= 0.4f) {
			// The smoke object is destroyed after 30 seconds.
			GameObject newSmoke = Instantiate (smoke, transform.position, transform.rotation);
			Destroy (newSmoke, 30f);
		}

		// Disables Shooting on the first weapons.Count children, which are the weapon pairs.
		for (int i = 0; i < weapons.Count; i++) {
			transform.GetChild (i).GetComponent<Shooting> ().enabled = false;
		}

		// Turns off every child MeshCollider.
		for (int i = 0; i < transform.childCount; i++) {
			if (transform.GetChild (i).GetComponent<MeshCollider> ()) {
				transform.GetChild (i).GetComponent<MeshCollider> ().enabled = false;
			}
		}

        // "red" and "green" choose a decal set, and any other value spawns no blood. The decal
        // sits 0.01 above ground level, tilted 90 degrees on x to lie flat, with a random yaw.
        if (PlayerPrefs.GetString("Blood") == "red")
        {
            int rand = UnityEngine.Random.Range(0, floorBlood.Count);
            GameObject blood = GameObjectPool.Spawn(floorBlood[rand], new Vector3(transform.position.x, 0.01f, transform.position.z), Quaternion.Euler(90f, UnityEngine.Random.Range(0f, 360f), 0));

            // DeleteBlood returns the decal to the pool later.
            StartCoroutine("DeleteBlood", blood);
        }
        else if (PlayerPrefs.GetString("Blood") == "green")
        {
            int rand = UnityEngine.Random.Range(0, floorBloodGreen.Count);
            GameObject blood = GameObjectPool.Spawn(floorBloodGreen[rand], new Vector3(transform.position.x, 0.01f, transform.position.z), Quaternion.Euler(90f, UnityEngine.Random.Range(0f, 360f), 0));

            StartCoroutine("DeleteBlood", blood);
        }

        // DieCharacter runs on its own after its one-second wait, while the rest of this method
        // finishes now.
        StartCoroutine ("DieCharacter");

		// Subtracts the count shown in itemsCount's first Text child from the stored CountItems.
		// int.Parse throws if that text is not an integer.
		PlayerPrefs.SetInt ("CountItems", PlayerPrefs.GetInt ("CountItems") -
		int.Parse(itemsCount.transform.GetChild(0).GetComponent<Text>().text));
		PlayerPrefs.Save ();

		// Hides all the weapon children after their Shooting components and colliders have been
		// disabled.
		for (int i = 0; i < weapons.Count; i++) {
			transform.GetChild (i).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Returns the decal to GameObjectPool after 120 seconds of scaled time instead of destroying
	/// it.
	/// </summary>
	IEnumerator DeleteBlood(GameObject blood)
	{
		yield return new WaitForSeconds (120f);
		GameObjectPool.Unspawn (blood);
	}
	#endregion

	#region End shoot
	/// <summary>
	/// Defers EndShoot by one frame through a coroutine.
	/// </summary>
	public void EndShootingAfterUp()
	{
		StartCoroutine ("EndShootAfterUp");
	}

	IEnumerator EndShootAfterUp()
	{
		// yield null resumes on the next frame before EndShoot is called.
		yield return null;
		EndShoot ();
	}
	#endregion

	#region Windows
	/// <summary>
	/// Hands the window to CloseiTween; window.gameObject is the same object that was passed in.
	/// </summary>
	public void CloseWindow(GameObject window) 
	{
		CloseiTween (window.gameObject);
	}
	#endregion
}
