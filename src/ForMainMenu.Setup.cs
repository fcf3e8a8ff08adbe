/*
 * Sets up the menu scenes on load. Awake reads saved progress from PlayerPrefs and looks up the UI
 * panels by name, then hides them. It also restores unlocked tasks, bought items, guards and the
 * chosen hero. The scene build index picks the branch: index 1 erases all saved data and resets
 * hero stats, and index 2 restores shop, guard and hero state. SetSecuritys places up to three
 * owned guards in three slots with their saved weapon and skin. Start registers this object for
 * Appodeal rewarded video, reshapes the pistol-reward layout, opens difficulty choice while none
 * is stored, and writes saved hero names into labels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Text;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public partial class ForMainMenu : MonoBehaviour, IRewardedVideoAdListener {
	/// <summary>
	/// Unity runs Awake before Start. Each GameObject.Find below only finds active objects, so
	/// every panel is looked up first and hidden afterwards. Swapping those two steps for any panel
	/// would leave its field null.
	/// </summary>
	void Awake () {

		PlayerPrefs.SetInt ("ammo_Ico_2_1_uzi", 999);
		PlayerPrefs.Save ();

		

		cam = Camera.main;
		// Only build indices 1 and 2 have their own branches below. Any other index runs just the
		// shared lookups.
		scene = SceneManager.GetActiveScene ().buildIndex;

		// Marks the default skin as owned on every load.
		PlayerPrefs.SetString ("skin0", "yes");

		// Entry i reads the key "unlock" + (i + 1), so task_boss[0] is shown when "unlock1" is 1.
		// Entries are only switched on here and never off, so the rest keep the state they have in
		// the scene.
		for (int i = 0; i < task_boss.Count; i++) 
		{
			if (PlayerPrefs.GetInt ("unlock" + (i + 1).ToString ()) == 1) {
				task_boss [i].SetActive (true);
			}
		}
		// Same scheme as the boss tasks, using the keys "wildunlock1", "wildunlock2" and so on.
		for (int i = 0; i < task_wild.Count; i++) 
		{
			if (PlayerPrefs.GetInt ("wildunlock" + (i + 1).ToString ()) == 1) 
			{
				task_wild [i].SetActive (true);
			}
		}

		if (scene == 2) {
			// The changeSprite component on the money button is switched on unless "AllWeapons" is
			// "yes".
			if (PlayerPrefs.GetString ("AllWeapons") != "yes") {
				money_button.GetComponent<changeSprite> ().enabled = true;
			}

			// Owned one-off gear shows its check, and selected guards their tick and count.
			for (int i = 0; i < items.Count; i++) {
				// The key is the item's GameObject name followed by "buy". For example, an item
				// named Medkit reads "Medkitbuy".
				if (PlayerPrefs.GetString (items [i].name + "buy") == "yes") {
					SetBuyingItems (i);
				}
			}
			for (int i = 0; i < securitys.Count; i++) {
				// Child 4 of each guard entry is the check holder. Its own name is used as the
				// PlayerPrefs key, and its first child is the tick, shown only when that key is
				// "yes".
				Transform check = securitys [i].transform.GetChild (4);
				check.GetChild (0).gameObject.SetActive (PlayerPrefs.GetString (check.name) == "yes");
			}
			// Shows how many guards are picked, out of a cap of 3.
			allSecurity.GetComponent<Text> ().text = PlayerPrefs.GetInt ("AllSecurity") + "/3";

			// This reads the tick states set by the loop just above, so that loop must run first.
			// With all three guards picked, every holder without a tick is hidden so no fourth
			// guard can be chosen.
			if (PlayerPrefs.GetInt ("AllSecurity") == 3) {
				for (int i = 0; i < securitys.Count; i++) {
					if (!securitys [i].transform.GetChild (4).GetChild (0).gameObject.activeSelf) {
						securitys [i].transform.GetChild (4).gameObject.SetActive (false);
					}
				}
			} else 
			{
				for (int i = 0; i < securitys.Count; i++) {
					// Guard i's holder is shown when "BackgroundBuyRecruit_" + (i + 1) is "yes",
					// so securitys[0] pairs with recruit 1.
					if (PlayerPrefs.GetString ("BackgroundBuyRecruit_" + (i + 1).ToString ()) == "yes") {
						securitys [i].transform.GetChild (4).gameObject.SetActive (true);
					}
				}
			}
		}

		//сбрасываем стадии боссов
		for (int i = 1; i < 6; i++) {
			// Checks Boss1 through Boss5, since i runs from 1 to 5. Only a value of exactly 1 is
			// reset to 0; any other stored value is left as it is.
			if (PlayerPrefs.GetInt ("Boss" + i.ToString ()) == 1) {
				PlayerPrefs.SetInt ("Boss" + i.ToString (), 0);
			}
		}
		// на первой сцене удаляем все данные
		if (scene == 1) {
			// This runs after the unlock loops above have already read their keys, so tasks they
			// switched on stay visible for this session. It also erases "skin0" and the ammo value
			// written earlier in this method. Only keys written after this point survive, such as
			// CountShops, MooveSpeed, Shop0 and the hero stats.
			PlayerPrefs.DeleteAll ();
		}
		// обнуляем результаты уровня
		if (scene == 2) {
			result.GetComponent<changeSprite> ().enabled = true;
			// Puts the result image back to the start sprite held by its changeSprite component.
			result.GetComponent<Image> ().sprite = result.GetComponent<changeSprite> ().sprStart;
			
			// The share panel is found while still active, then hidden.
			backgroundShare = GameObject.Find ("BackgroundShare").gameObject;
			backgroundShare.SetActive (false);
		}

		// кнопка «открыть магазин»
		if (scene == 2) {
			shopInBoobay = GameObject.Find ("ShopFromBoobay").gameObject;
			moneyProgress = GameObject.Find ("MoneyProgress").GetComponent<Image>();
			// shopInBoobay and button_weaponShop_from_Boobay both refer to the same
			// "ShopFromBoobay" object. A missing "FirstGame" key reads as an empty string, which
			// is not "no", so on a fresh game the button is hidden.
			button_weaponShop_from_Boobay = GameObject.Find ("ShopFromBoobay").gameObject;
			if (PlayerPrefs.GetString ("FirstGame") != "no") {
				button_weaponShop_from_Boobay.SetActive (false);
			}
		}

		// це стат кількості магазинів
		if (PlayerPrefs.GetInt ("CountShops") == 0) {
			// A missing key reads as 0, so the shop count starts at 1.
			PlayerPrefs.SetInt ("CountShops", 1);
			PlayerPrefs.Save ();
		}

		// подарки за нажатие на таски
		prise = GameObject.Find ("Prise").gameObject;
        
        // Found first and hidden on the next line, because Find would miss it once it is inactive.
        backgroundFreeMoney = GameObject.Find("BackgroundFreeMoney").gameObject;
		backgroundFreeMoney.SetActive (false);

		if (scene == 2) {
			// The Button is reached by a fixed child path: child 0, then child 0, then child 2.
			// Reordering those children in the hierarchy breaks this lookup.
			free_money_button = backgroundFreeMoney.transform.GetChild(0).GetChild(0).GetChild(2).GetComponent<Button>();
		}



		//////////////////////////////////////////////////////////// базовые настройки сцен

		// 4 фона для анимаций и оповещений
		backgroundShowNewWeapon = GameObject.Find ("BackgroundShowNewWeapon").gameObject;
		// All four notice panels are looked up before any of them is hidden.
		backgroundShowNewWeapon_2 = GameObject.Find ("BackgroundShowNewWeapon_2").gameObject;
		backgroundShowNewShop = GameObject.Find ("BackgroundShowNewShop").gameObject;
		backgroundBuyKitsDescription = GameObject.Find ("BackgroundBuyKitsDescription").gameObject;
		backgroundBuyKitsDescription.SetActive (false);
		backgroundShowNewWeapon.SetActive (false);
		backgroundShowNewWeapon_2.SetActive (false);
		backgroundShowNewShop.SetActive (false);
			
		// ищем стартовый магазин
		shop = GameObject.Find ("Shop").gameObject;

        // ищем таски на второй сцене
        if (scene == 2) {
			task = GameObject.Find ("Task").gameObject;
		}

		// ищем миссию и очищаем текст
		mission = GameObject.Find ("Mission").gameObject;
		// Clears the text on child 4 of the mission panel.
		mission.transform.GetChild (4).GetComponent<Text> ().text = string.Empty;

		// когда все в магазе закончилось
		noItemsForSale = GameObject.Find ("NoItemsForSale").gameObject;
		// Hidden until the shop runs out of items.
		noItemsForSale.SetActive (false);

		// бабосы на кнопке магазина предметов
		total = GameObject.Find ("Total").gameObject;
		// Hidden until there is an amount to show.
		total.SetActive (false);

		// ставим предметы
		SetItems ();

		// ищем канвас
		canvas = GameObject.Find ("Canvas").gameObject;

		// если это первый заход, ставим скорость 5
		if (PlayerPrefs.GetFloat ("MooveSpeed") == 0) {
			// GetFloat returns 0 for a missing key, so this stores the default speed of 5 only on
			// a first run.
			PlayerPrefs.SetFloat ("MooveSpeed", 5);
		}
		// This one Save call also persists the CountShops and Shop0 writes if they happen after
		// it; Shop0 is written further down and saved by later calls.
		PlayerPrefs.Save ();

		// скорость сцены
		Time.timeScale = 1;



        // ищем оружия каждого героя
        weaponOne = GameObject.Find ("WeaponOne").gameObject;
		// Both weapon holders are found by name, like the other panels.
		weaponTwo = GameObject.Find ("WeaponTwo").gameObject;
		
		
		// стартовые бекграунды
		backgroundItemsShop = GameObject.Find ("BackgroundItemsShop").gameObject;
		// These panels are found here and hidden further down, once every lookup is done.
		backgroundExit = GameObject.Find ("BackgroundExit").gameObject;
		backgroundNoMoney = GameObject.Find ("BackgroundNoMoney").gameObject;

		// очищаем текст списания денег
		minusMoney = GameObject.Find ("MoneyMinus").gameObject;
		// Setting the text to null makes the label show nothing.
		minusMoney.GetComponent<Text> ().text = null;

		// определяем, сколько мани есть
		money = GameObject.Find ("MoneyStatus").gameObject;
		


		// настройки
		sound = GameObject.Find ("Sound").gameObject;
		autoAim = GameObject.Find ("AutoAim").gameObject;
		realAutoAim = GameObject.Find ("RealAutoAim").gameObject;
		// The blood setting uses the object named "BloodRed".
		bloodColor = GameObject.Find ("BloodRed").gameObject;


		backgroundStartShop = GameObject.Find ("BackgroundStartShop").gameObject;
		// Found now, hidden later with the other panels.
		backgroundOptions = GameObject.Find ("BackgroundOptions").gameObject;



		// бекграунды загрузки и описаний
		backgroundLoadLevel = GameObject.Find ("BackgroundLoad").gameObject;
		// Both description panels are hidden right after their lookup.
		backgroundWeaponDiscription = GameObject.Find ("BackgroundBuyNewWeaponDescription").gameObject;
		backgroundWeaponDiscription.SetActive (false);
		backgroundItemsDiscription = GameObject.Find ("BackgroundBuyItemsDescription").gameObject;
		backgroundItemsDiscription.SetActive (false);

		// для моментов, когда хотим попасть в золотой магаз
		backgroundGoldShop = GameObject.Find ("BackgroundGoldShop").gameObject;

		backgroundWeaponShop = GameObject.Find ("BackgroundWeaponShop").gameObject;

		backgroundBuyNewShop = GameObject.Find ("BackgroundBuyNewShop").gameObject;

		backgroundBuyNewWeapon = GameObject.Find ("BackgroundBuyNewWeapon").gameObject;

		// Recruit panels 1 to 5 are all found before any of them is hidden.
		backgroundNewSecurity_1 = GameObject.Find ("BackgroundBuyRecruit_1").gameObject;
		backgroundNewSecurity_2 = GameObject.Find ("BackgroundBuyRecruit_2").gameObject;
		backgroundNewSecurity_3 = GameObject.Find ("BackgroundBuyRecruit_3").gameObject;
		backgroundNewSecurity_4 = GameObject.Find ("BackgroundBuyRecruit_4").gameObject;
		backgroundNewSecurity_5 = GameObject.Find ("BackgroundBuyRecruit_5").gameObject;

		backgroundSelectHero = GameObject.Find ("BackgroundSelectHero").gameObject;

		backgroundDifficulty = GameObject.Find ("BackgroundDifficulty").gameObject;

		// persent, persentImage and saleImage are children 1, 2 and 4 of the load panel.
		// Transform.GetChild also works on inactive objects, so these lookups don't depend on the
		// panel still being active.
		persent = backgroundLoadLevel.transform.GetChild (1).gameObject;

		persentImage = backgroundLoadLevel.transform.GetChild (2).gameObject;

		saleImage = backgroundLoadLevel.transform.GetChild (4).gameObject;

		// Hidden only after its three children are stored.
		backgroundLoadLevel.SetActive (false);

		// стартовый магазин
		startShop = GameObject.Find ("ShopImage").gameObject;

		// The shop picture and the shop name are separate objects, looked up by name.
		startShopName = GameObject.Find ("ShopName").gameObject;


		difficulty = GameObject.Find ("Difficulty").gameObject;

		// Выключаем все бекграунды
		backgroundSelectHero.SetActive (false);
		// Every recruit panel starts hidden.
		backgroundNewSecurity_1.SetActive (false);
		backgroundNewSecurity_2.SetActive (false);
		backgroundNewSecurity_3.SetActive (false);
		backgroundNewSecurity_4.SetActive (false);
		backgroundNewSecurity_5.SetActive (false);

		backgroundDifficulty.SetActive (false);

		// The gold shop panel starts hidden.
		backgroundGoldShop.SetActive (false);

		backgroundOptions.SetActive (false);

		backgroundStartShop.SetActive (false);

		backgroundWeaponShop.SetActive (false);


		backgroundBuyNewShop.SetActive (false);
		backgroundBuyNewWeapon.SetActive (false);

		backgroundNoMoney.SetActive (false);
		backgroundExit.SetActive (false);

		// выключаем визуально задания
		for (int i = 0; i < allTasks.Count; i++) {
			// Task visuals start hidden. CloseTasks later picks one of them by the saved shop
			// number.
			allTasks [i].SetActive (false);
		}

		// первый магаз всегда активен
		PlayerPrefs.SetInt ("Shop0", 1);
		
		// если игра не первая, ставим громкость из настроек
		if (PlayerPrefs.GetString ("FirstGame") == "no") {
			// The volume from the "Sound" key is applied only once "FirstGame" is "no". Before
			// that, the AudioSource keeps its scene volume.
			transform.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("Sound");
		}

		// The coroutine is started by its name string, which must match the method name exactly.
		StartCoroutine ("SetShopsOnMap");

		if (PlayerPrefs.GetString ("Date0") != string.Empty) {
			// Runs only when "Date0" holds a value, and passes this GameObject as the coroutine's
			// argument.
			StartCoroutine ("SetMainItem", transform.gameObject);
		}

		if (scene == 2) {
			// проверяем, продано ли все, если да, выключаем кнопку sell all
			if (scroll.transform.childCount == 0) {
				// With no children in the scroll, the sell-all button stays hidden.
				button_sellAll.SetActive (false);
			} else if (scroll.transform.childCount > 0) {
				// The button starts hidden and turns on as soon as one child has ForSaleItems
				// disabled. For example, with three children where only the second is disabled,
				// the loop stops at index 1 with the button on. Every child needs a ForSaleItems
				// component for this check.
				button_sellAll.SetActive (false);
				for (int i = 0; i < scroll.transform.childCount; i++) {
					if (!scroll.transform.GetChild (i).GetComponent<ForSaleItems> ().enabled) {
						button_sellAll.SetActive (true);
						break;
					}
				}
			}
			// определяем, заходили ли в магаз игрови на сцене. Если нет, то кнопка не используется
			if (PlayerPrefs.GetString ("FirstGame") == "no") {
				// The quick-start shop button is shown only when "Shop" is not 0. On a first game
				// neither branch runs, so the button keeps its scene state.
				if (PlayerPrefs.GetInt ("Shop") == 0) {
					button_quickStartShop.SetActive (false);
				} else {
					button_quickStartShop.SetActive (true);
				}
			}
		}

		// дата по умолчанию для бесплатных денег
		if (PlayerPrefs.GetString ("FreeMoney") == string.Empty) {

			// When "FreeMoney" is unset, a fixed timestamp string is stored, so the key is never
			// empty after this point.
			PlayerPrefs.SetString ("FreeMoney", "12/5/2015 4:27:05 PM");
			PlayerPrefs.Save ();

		}

		if (PlayerPrefs.GetString ("BooBay") == "yes") {

			// The items shop panel is passed to SetiTween, and child 6 of the mission panel is
			// hidden.
			SetiTween (backgroundItemsShop);
			mission.transform.GetChild (6).gameObject.SetActive (false);

		}

		if (PlayerPrefs.GetString ("FirstGameBooBay") == "yes") {
			// This block repeats the BooBay steps and also hides children 1 and 4 under the
			// panel's first child. If both keys are "yes", SetiTween runs twice on the same panel.
			SetiTween (backgroundItemsShop);
			mission.transform.GetChild (6).gameObject.SetActive (false);
			backgroundItemsShop.transform.GetChild (0).GetChild (1).gameObject.SetActive (false);
			backgroundItemsShop.transform.GetChild (0).GetChild (4).gameObject.SetActive (false);
		}

		if (scene == 1) {
			// Runs after DeleteAll, so on scene 1 the four hero stats always start at 1.
			PlayerPrefs.SetFloat ("HeroHelath", 1);
			PlayerPrefs.SetFloat ("HeroSpeed", 1);
			PlayerPrefs.SetFloat ("HeroAccur", 1);
			PlayerPrefs.SetFloat ("HeroLucky", 1);
			PlayerPrefs.Save ();
		}

		// выбранный герой
		if (scene == 2) {

			// An unset "Person" reads as 0. The same index selects matching entries in heroes_1
			// and heroes_2, so both lists must keep the same hero order.
			int i = PlayerPrefs.GetInt ("Person");

			heroes_1 [i].SetActive (true);

			// The chosen hero's HeroParameters values are copied into the stat keys, using the key
			// names exactly as written.
			PlayerPrefs.SetFloat ("HeroHelath", heroes_1 [i].GetComponent<HeroParameters> ().health);
			PlayerPrefs.SetFloat ("HeroSpeed", heroes_1 [i].GetComponent<HeroParameters> ().speed);
			PlayerPrefs.SetFloat ("HeroAccur", heroes_1 [i].GetComponent<HeroParameters> ().accur);
			PlayerPrefs.SetFloat ("HeroLucky", heroes_1 [i].GetComponent<HeroParameters> ().lucky);
			PlayerPrefs.Save ();

			heroes_2 [i].SetActive (true);

            // Runs last, after the hero has been activated.
            SetSecuritys();
            SetWeaponsOnSkinsHero();

           
		}
	}

    /// <summary>
    /// Fills up to three slots from the owned guards, taken in key order Security_1 to Security_5,
    /// with guard N placed at model index N - 1. For example, if guards 2, 4 and 5 are owned, then
    /// first=1, second=3 and third=4. If all five are owned, only guards 1, 2 and 3 are placed.
    /// Security_2 can fill only the first or second slot, because at that point at most one slot is
    /// taken. Unfilled slots stay at -1.
    /// </summary>
    public void SetSecuritys()
    {
        int first = -1;
        int second = -1;
        int third = -1;

        if (PlayerPrefs.GetString("Security_1") == "yes")
        {
            first = 0;
        }
        if (PlayerPrefs.GetString("Security_2") == "yes")
        {
            if (first == -1)
            {
                first = 1;
            }
            else
            {
                second = 1;
            }
        }
        if (PlayerPrefs.GetString("Security_3") == "yes")
        {
            if (first == -1)
            {
                first = 2;
            }
            else if (second == -1)
            {
                second = 2;
            }
            else if (third == -1)
            {
                third = 2;
            }
        }
        if (PlayerPrefs.GetString("Security_4") == "yes")
        {
            if (first == -1)
            {
                first = 3;
            }
            else if (second == -1)
            {
                second = 3;
            }
            else if (third == -1)
            {
                third = 3;
            }
        }
        if (PlayerPrefs.GetString("Security_5") == "yes")
        {
            if (first == -1)
            {
                first = 4;
            }
            else if (second == -1)
            {
                second = 4;
            }
            else if (third == -1)
            {
                third = 4;
            }
        }

        // childCount - 1 skips the last child. With six children, models 0 to 4 are turned off and
        // child 5 is handled separately below.
        for (int i = 0; i < securityPosition_1.transform.childCount - 1; i++)
        {
            securityPosition_1.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < securityPosition_2.transform.childCount - 1; i++)
        {
            securityPosition_2.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < securityPosition_3.transform.childCount - 1; i++)
        {
            securityPosition_3.transform.GetChild(i).gameObject.SetActive(false);
        }

        if (first != -1)
        {
            // Shows the chosen guard model and child 5 of the slot together.
            securityPosition_1.transform.GetChild(first).gameObject.SetActive(true);
            securityPosition_1.transform.GetChild(5).gameObject.SetActive(true);

            // оружие
            for (int k = 0; k < securityPosition_1.transform.GetChild(first).GetComponent<SelectWeaponSecurity>().weapons.Count; k++)
            {
                // The saved weapon for guard N is stored under the key "<N>security" and is
                // matched by GameObject name against the weapon list in the shop copy
                // (securitys[first], child 5). The slot copy's list must therefore have the same
                // order, since the index k is reused on it.
                if (PlayerPrefs.GetString((first + 1).ToString() + "security") == securitys[first].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().weapons[k].name)
                {
                    // Every weapon is turned off and the matched one on inside the same loop, so
                    // after the loop only weapon k stays active. If no name matches, the weapons
                    // keep whatever state the prefab had.
                    for (int j = 0; j < securityPosition_1.transform.GetChild(first).GetComponent<SelectWeaponSecurity>().weapons.Count; j++)
                    {
                        securityPosition_1.transform.GetChild(first).GetComponent<SelectWeaponSecurity>().weapons[j].SetActive(false);
                        securityPosition_1.transform.GetChild(first).GetComponent<SelectWeaponSecurity>().weapons[k].SetActive(true);
                    }
                }
            }

            // скин
            // голова – нулевая часть тела, все остальное – по порядку
            for (int q = 0; q < securityPosition_1.transform.GetChild(first).GetComponent<SelectWeaponSecurity>().skin.Count; q++)
            {
                // The saved skin is matched by the main texture name of the material under the key
                // "<N>securityMat". skin, skinHead and the slot's skin list are indexed in
                // parallel, so skinHead[q] is the head material that belongs to skin[q].
                if (PlayerPrefs.GetString((first + 1).ToString() + "securityMat") == securitys[first].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().skin[q].mainTexture.name)
                {
                    // The head, which is body part 0, gets skinHead[q]. Every other part is
                    // switched on and given skin[q]. The break stops at the first texture name
                    // that matches.
                    securityPosition_1.transform.GetChild(first).GetComponent<SelectWeaponSecurity>().bodyParts[0].GetComponent<SkinnedMeshRenderer>().material = securitys[first].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().skinHead[q];

                    for (int k = 1; k < securityPosition_1.transform.GetChild(first).GetComponent<SelectWeaponSecurity>().bodyParts.Count; k++)
                    {
                        securityPosition_1.transform.GetChild(first).GetComponent<SelectWeaponSecurity>().bodyParts[k].SetActive(true);
                        securityPosition_1.transform.GetChild(first).GetComponent<SelectWeaponSecurity>().bodyParts[k].GetComponent<SkinnedMeshRenderer>().material = securitys[first].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().skin[q];
                    }

                    break;
                }
            }
        }
        else
        {
            // With no guard for this slot, child 5 is hidden too.
            securityPosition_1.transform.GetChild(5).gameObject.SetActive(false);

        }

        if (second != -1)
        {
            // Same steps as slot 1, for the second guard. Its keys use second + 1, so model index
            // 3 reads "4security" and "4securityMat".
            securityPosition_2.transform.GetChild(second).gameObject.SetActive(true);
            securityPosition_2.transform.GetChild(5).gameObject.SetActive(true);

            // оружие
            for (int k = 0; k < securityPosition_2.transform.GetChild(second).GetComponent<SelectWeaponSecurity>().weapons.Count; k++)
            {
                // Matches by weapon name, as in slot 1. After the inner loop, only weapons[k]
                // stays active.
                if (PlayerPrefs.GetString((second + 1).ToString() + "security") == securitys[second].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().weapons[k].name)
                {
                    for (int j = 0; j < securityPosition_2.transform.GetChild(second).GetComponent<SelectWeaponSecurity>().weapons.Count; j++)
                    {
                        securityPosition_2.transform.GetChild(second).GetComponent<SelectWeaponSecurity>().weapons[j].SetActive(false);
                        securityPosition_2.transform.GetChild(second).GetComponent<SelectWeaponSecurity>().weapons[k].SetActive(true);
                    }
                }
            }

            // скин
            // голова – нулевая часть тела, все остальное – по порядку
            for (int q = 0; q < securityPosition_2.transform.GetChild(second).GetComponent<SelectWeaponSecurity>().skin.Count; q++)
            {
                // Matches the saved skin by the texture name of the material.
                if (PlayerPrefs.GetString((second + 1).ToString() + "securityMat") == securitys[second].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().skin[q].mainTexture.name)
                {
                    securityPosition_2.transform.GetChild(second).GetComponent<SelectWeaponSecurity>().bodyParts[0].GetComponent<SkinnedMeshRenderer>().material = securitys[second].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().skinHead[q];

                    for (int k = 1; k < securityPosition_2.transform.GetChild(second).GetComponent<SelectWeaponSecurity>().bodyParts.Count; k++)
                    {
                        securityPosition_2.transform.GetChild(second).GetComponent<SelectWeaponSecurity>().bodyParts[k].SetActive(true);
                        securityPosition_2.transform.GetChild(second).GetComponent<SelectWeaponSecurity>().bodyParts[k].GetComponent<SkinnedMeshRenderer>().material = securitys[second].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().skin[q];
                    }

                    break;
                }
            }
        }
        else
        {
            // With fewer than two owned guards, child 5 of slot 2 is hidden.
            securityPosition_2.transform.GetChild(5).gameObject.SetActive(false);

        }

        if (third != -1)
        {
            // Same steps for the third guard, which exists only when at least three guards are
            // owned.
            securityPosition_3.transform.GetChild(third).gameObject.SetActive(true);
            securityPosition_3.transform.GetChild(5).gameObject.SetActive(true);

            // оружие
            for (int k = 0; k < securityPosition_3.transform.GetChild(third).GetComponent<SelectWeaponSecurity>().weapons.Count; k++)
            {
                // The weapon for the third guard is looked up under "<third+1>security".
                if (PlayerPrefs.GetString((third + 1).ToString() + "security") == securitys[third].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().weapons[k].name)
                {
                    for (int j = 0; j < securityPosition_3.transform.GetChild(third).GetComponent<SelectWeaponSecurity>().weapons.Count; j++)
                    {
                        securityPosition_3.transform.GetChild(third).GetComponent<SelectWeaponSecurity>().weapons[j].SetActive(false);
                        securityPosition_3.transform.GetChild(third).GetComponent<SelectWeaponSecurity>().weapons[k].SetActive(true);
                    }
                }
            }

            // скин
            // голова – нулевая часть тела, все остальное – по порядку
            for (int q = 0; q < securityPosition_3.transform.GetChild(third).GetComponent<SelectWeaponSecurity>().skin.Count; q++)
            {
                // The head gets skinHead[q], and the remaining body parts get skin[q].
                if (PlayerPrefs.GetString((third + 1).ToString() + "securityMat") == securitys[third].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().skin[q].mainTexture.name)
                {
                    securityPosition_3.transform.GetChild(third).GetComponent<SelectWeaponSecurity>().bodyParts[0].GetComponent<SkinnedMeshRenderer>().material = securitys[third].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().skinHead[q];

                    for (int k = 1; k < securityPosition_3.transform.GetChild(third).GetComponent<SelectWeaponSecurity>().bodyParts.Count; k++)
                    {
                        securityPosition_3.transform.GetChild(third).GetComponent<SelectWeaponSecurity>().bodyParts[k].SetActive(true);
                        securityPosition_3.transform.GetChild(third).GetComponent<SelectWeaponSecurity>().bodyParts[k].GetComponent<SkinnedMeshRenderer>().material = securitys[third].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().skin[q];
                    }

                    break;
                }
            }
        }
        else
        {
            // With fewer than three owned guards, child 5 of slot 3 is hidden.
            securityPosition_3.transform.GetChild(5).gameObject.SetActive(false);
        }
    }
    
	// Use this for initialization
	void Start () {


        #region initialization plugins

        string appKey = "YOUR_APPODEAL_APP_KEY";

        // This object is registered for rewarded-video callbacks before initialize, so the
        // listener is in place by the time the SDK starts loading ads. Only the rewarded video ad
        // type is initialized.
        Appodeal.disableLocationPermissionCheck();
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.initialize(appKey, Appodeal.REWARDED_VIDEO);

        #endregion


        // если «два пистолета» уже получены
        if (PlayerPrefs.GetString("Berretas") == "yes")
		{
			// Once "Berretas" is "yes", the two-pistol offer is hidden and its icons are dimmed to
			// half alpha. The head images and the ammo text are disabled. The facebook rect gets
			// no rotation, a size of 100×100 and the position (-291, 104).
			two_berettas.SetActive(false);
			berettas.color = new Color(1f,1f,1f,0.5f);
			ammo.color = new Color(1f, 1f, 1f, 0.5f);
            head_1.enabled = false;
            head_2.enabled = false;
			ammo_text.enabled = false;
			facebook.eulerAngles = new Vector3(0f, 0f, 0f);
			facebook.sizeDelta = new Vector2(100f, 100f);
			facebook.anchoredPosition = new Vector2(-291f, 104f);

		}

		// A missing "Difficulty" reads as 0, so "Difficulty_str" is set to "norm" and the
		// difficulty panel opens. The float itself is not written here, so this branch runs again
		// on every Start while it stays 0.
		if (PlayerPrefs.GetFloat ("Difficulty") == 0) {

			
			PlayerPrefs.SetString ("Difficulty_str", "norm");
			PlayerPrefs.Save ();

			OpenDifficulty ();

		}


		// имена трёх героев

		if (PlayerPrefs.GetString ("Name_1") != string.Empty) {
						
			// Hero 1's label is the last child of heroes_1[0]. Both the eng and rus strings get
			// the saved name, so switching language keeps the custom name.
			heroes_1 [0].transform.GetChild(heroes_1[0].transform.childCount - 1).GetComponent<Translater>().eng = PlayerPrefs.GetString ("Name_1");
			heroes_1 [0].transform.GetChild(heroes_1[0].transform.childCount - 1).GetComponent<Translater>().rus = PlayerPrefs.GetString ("Name_1");
			heroes_1 [0].transform.GetChild(heroes_1[0].transform.childCount - 1).GetComponent<Text>().text = PlayerPrefs.GetString ("Name_1");

			// In heroes_2, the name label is child 4 of the second-to-last child. An empty saved
			// name leaves the default labels unchanged.
			heroes_2 [0].transform.GetChild (heroes_2 [0].transform.childCount - 2).GetChild (4).GetComponent<Text> ().text = PlayerPrefs.GetString ("Name_1");
			heroes_2 [0].transform.GetChild (heroes_2 [0].transform.childCount - 2).GetChild (4).GetComponent<Translater> ().eng = PlayerPrefs.GetString ("Name_1");
			heroes_2 [0].transform.GetChild (heroes_2 [0].transform.childCount - 2).GetChild (4).GetComponent<Translater> ().rus = PlayerPrefs.GetString ("Name_1");

		}

		if (PlayerPrefs.GetString ("Name_2") != string.Empty) {
			// Same as hero 1, for "Name_2".
			heroes_1 [1].transform.GetChild(heroes_1[1].transform.childCount - 1).GetComponent<Translater>().eng = PlayerPrefs.GetString ("Name_2");
			heroes_1 [1].transform.GetChild(heroes_1[1].transform.childCount - 1).GetComponent<Translater>().rus = PlayerPrefs.GetString ("Name_2");
			heroes_1 [1].transform.GetChild(heroes_1[1].transform.childCount - 1).GetComponent<Text>().text = PlayerPrefs.GetString ("Name_2");
			
			// Same heroes_2 path as hero 1, at index 1.
			heroes_2 [1].transform.GetChild (heroes_2 [1].transform.childCount - 2).GetChild (4).GetComponent<Text> ().text = PlayerPrefs.GetString ("Name_2");
			heroes_2 [1].transform.GetChild (heroes_2 [1].transform.childCount - 2).GetChild (4).GetComponent<Translater> ().eng = PlayerPrefs.GetString ("Name_2");
			heroes_2 [1].transform.GetChild (heroes_2 [1].transform.childCount - 2).GetChild (4).GetComponent<Translater> ().rus = PlayerPrefs.GetString ("Name_2");
		}

		if (PlayerPrefs.GetString ("Name_3") != string.Empty) {
			// Same as hero 1, for "Name_3".
			heroes_1 [2].transform.GetChild(heroes_1[2].transform.childCount - 1).GetComponent<Translater>().eng = PlayerPrefs.GetString ("Name_3");
			heroes_1 [2].transform.GetChild(heroes_1[2].transform.childCount - 1).GetComponent<Translater>().rus = PlayerPrefs.GetString ("Name_3");
			heroes_1 [2].transform.GetChild(heroes_1[2].transform.childCount - 1).GetComponent<Text>().text = PlayerPrefs.GetString ("Name_3");
			
			// Same heroes_2 path as hero 1, at index 2.
			heroes_2 [2].transform.GetChild (heroes_2 [2].transform.childCount - 2).GetChild (4).GetComponent<Text> ().text = PlayerPrefs.GetString ("Name_3");
			heroes_2 [2].transform.GetChild (heroes_2 [2].transform.childCount - 2).GetChild (4).GetComponent<Translater> ().eng = PlayerPrefs.GetString ("Name_3");
			heroes_2 [2].transform.GetChild (heroes_2 [2].transform.childCount - 2).GetChild (4).GetComponent<Translater> ().rus = PlayerPrefs.GetString ("Name_3");
		}
	}

	/// <summary>
	/// "selectShop" is 1-based, so a value of 3 closes allTasks[2]. A value of 0, which is also
	/// what an unset key returns, gives index -1 and the list access fails.
	/// </summary>
	public void CloseTasks()
	{
		CloseiTween (allTasks [PlayerPrefs.GetInt ("selectShop")-1].gameObject);
	}
}
