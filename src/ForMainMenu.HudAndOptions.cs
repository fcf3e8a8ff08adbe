/*
 * Drives the main-menu HUD and options screen for this partial MonoBehaviour, using PlayerPrefs as
 * the shared store for every value it reads or writes. Update runs every frame: it finishes an
 * async scene load, and when scene is 2 it refreshes the money label, the shop highlight, the shop
 * progress bar and the free-money prize icon. It also raises each one-time new-weapon notice,
 * keeps the sale list's empty state, the Escape exit window, the toggle captions and the loading
 * bar in step. Button handlers open and close windows through SetiTween and CloseiTween. Options
 * copies stored settings into the controls, and SetOptions writes them back. SetShopsOnMap either
 * lays out unlocked shops or, on a first game, seeds the default save values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Common;

public partial class ForMainMenu : MonoBehaviour, IRewardedVideoAdListener {

	void Update() {
		// Unity's AsyncOperation stops at 0.9 progress while allowSceneActivation is false, so
		// reaching 0.9 means the scene is loaded. The fading flag makes activation happen once.
		if (AsOp != null) {
			if (AsOp.progress >= 0.9f && fading == false) {
				fading = true;
				AsOp.allowSceneActivation = true;
			}
		}
		if (scene == 2) {
			// With AllSecurity at 3, each security entry whose child 4 has an inactive first child
			// gets child 4 hidden. Otherwise child 4 is shown for each entry whose 1-based
			// BackgroundBuyRecruit key is "yes", for example index 0 reads BackgroundBuyRecruit_1.
			if (PlayerPrefs.GetInt("AllSecurity") == 3) {
				for (int i = 0; i < securitys.Count; i++) {
					if (securitys[i].transform.GetChild(4).GetChild(0).gameObject.activeSelf == false) {
						securitys[i].transform.GetChild(4).gameObject.SetActive(false);
					}
				}
			}
			else
			{
				for (int i = 0; i < securitys.Count; i++) {
					if (PlayerPrefs.GetString("BackgroundBuyRecruit_" + (i + 1).ToString()) == "yes") {
						securitys[i].transform.GetChild(4).gameObject.SetActive(true);
					}
				}
			}
				// The label is rewritten only when its text differs from the stored balance. The
				// later aboutShop checks parse this label, so it must hold the plain number.
				if (money.transform.GetChild(0).GetComponent<Text>().text != PlayerPrefs.GetInt("Money").ToString()) {
					money.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Money").ToString();
				}
				// A shopLight of "yes" turns on changeSprite for both shop buttons. Any other
				// value is normalised to "", and each button that was still running changeSprite
				// is switched off and put back to its sprStart sprite.
				if (PlayerPrefs.GetString("shopLight") == "yes") {
					if (shop.GetComponent<changeSprite>().enabled == false) {
						shop.GetComponent<changeSprite>().enabled = true;
					}
					if (shopInBoobay.GetComponent<changeSprite>().enabled == false) {
						shopInBoobay.GetComponent<changeSprite>().enabled = true;
					}
				} else {
					PlayerPrefs.SetString("shopLight", "");
					if (shop.GetComponent<changeSprite>().enabled == true) {
						shop.GetComponent<changeSprite>().enabled = false;
						shop.GetComponent<Image>().sprite = shop.GetComponent<changeSprite>().sprStart;
					}
					if (shopInBoobay.GetComponent<changeSprite>().enabled == true) {
						shopInBoobay.GetComponent<changeSprite>().enabled = false;
						shopInBoobay.GetComponent<Image>().sprite = shopInBoobay.GetComponent<changeSprite>().sprStart;
					}
				}
				// The shop target is 5000 per owned shop. For example, CountShops 2 gives 10000,
				// so a balance of 2500 fills the bar to 0.25. The cast to float keeps the division
				// from truncating to zero.
				if (moneyForShop != 5000 * PlayerPrefs.GetInt("CountShops")) {
					moneyForShop = 5000 * PlayerPrefs.GetInt("CountShops");
				}
				moneyProgress.fillAmount = (float)PlayerPrefs.GetInt("Money") / moneyForShop;
			}
			if (scene == 2) {
			// The prize icon is enabled once at least three hours have passed since the time
			// stored in FreeMoney. That key must hold a string DateTime.Parse accepts.
			if ((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("FreeMoney"))).TotalHours >= 3) {
					prise.GetComponent<changeSprite>().enabled = true;
				} else {
					prise.GetComponent<Image>().sprite = prise.GetComponent<changeSprite>().sprStart;
					prise.GetComponent<changeSprite>().enabled = false;
				}
			}

			// Each new-weapon notice is chosen by CountShops and guarded by its about flag. The
			// flag is set to 1 and saved before the popup, so each notice appears at most once.
			// shopLight is set to "yes" at the same time so the shop button draws attention.
			if (PlayerPrefs.GetString("AllWeapons") != "yes") {
			if (PlayerPrefs.GetInt("CountShops") == 1 || PlayerPrefs.GetInt("CountShops") == 0) {
					if (PlayerPrefs.GetInt("aboutRevolver") == 0) {
						// The revolver and rifle notices are skipped while scene is 1. The rifle
						// notice also needs Revolver to be "yes", so the two come in that order.
						if (PlayerPrefs.GetString("Revolver") != "yes" && scene != 1) {
							PlayerPrefs.SetInt("aboutRevolver", 1);
							PlayerPrefs.SetString("shopLight", "yes");
							PlayerPrefs.Save();
							// All ten weapon images are hidden before one is picked, so only one
							// shows. These two early branches pick none; they close the weapon
							// shop and play the sound.
							for (int i = 0; i < 10;i++) {
								backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
							}
							CloseiTween(backgroundWeaponShop.gameObject);
							InstMusic(newWeapon_music);
						}
					} else if (PlayerPrefs.GetInt("aboutRifle") == 0 && PlayerPrefs.GetString("Revolver") == "yes") {
						if (PlayerPrefs.GetString("Riffle") != "yes" && scene != 1) {
							PlayerPrefs.SetInt("aboutRifle", 1);
							PlayerPrefs.SetString("shopLight", "yes");
							PlayerPrefs.Save();
							for (int i = 0; i < 10;i++) {
								backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
							}
							CloseiTween(backgroundWeaponShop.gameObject);
							InstMusic(newWeapon_music);
						}
					}
					// The aboutShop flags move from 0 or 1 to 2 once the displayed balance reaches
					// the next shop's price. The thresholds are 5000, 10000, 15000 and 20000 for
					// CountShops up to 1, then 2, 3 and 4.
					if ((PlayerPrefs.GetInt("aboutShop2") == 0 || PlayerPrefs.GetInt("aboutShop2") == 1) && int.Parse(money.transform.GetChild(0).GetComponent<Text>().text) >= 5000 && scene == 2) {
						PlayerPrefs.SetInt("aboutShop2", 2);
						PlayerPrefs.Save();
					}
				} else if (PlayerPrefs.GetInt("CountShops") == 2) {
					if (PlayerPrefs.GetInt("aboutThompson") == 0 && PlayerPrefs.GetString("Thompson") != "yes") {
						PlayerPrefs.SetInt("aboutThompson", 1);
						PlayerPrefs.SetString("shopLight", "yes");
						PlayerPrefs.Save();
						for (int i = 0; i < 10;i++) {
							backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
						}
						// Child 6 of the weapon list is the image shown for the Thompson unlock.
						// Autogun, Machinegun and Launcher use children 7, 8 and 9 below.
						backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(6).gameObject.SetActive(true);
						SetiTween(backgroundShowNewWeapon.gameObject);
						SetiTween(backgroundShowNewWeapon_2.gameObject);
						CloseiTween(backgroundWeaponShop.gameObject);
						InstMusic(newWeapon_music);
					}
					if ((PlayerPrefs.GetInt("aboutShop3") == 0 || PlayerPrefs.GetInt("aboutShop3") == 1) && int.Parse(money.transform.GetChild(0).GetComponent<Text>().text) >= 10000 && scene == 2) {
						PlayerPrefs.SetInt("aboutShop3", 2);
						PlayerPrefs.Save();
					}
				} else if (PlayerPrefs.GetInt("CountShops") == 3) {
					if (PlayerPrefs.GetInt("aboutAutogun") == 0 && PlayerPrefs.GetString("Autogun") != "yes") {
						PlayerPrefs.SetInt("aboutAutogun", 1);
						PlayerPrefs.SetString("shopLight", "yes");
						PlayerPrefs.Save();
						for (int i = 0; i < 10;i++) {
							backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
						}
						backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(7).gameObject.SetActive(true);
						SetiTween(backgroundShowNewWeapon.gameObject);
						InstMusic(newWeapon_music);
					}
					if ((PlayerPrefs.GetInt("aboutShop4") == 0 || PlayerPrefs.GetInt("aboutShop4") == 1) && int.Parse(money.transform.GetChild(0).GetComponent<Text>().text) >= 15000 && scene == 2) {
						PlayerPrefs.SetInt("aboutShop4", 2);
						PlayerPrefs.Save();
					}
				} else if (PlayerPrefs.GetInt("CountShops") == 4) {
					if (PlayerPrefs.GetInt("aboutGattling") == 0 && PlayerPrefs.GetString("Machinegun") != "yes") {
						PlayerPrefs.SetInt("aboutGattling", 1);
						PlayerPrefs.SetString("shopLight", "yes");
						PlayerPrefs.Save();
						for (int i = 0; i < 10;i++) {
							backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
						}
						backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(8).gameObject.SetActive(true);
						SetiTween(backgroundShowNewWeapon.gameObject);
						InstMusic(newWeapon_music);
					}
					if ((PlayerPrefs.GetInt("aboutShop5") == 0 || PlayerPrefs.GetInt("aboutShop5") == 1) && int.Parse(money.transform.GetChild(0).GetComponent<Text>().text) >= 20000 && scene == 2) {
						PlayerPrefs.SetInt("aboutShop5", 2);
						PlayerPrefs.Save();
					}
				} else if (PlayerPrefs.GetInt("CountShops") == 5) {
					if (PlayerPrefs.GetInt("aboutLauncher") == 0 && PlayerPrefs.GetString("Launcher") != "yes") {
						PlayerPrefs.SetInt("aboutLauncher", 1);
						PlayerPrefs.SetString("shopLight", "yes");
						PlayerPrefs.Save();
						for (int i = 0; i < 10;i++) {
							backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
						}
						backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(9).gameObject.SetActive(true);
						SetiTween(backgroundShowNewWeapon.gameObject);
						InstMusic(newWeapon_music);
					}
				}

			}
			// The "no items for sale" notice is active exactly when the scroll content has no
			// children. Each branch only writes when the state actually changes.
			if (scroll.transform.childCount == 0 && noItemsForSale.activeSelf == false) {
				noItemsForSale.SetActive(true);
			} else if (scroll.transform.childCount > 0 && noItemsForSale.activeSelf == true) {
				noItemsForSale.SetActive(false);
			}

			if (scroll.transform.childCount == 0 && total.activeSelf == true) {
				total.SetActive(false);
			} else if (scroll.transform.childCount >= 1) {
				if (total.activeSelf == false) {
					total.SetActive(true);
				}
				SetAllMoney();
			}
			// Escape opens the exit window only after the first game has been marked done by
			// GetMainMap, and only while that window is not already active.
			if (Input.GetKey(KeyCode.Escape) && PlayerPrefs.GetString("FirstGame") == "no" && backgroundExit.activeSelf == false) {
				SetiTween(backgroundExit.gameObject);
			}
			// The autoAim toggle carries the Physic setting and realAutoAim carries AutoAim, as
			// Options and SetOptions map them. Captions are rebuilt every frame from each toggle's
			// state, in Russian when the system language is Russian.
			if (Application.systemLanguage.ToString() != "Russian") {
				if (autoAim.GetComponent<Toggle>().isOn == false) {
					autoAim.transform.GetChild(1).GetComponent<Text>().text = "Physic / off";
				} else {
					autoAim.transform.GetChild(1).GetComponent<Text>().text = "Physic / on";
				}
			} else if (Application.systemLanguage.ToString() == "Russian") {
				if (autoAim.GetComponent<Toggle>().isOn == false) {
					autoAim.transform.GetChild(1).GetComponent<Text>().text = "Физика / выкл";
				} else {
					autoAim.transform.GetChild(1).GetComponent<Text>().text = "Физика / вкл";
				}
			}

			if (Application.systemLanguage.ToString() != "Russian") {
				if (realAutoAim.GetComponent<Toggle>().isOn == false) {
					realAutoAim.transform.GetChild(1).GetComponent<Text>().text = "Auto aim / off";
				} else {
					realAutoAim.transform.GetChild(1).GetComponent<Text>().text = "Auto aim / on";
				}
			} else if (Application.systemLanguage.ToString() == "Russian") {
				if (realAutoAim.GetComponent<Toggle>().isOn == false) {
					realAutoAim.transform.GetChild(1).GetComponent<Text>().text = "Автоприцел / выкл";
				} else {
					realAutoAim.transform.GetChild(1).GetComponent<Text>().text = "Автоприцел / вкл";
				}
			}

			if (backgroundLoadLevel.activeSelf == true) {
				// Fake loading progress grows by 5 per second, so it takes 20 seconds to reach
				// 100. The label is capped at 99, so it never reads 100%. After 10 seconds the
				// label shows 50% and both images are half filled.
				loadingProgress += Time.deltaTime * 5f;
				roundLoad = Mathf.RoundToInt(loadingProgress);
			if (roundLoad >= 99) {
					roundLoad = 99;
				}
				float amt = loadingProgress / 100;
				persent.GetComponent<Text>().text = roundLoad.ToString() + "%";
				persentImage.GetComponent<Image>().fillAmount = amt;
				saleImage.GetComponent<Image>().fillAmount = amt;
			}
		}

		public void OpenItemsShop() {
			// Child 6 of the mission object is hidden while the items shop is open; CloseItemsShop
			// shows it again.
			mission.transform.GetChild(6).gameObject.SetActive(false);
			SetiTween(backgroundItemsShop.gameObject);
		}

		public void CloseItemsShop() {
			// BooBay is cleared when the shop closes. SetMainItem is started by name with this
			// gameObject only when Date0 holds a value.
			PlayerPrefs.SetString("BooBay", "");
			PlayerPrefs.Save();
			mission.transform.GetChild(6).gameObject.SetActive(true);
			if (PlayerPrefs.GetString("Date0") != "") {
				StartCoroutine("SetMainItem", gameObject.transform.gameObject);
			}
			CloseiTween(backgroundItemsShop.gameObject);
		}

		public void CloseWindow(GameObject window) {
			CloseiTween(window.gameObject);
		}

		public void CloseNewShop(GameObject window) {
			CloseiTween(window.gameObject);
		}
		//** FPS
		public void SetFPS(GameObject button) {
			// Only the FPS flag is stored and saved; nothing else changes here.
			PlayerPrefs.SetString("FPS", "yes");
			PlayerPrefs.Save();
		}

		public void BuyHandgun() {
			// The purchase closes the weapon shop, shows the handgun as owned, and swaps the
			// bullets marker for the play button. It then takes 500 from Money, shows a red
			// "-500", refreshes the balance label and opens the start shop.
			CloseiTween(backgroundWeaponShop);
			firstGun.GetComponent<Image>().color = Color.white;
			firstBullets.SetActive(false);
			firstPlay.SetActive(true);
			PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 500);
			minusMoney.GetComponentInChildren<Text>().color = Color.red;
			minusMoney.GetComponentInChildren<Text>().text = "-500";
			money.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Money").ToString();
			SetiTween(backgroundStartShop);

		}

		IEnumerator SetShopsOnMap() {
			// For returning players, each shop i is shown and its lock hidden when Shop{i} is 1,
			// and the reverse otherwise. locks must therefore have at least as many entries as
			// shops.
			if (PlayerPrefs.GetString("FirstGame") == "no") {
				for (int i = 0; i < shops.Count; i++) {
					if (PlayerPrefs.GetInt("Shop" + i.ToString()) == 1) {
						shops[i].SetActive(true);
						locks[i].SetActive(false);
					} else {
						shops[i].SetActive(false);
						locks[i].SetActive(true);
					}
				}

				if (PlayerPrefs.GetString("shopLight") == "yes") {
					shop.GetComponent<changeSprite>().enabled = true;
					shopInBoobay.GetComponent<changeSprite>().enabled = true;
				} else {
					PlayerPrefs.SetString("shopLight", "");
					shop.GetComponent<changeSprite>().enabled = false;
					shop.GetComponent<Image>().sprite = shop.GetComponent<changeSprite>().sprStart;
					shopInBoobay.GetComponent<changeSprite>().enabled = false;
					shopInBoobay.GetComponent<Image>().sprite = shopInBoobay.GetComponent<changeSprite>().sprStart;
				}
			}
			// On a first game the default settings, multipliers and starter items are written and
			// saved. Money is raised to 2000 only when it is still zero, so an existing balance is
			// kept.
			if (PlayerPrefs.GetString("FirstGame") != "no") {
				PlayerPrefs.SetString("Physic", "yes");
				PlayerPrefs.SetString("AutoAim", "yes");
				PlayerPrefs.SetFloat("WeaponStore", 1);
				PlayerPrefs.SetFloat("WeaponDamage", 1);
				PlayerPrefs.SetFloat("HitPoints", 1);
				PlayerPrefs.SetFloat("BonusMoney", 0);
				PlayerPrefs.SetFloat("ReloadTime", 1);
				PlayerPrefs.SetFloat("GrenadeDamage", 1);
				PlayerPrefs.SetString("Blood", "red");
				PlayerPrefs.SetFloat("Volume", 1f);
				PlayerPrefs.SetFloat("Sound", 1f);
				if (PlayerPrefs.GetInt("Money") == 0) {
					PlayerPrefs.SetInt("Money", 2000);
				}
				// Items
				PlayerPrefs.SetInt("Health_little", 2);
				PlayerPrefs.SetInt("GrenadeFire", 1);
				PlayerPrefs.SetInt("Mine", 2);
				PlayerPrefs.SetString("Handgun", "yes");
				PlayerPrefs.SetInt("ammo_Ico_2_1_uzi", 1000);
				// Counters that AnalyticsAdds and FacebookManager.OnShare parse and raise.
				PlayerPrefs.SetString("Ads", "0");
				PlayerPrefs.SetString("TwoBerettas_2", "0");
				PlayerPrefs.Save();
			}
			// The balance label is refreshed on both paths before the coroutine ends after one
			// frame.
			money.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Money").ToString();
			yield return null;
		}

		public void GetMainMap() {
			canvas.transform.GetChild(0).gameObject.SetActive(true);
			// Setting FirstGame to "no" switches SetShopsOnMap to the map-layout branch and lets
			// Escape open the exit window.
			PlayerPrefs.SetString("FirstGame", "no");
			PlayerPrefs.Save();
		}

		public void SetBloodColor() {
			// The blood option is tracked by the icon's sprite name alone; SetOptions later reads
			// that name to store red or green. Each press swaps both the icon and its caption
			// colour.
			if (bloodColor.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite.name == "ico_blood_red") {
				bloodColor.transform.GetChild(0).GetChild(1).GetComponent<Text>().color = Color.green;
				bloodColor.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load("ico_blood_green", typeof(Sprite)) as Sprite;
			} else {
				bloodColor.transform.GetChild(0).GetChild(1).GetComponent<Text>().color = Color.red;
				bloodColor.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load("ico_blood_red", typeof(Sprite)) as Sprite;
			}
		}

		public void SetAutoAim() {
			// Flipping the toggle only changes the control; the Physic value is stored when
			// SetOptions runs.
			if (autoAim.GetComponent<Toggle>().isOn == false) {
				autoAim.GetComponent<Toggle>().isOn = true;
			} else {
				autoAim.GetComponent<Toggle>().isOn = false;
			}
		}

		public void SetDifficulty() {
			// All difficulty markers are hidden first, then the one matching Difficulty_str is
			// shown. An unknown value leaves none visible.
			for (int i = 0; i < difficulty.transform.childCount; i++) {
				difficulty.transform.GetChild(i).gameObject.SetActive(false);
			}
			if (PlayerPrefs.GetString("Difficulty_str") == "easy") {
				difficulty.transform.GetChild(0).gameObject.SetActive(true);
			} else if (PlayerPrefs.GetString("Difficulty_str") == "norm") {
				difficulty.transform.GetChild(1).gameObject.SetActive(true);
			} else if (PlayerPrefs.GetString("Difficulty_str") == "hard") {
				difficulty.transform.GetChild(2).gameObject.SetActive(true);
			}

		}

		public void SelectDifficulty() {
			for (int i = 0; i < difficulty.transform.childCount; i++) {
				difficulty.transform.GetChild(i).gameObject.SetActive(false);
			}
			// Each press moves easy to norm, norm to hard and hard to easy. The Difficulty
			// multipliers are 1, 1.2 and 0.6 respectively. Any other stored string changes nothing
			// but still hides every marker.
			if (PlayerPrefs.GetString("Difficulty_str") == "easy") {
				PlayerPrefs.SetString("Difficulty_str", "norm");
				PlayerPrefs.SetFloat("Difficulty", 1);
				difficulty.transform.GetChild(1).gameObject.SetActive(true);
			} else if (PlayerPrefs.GetString("Difficulty_str") == "norm") {
				PlayerPrefs.SetString("Difficulty_str", "hard");
				PlayerPrefs.SetFloat("Difficulty", 1.2f);
				difficulty.transform.GetChild(2).gameObject.SetActive(true);
			} else if (PlayerPrefs.GetString("Difficulty_str") == "hard") {
				PlayerPrefs.SetString("Difficulty_str", "easy");
				PlayerPrefs.SetFloat("Difficulty", 0.6f);
				difficulty.transform.GetChild(0).gameObject.SetActive(true);
			}
			PlayerPrefs.Save();
		}

		public void SetRealAutoAim() {
			if (realAutoAim.GetComponent<Toggle>().isOn == false) {
				realAutoAim.GetComponent<Toggle>().isOn = true;
			} else {
				realAutoAim.GetComponent<Toggle>().isOn = false;
			}
		}

		public void Options() {
			SetDifficulty();
			SetiTween(backgroundOptions.gameObject);

			// The controls are filled from the saved values each time the window opens. This drops
			// any edits that were closed without SetOptions.
			sound.GetComponent<Slider>().value = PlayerPrefs.GetFloat("Sound");
			if (PlayerPrefs.GetString("Physic") == "yes") {
				autoAim.GetComponent<Toggle>().isOn = true;
			} else {
				autoAim.GetComponent<Toggle>().isOn = false;
			}
			if (PlayerPrefs.GetString("AutoAim") == "yes") {
				realAutoAim.GetComponent<Toggle>().isOn = true;
			} else {
				realAutoAim.GetComponent<Toggle>().isOn = false;
			}
			if (PlayerPrefs.GetString("Blood") == "green") {
				bloodColor.transform.GetChild(0).GetChild(1).GetComponent<Text>().color = Color.green;
				bloodColor.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load("ico_blood_green", typeof(Sprite)) as Sprite;
			} else {
				bloodColor.transform.GetChild(0).GetChild(1).GetComponent<Text>().color = Color.red;
				bloodColor.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load("ico_blood_red", typeof(Sprite)) as Sprite;
			}
			backgroundOptions.SetActive(true);
		}

		public void SetOptions() {
			// The slider, both toggles and the blood icon are written back to Sound, Physic,
			// AutoAim and Blood, saved, and the window is closed.
			PlayerPrefs.SetFloat("Sound", sound.GetComponent<Slider>().value);
			if (autoAim.GetComponent<Toggle>().isOn == true) {
				PlayerPrefs.SetString("Physic", "yes");
			} else {
				PlayerPrefs.SetString("Physic", "no");
			}
			if (realAutoAim.GetComponent<Toggle>().isOn == true) {
				PlayerPrefs.SetString("AutoAim", "yes");
			} else {
				PlayerPrefs.SetString("AutoAim", "no");
			}
			if (bloodColor.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite.name == "ico_blood_red") {
				PlayerPrefs.SetString("Blood", "red");
			} else {
				PlayerPrefs.SetString("Blood", "green");
			}
			PlayerPrefs.Save();
			CloseiTween(backgroundOptions.gameObject);
		}

		public void BackToMainMenu() {
			// numberShop is set to 9 before the map is rebuilt, the start shop closed and hero
			// weapons refreshed.
			numberShop = 9;
			StartCoroutine(SetShopsOnMap());
			CloseiTween(backgroundStartShop.gameObject);
			SetWeaponsOnSkinsHero();
		}

		public void BackToMainMenuWithoutSave() {
			CloseiTween(backgroundOptions.gameObject);
			// Closing without saving leaves PlayerPrefs untouched and sets the menu AudioSource
			// volume to the stored Sound value.
			gameObject.transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Sound");
		}

		IEnumerator SetAlphaMore(GameObject iTweenObject) {
			// Alpha rises by 2 per second until it reaches at least 0.7. Starting from 0 this
			// takes about 0.35 seconds, and the last step can end slightly above 0.7.
			while (iTweenObject.GetComponent<Image>().color.a < 0.7f) {
				iTweenObject.GetComponent<Image>().color = new Color(iTweenObject.GetComponent<Image>().color.r, iTweenObject.GetComponent<Image>().color.g, iTweenObject.GetComponent<Image>().color.b, iTweenObject.GetComponent<Image>().color.a + (Time.deltaTime * 2));
				yield return null;
			}
		}

		IEnumerator SetAlphaMore2(GameObject iTweenObject) {
			// The body is the same as SetAlphaMore: alpha rises by 2 per second until it reaches
			// at least 0.7.
			while (iTweenObject.GetComponent<Image>().color.a < 0.7f) {
				iTweenObject.GetComponent<Image>().color = new Color(iTweenObject.GetComponent<Image>().color.r, iTweenObject.GetComponent<Image>().color.g, iTweenObject.GetComponent<Image>().color.b, iTweenObject.GetComponent<Image>().color.a + (Time.deltaTime * 2));
				yield return null;
			}
		}
	}
