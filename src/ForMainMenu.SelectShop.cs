/*
 * Drives the main-menu screens for picking a store, showing and swapping the two equipped weapons,
 * opening the gold-shop and no-money panels, buying a weapon and playing short menu sounds. Nearly
 * all state lives in PlayerPrefs. Weapon keys hold "yes" or "no" for ownership, bullet keys hold
 * ammo counts, and "firstWeapon" and "secondWeapon" name what each slot holds. SelectShop turns
 * those keys into sprites on weaponOne and weaponTwo. ChangeWeapon then identifies the equipped
 * weapons by those sprites' names, so it reflects whatever SelectShop last loaded. Panels open and
 * close through SetiTween and CloseiTween.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using Facebook.Unity;
using AppodealAds.Unity.Common;

public partial class ForMainMenu : MonoBehaviour, IRewardedVideoAdListener
{
    /// <summary>
    /// Rebuilds the two-slot loadout display, then configures the chosen store; level is only used
    /// to seed numberShop when numberShop is 9.
    /// </summary>
    public void SelectShop(int level)
    {
        // Number of owned weapons, counted only when scene is 2 and used to lock or unlock the
        // slot arrows.
        int count = 0;

        // A weapon name stored under "firstBuyingWeapon" (anything but the literal text "null" or
        // empty) becomes the first equipped weapon. Its bullet type is the allBullets entry at the
        // same index as the matching allWeapons entry, so the two lists must stay aligned by
        // index.
        if (PlayerPrefs.GetString("firstBuyingWeapon") != "null" & PlayerPrefs.GetString("firstBuyingWeapon") != string.Empty)
        {
            PlayerPrefs.SetString("firstWeapon", PlayerPrefs.GetString("firstBuyingWeapon"));
            for (int i = 0; i < allWeapons.Count; i++)
            {
                if (PlayerPrefs.GetString("firstBuyingWeapon") == allWeapons[i].name)
                {
                    // If no allWeapons name matches, "firstWeaponBullets" keeps its previous
                    // value.
                    PlayerPrefs.SetString("firstWeaponBullets", allBullets[i].name);
                    break;
                }
            }
        }

        // Same promotion for the second slot, using the "second" keys.
        if (PlayerPrefs.GetString("secondBuyingWeapon") != "null" & PlayerPrefs.GetString("secondBuyingWeapon") != string.Empty)
        {
            PlayerPrefs.SetString("secondWeapon", PlayerPrefs.GetString("secondBuyingWeapon"));
            for (int i = 0; i < allWeapons.Count; i++)
            {
                if (PlayerPrefs.GetString("secondBuyingWeapon") == allWeapons[i].name)
                {
                    PlayerPrefs.SetString("secondWeaponBullets", allBullets[i].name);
                    break;
                }
            }
        }

        // Persists the promoted slot names before the slot display is rebuilt from them.
        PlayerPrefs.Save();

        // An empty first slot leaves weaponOne's sprite and ammo label as they were.
        if (PlayerPrefs.GetString("firstWeapon") != string.Empty)
        {
            for (int i = 0; i < allWeapons.Count; i++)
            {
                // A stored name with the "_black" suffix is the dark variant of allWeapons[i]. Its
                // ammo count is copied to "firstWeaponBulletsCount", and once that weapon's own
                // key reads "yes" the slot switches to the plain name. Example: a slot holding
                // "X_black" with key "X" set to "yes" becomes "X"; with "no" it stays "X_black".
                if(PlayerPrefs.GetString("firstWeapon") == allWeapons[i].name + "_black")
                {
                    PlayerPrefs.SetInt("firstWeaponBulletsCount", PlayerPrefs.GetInt(allBullets[i].name));
                    PlayerPrefs.Save();
                    if (PlayerPrefs.GetString(allWeapons[i].name) == "yes")
                    {
                        PlayerPrefs.SetString("firstWeapon", allWeapons[i].name);
                        PlayerPrefs.Save();
                        break;
                    }
                }
            }
            // Sprites are looked up by the stored names in Resources, so each weapon and bullet
            // name must match a Sprite asset; a missing asset leaves a null sprite.
            weaponOne.GetComponent<Image>().sprite = Resources.Load(PlayerPrefs.GetString("firstWeapon"), typeof(Sprite)) as Sprite;
            weaponOne.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load(PlayerPrefs.GetString("firstWeaponBullets"), typeof(Sprite)) as Sprite;
            // The ammo label takes the bullet count at whichever index's allWeapons or
            // allWeaponsBad name equals the slot. allWeaponsBad is indexed up to allWeapons.Count,
            // so it must be at least that long. With no match, the label is left unchanged.
            for (int i = 0; i < allWeapons.Count; i++)
            {
                if(PlayerPrefs.GetString("firstWeapon") == allWeapons[i].name || PlayerPrefs.GetString("firstWeapon") == allWeaponsBad[i].name)
                {
                    weaponOne.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(allBullets[i].name).ToString();
                }
            }
        }
        // Mirrors the first-slot logic for weaponTwo with the "second..." keys.
        if (PlayerPrefs.GetString("secondWeapon") != string.Empty)
        {
            for (int i = 0; i < allWeapons.Count; i++)
            {
                if (PlayerPrefs.GetString("secondWeapon") == allWeapons[i].name + "_black")
                {
                    PlayerPrefs.SetInt("secondWeaponBulletsCount", PlayerPrefs.GetInt(allBullets[i].name));
                    PlayerPrefs.Save();
                    if (PlayerPrefs.GetString(allWeapons[i].name) == "yes")
                    {
                        PlayerPrefs.SetString("secondWeapon", allWeapons[i].name);
                        PlayerPrefs.Save();
                        break;
                    }
                }
            }
            weaponTwo.GetComponent<Image>().sprite = Resources.Load(PlayerPrefs.GetString("secondWeapon"), typeof(Sprite)) as Sprite;
            weaponTwo.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load(PlayerPrefs.GetString("secondWeaponBullets"), typeof(Sprite)) as Sprite;
            for (int i = 0; i < allWeapons.Count; i++)
            {
                if (PlayerPrefs.GetString("secondWeapon") == allWeapons[i].name || PlayerPrefs.GetString("secondWeapon") == allWeaponsBad[i].name)
                {
                    weaponTwo.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(allBullets[i].name).ToString();
                }
            }
        }
        // 9 marks numberShop as unset, and only then does level pick the store; otherwise the
        // earlier choice stands.
        if (numberShop == 9)
        {
            numberShop = level;
        }
        SetiTween(backgroundStartShop.gameObject);

        // Each store index from 0 to 4 sets its label and a "giper_" prefixed sprite. It also sets
        // a "MinSale" that grows by 5 per index and a "selectShop" of index + 1; in scene 2 the
        // task label shows 5000 × (index + 1). Example: numberShop 2 gives MinSale 20, selectShop
        // 3 and a label of 15000. Any other index changes none of these.
        if (numberShop == 0)
        {
            if (scene == 2) task.transform.GetChild(1).GetComponent<Text>().text = "5000";
            startShopName.GetComponent<Text>().text = "Gachan";
            startShop.GetComponent<Image>().sprite = Resources.Load("giper_Gachan", typeof(Sprite)) as Sprite;
            PlayerPrefs.SetInt("MinSale", 10);
            PlayerPrefs.SetInt("selectShop", 1);
        }
        else if (numberShop == 1)
        {
            if (scene == 2) task.transform.GetChild(1).GetComponent<Text>().text = "10000";
            startShopName.GetComponent<Text>().text = "Tresco";
            startShop.GetComponent<Image>().sprite = Resources.Load("giper_Tresco", typeof(Sprite)) as Sprite;
            PlayerPrefs.SetInt("MinSale", 15);
            PlayerPrefs.SetInt("selectShop", 2);

        }
        else if (numberShop == 2)
        {
            if (scene == 2) task.transform.GetChild(1).GetComponent<Text>().text = "15000";
            startShopName.GetComponent<Text>().text = "Ballmart";
            startShop.GetComponent<Image>().sprite = Resources.Load("giper_Ballmart", typeof(Sprite)) as Sprite;
            PlayerPrefs.SetInt("MinSale", 20);
            PlayerPrefs.SetInt("selectShop", 3);
        }
        else if (numberShop == 3)
        {
            if (scene == 2) task.transform.GetChild(1).GetComponent<Text>().text = "20000";
            startShopName.GetComponent<Text>().text = "Little";
            startShop.GetComponent<Image>().sprite = Resources.Load("giper_Little", typeof(Sprite)) as Sprite;
            PlayerPrefs.SetInt("MinSale", 25);
            PlayerPrefs.SetInt("selectShop", 4);
        }
        else if (numberShop == 4)
        {
            if (scene == 2) task.transform.GetChild(1).GetComponent<Text>().text = "25000";
            startShopName.GetComponent<Text>().text = "Vedro";
            startShop.GetComponent<Image>().sprite = Resources.Load("giper_Vedro", typeof(Sprite)) as Sprite;
            PlayerPrefs.SetInt("MinSale", 30);
            PlayerPrefs.SetInt("selectShop", 5);
        }
        // Persists MinSale and selectShop; it runs even when no store branch matched.
        PlayerPrefs.Save();
        // Weapon-swap arrows are only managed in scene 2.
        if (scene == 2)
        {
            for (int i = 0; i < weapons.Count; i++)
            {
                if (PlayerPrefs.GetString(weapons[i].name) == "yes")
                {
                    count++;
                }
            }
            // With exactly one owned weapon, both slots' plus and minus buttons are disabled, and
            // two or more enable them. Zero owned weapons leaves them as they were.
            if (count == 1)
            {
                plus1.GetComponent<Button>().interactable = false;
                minus1.GetComponent<Button>().interactable = false;
                plus2.GetComponent<Button>().interactable = false;
                minus2.GetComponent<Button>().interactable = false;
            }
            else if (count >= 2)
            {
                plus1.GetComponent<Button>().interactable = true;
                minus1.GetComponent<Button>().interactable = true;
                plus2.GetComponent<Button>().interactable = true;
                minus2.GetComponent<Button>().interactable = true;
            }
        }

        // A "Gold_Ak-47_1" sprite, plain or "_black", makes weaponOne's parent show its child 1
        // instead of child 0; any other sprite restores child 0. Reading sprite.name needs
        // weaponOne to hold a sprite at this point.
        if (weaponOne.GetComponent<Image>().sprite.name == "Gold_Ak-47_1" || weaponOne.GetComponent<Image>().sprite.name == "Gold_Ak-47_1_black")
        {
            weaponOne.transform.parent.GetChild(1).gameObject.SetActive(true);
            weaponOne.transform.parent.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            weaponOne.transform.parent.GetChild(1).gameObject.SetActive(false);
            weaponOne.transform.parent.GetChild(0).gameObject.SetActive(true);
        }
        // Same child toggle for the second slot's parent.
        if (weaponTwo.GetComponent<Image>().sprite.name == "Gold_Ak-47_1" || weaponTwo.GetComponent<Image>().sprite.name == "Gold_Ak-47_1_black")
        {
            weaponTwo.transform.parent.GetChild(1).gameObject.SetActive(true);
            weaponTwo.transform.parent.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            weaponTwo.transform.parent.GetChild(1).gameObject.SetActive(false);
            weaponTwo.transform.parent.GetChild(0).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Writes the saved counts for two bullet keys into the labels under weaponTwo's first and
    /// second children; a key never saved shows 0.
    /// </summary>
    void SetBullets(string bullet1, string bullet2)
    {
        weaponTwo.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(bullet1).ToString();
        weaponTwo.transform.GetChild(1).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(bullet2).ToString();
    }
    /// <summary>
    /// weaponOne counterpart of SetBullets, with the same child layout.
    /// </summary>
    void SetBullets1(string bullet1, string bullet2)
    {
        weaponOne.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(bullet1).ToString();
        weaponOne.transform.GetChild(1).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(bullet2).ToString();
    }
    public void BackAfterChangeWeapon()
    {

    }
    /// <summary>
    /// Refreshes the weapon-change screen: ammo counts first, then one pass per weapon index from 0
    /// to 6. In each pass, an owned weapon whose icon, plain or "_revers", matches either slot's
    /// sprite gets the green button and is recorded in selectWeaponOne or selectWeaponTwo.
    /// </summary>
    public void ChangeWeapon()
    {
        // Only even-indexed bullets entries get counts, so the list needs at least 13 entries; odd
        // entries are not touched here.
        bullets[0].GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("ammo_Ico_2_1_uzi").ToString();
        bullets[2].GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("ammo_Ico_1_1_glock").ToString();
        bullets[4].GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("ammo_Ico_3_1_shotgun").ToString();
        bullets[6].GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("ammo_Ico_2_2_tompson").ToString();
        bullets[8].GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("ammo_Ico_2_3_ak47").ToString();
        bullets[10].GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("ammo_Ico_4_1_machingun").ToString();
        bullets[12].GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("ammo_Ico_5_2_bazooka").ToString();
        // When the call comes from a clicked UI object, that object's name must be an integer and
        // becomes currentWeaponNumber; a non-numeric name makes int.Parse throw. Without a click
        // over UI, the previous number is kept.
        if (IsPointerOverUIObject())
        {
            currentWeaponNumber = int.Parse(EventSystem.current.currentSelectedGameObject.name);
        }
        // Index 0 gets SetChangeWeapon and the green sprite whether or not "Handgun" is owned.
        // Unlike the other indices, it never calls SetChangeWeaponTrue.
        if (PlayerPrefs.GetString("Handgun") == "no" || PlayerPrefs.GetString("Handgun") == string.Empty)
        {
            SetChangeWeapon(0);
            weaponsChange[0].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
        }
        else
        {
            if (weaponOne.GetComponent<Image>().sprite.name == "weapons_Ico_1_1_glock" || weaponOne.GetComponent<Image>().sprite.name == "weapons_Ico_1_1_glock_revers")
            {
                SetChangeWeapon(0);
                weaponsChange[0].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
                selectWeaponOne = 0;
            }
            if (weaponTwo.GetComponent<Image>().sprite.name == "weapons_Ico_1_1_glock" || weaponTwo.GetComponent<Image>().sprite.name == "weapons_Ico_1_1_glock_revers")
            {
                SetChangeWeapon(0);
                weaponsChange[0].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
                selectWeaponTwo = 0;
            }
        }

        // For indices 1 to 6, an unowned weapon ("no" or missing key) only gets SetChangeWeapon.
        // An owned one gets SetChangeWeaponTrue first, then SetChangeWeapon and the green sprite
        // if a slot shows it. If neither slot matches, selectWeaponOne and selectWeaponTwo keep
        // their earlier values.
        if (PlayerPrefs.GetString("Revolver") == "no" || PlayerPrefs.GetString("Revolver") == string.Empty)
        {
            SetChangeWeapon(1);
        }
        else
       {
            SetChangeWeaponTrue(1);
            if (weaponOne.GetComponent<Image>().sprite.name == "weapons_Ico_1_2_revolver" || weaponOne.GetComponent<Image>().sprite.name == "weapons_Ico_1_2_revolver_revers")
            {
                SetChangeWeapon(1);
                weaponsChange[1].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
                selectWeaponOne = 1;
            }
            if (weaponTwo.GetComponent<Image>().sprite.name == "weapons_Ico_1_2_revolver" || weaponTwo.GetComponent<Image>().sprite.name == "weapons_Ico_1_2_revolver_revers")
            {
                SetChangeWeapon(1);
                weaponsChange[1].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
                selectWeaponTwo = 1;
            }

        }
        if (PlayerPrefs.GetString("Riffle") == "no" || PlayerPrefs.GetString("Riffle") == string.Empty)
        {
            SetChangeWeapon(2);
        }
        else
        {
            SetChangeWeaponTrue(2);
            if (weaponOne.GetComponent<Image>().sprite.name == "weapons_Ico_3_1_shotgun" || weaponOne.GetComponent<Image>().sprite.name == "weapons_Ico_3_1_shotgun_revers")
            {
                SetChangeWeapon(2);
                weaponsChange[2].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
                selectWeaponOne = 2;
            }
            if (weaponTwo.GetComponent<Image>().sprite.name == "weapons_Ico_3_1_shotgun" || weaponTwo.GetComponent<Image>().sprite.name == "weapons_Ico_3_1_shotgun_revers")
            {
                SetChangeWeapon(2);
                weaponsChange[2].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
                selectWeaponTwo = 2;
            }
        }
        if (PlayerPrefs.GetString("Thompson") == "no" || PlayerPrefs.GetString("Thompson") == string.Empty)
        {
            SetChangeWeapon(3);
        }
        else
        {
            SetChangeWeaponTrue(3);
            if (weaponOne.GetComponent<Image>().sprite.name == "weapons_Ico_2_2_tompson" || weaponOne.GetComponent<Image>().sprite.name == "weapons_Ico_2_2_tompson_revers")
            {
                SetChangeWeapon(3);
                weaponsChange[3].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
                selectWeaponOne = 3;
            }
            if (weaponTwo.GetComponent<Image>().sprite.name == "weapons_Ico_2_2_tompson" || weaponTwo.GetComponent<Image>().sprite.name == "weapons_Ico_2_2_tompson_revers")
            {
                SetChangeWeapon(3);
                weaponsChange[3].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
                selectWeaponTwo = 3;
            }
        }
        if (PlayerPrefs.GetString("Autogun") == "no" || PlayerPrefs.GetString("Autogun") == string.Empty)
        {
            SetChangeWeapon(4);
        }
        else
        {
            SetChangeWeaponTrue(4);
            if (weaponOne.GetComponent<Image>().sprite.name == "weapons_Ico_2_3_ak47" || weaponOne.GetComponent<Image>().sprite.name == "weapons_Ico_2_3_ak47_revers")
            {
                SetChangeWeapon(4);
                weaponsChange[4].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
                selectWeaponOne = 4;
            }
            if (weaponTwo.GetComponent<Image>().sprite.name == "weapons_Ico_2_3_ak47" || weaponTwo.GetComponent<Image>().sprite.name == "weapons_Ico_2_3_ak47_revers")
            {
                SetChangeWeapon(4);
                weaponsChange[4].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
                selectWeaponTwo = 4;
            }
        }
        if (PlayerPrefs.GetString("Machinegun") == "no" || PlayerPrefs.GetString("Machinegun") == string.Empty)
        {
            SetChangeWeapon(5);
        }
        else
        {
            SetChangeWeaponTrue(5);
            if (weaponOne.GetComponent<Image>().sprite.name == "weapons_Ico_4_1_machingun" || weaponOne.GetComponent<Image>().sprite.name == "weapons_Ico_4_1_machingun_revers")
            {
                SetChangeWeapon(5);
                weaponsChange[5].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
                selectWeaponOne = 5;
            }
            if (weaponTwo.GetComponent<Image>().sprite.name == "weapons_Ico_4_1_machingun" || weaponTwo.GetComponent<Image>().sprite.name == "weapons_Ico_4_1_machingun_revers")
            {
                SetChangeWeapon(5);
                weaponsChange[5].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
                selectWeaponTwo = 5;
            }
        }
        if (PlayerPrefs.GetString("Launcher") == "no" || PlayerPrefs.GetString("Launcher") == string.Empty)
        {
            SetChangeWeapon(6);
        }
        else
        {
            SetChangeWeaponTrue(6);
            if (weaponOne.GetComponent<Image>().sprite.name == "weapons_Ico_5_2_bazooka" || weaponOne.GetComponent<Image>().sprite.name == "weapons_Ico_5_2_bazooka_revers")
            {
                SetChangeWeapon(6);
                weaponsChange[6].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
                selectWeaponOne = 6;
            }
            if (weaponTwo.GetComponent<Image>().sprite.name == "weapons_Ico_5_2_bazooka" || weaponTwo.GetComponent<Image>().sprite.name == "weapons_Ico_5_2_bazooka_revers")
            {
                SetChangeWeapon(6);
                weaponsChange[6].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
                selectWeaponTwo = 6;
            }
        }
        // Index 0 is set again after all the passes, so it always ends with SetChangeWeapon
        // applied and the green sprite, whatever the checks above decided.
        SetChangeWeapon(0);
        weaponsChange[0].GetComponent<Image>().sprite = Resources.Load("button_green_norm", typeof(Sprite)) as Sprite;
    }
    /// <summary>
    /// Hides the gold-shop panel.
    /// </summary>
    public void CloseGoldShop()
    {
        CloseiTween(backgroundGoldShop.gameObject);
    }
    /// <summary>
    /// Shows the gold-shop panel.
    /// </summary>
    public void OpenGoldShop()
    {
        SetiTween(backgroundGoldShop.gameObject);       
    }
    /// <summary>
    /// Opens the gold shop and also hides the no-money panel, using CloseiTween2 rather than
    /// CloseiTween for it.
    /// </summary>
    public void OpenGoldShopTwo()
    {
        SetiTween(backgroundGoldShop.gameObject);
        CloseiTween2(backgroundNoMoney.gameObject);
    }
    /// <summary>
    /// Buys a weapon if the saved "Money" covers the price printed on the chosen button. A click
    /// over UI stores the selected object in newWeapon; without one, the previously stored
    /// newWeapon is reused. The price is parsed from the Text under its third child, so that text
    /// must be a plain integer. Example: Money 1200 against a price of 1500 opens the no-money
    /// panel and plays noMoney, while Money 1500 calls BuyingWeapon, since equal counts as enough.
    /// </summary>
    public void IsOpenBuyNewWeapon()
    {
        if(IsPointerOverUIObject())
        {
            newWeapon = EventSystem.current.currentSelectedGameObject;
        }
        if (PlayerPrefs.GetInt("Money") >= int.Parse(newWeapon.transform.GetChild(2).GetComponentInChildren<Text>().text))
        {
            BuyingWeapon();
        }
        else
        {
            SetiTween(backgroundNoMoney.gameObject);
            InstMusic(noMoney);
        }
    }
    /// <summary>
    /// Hides the buy-new-weapon panel.
    /// </summary>
    public void IsCloseBuyNewWeapon()
    {
        CloseiTween(backgroundBuyNewWeapon.gameObject);
    }

    /// <summary>
    /// Plays a clip once on a pooled audioForMenu object at this object's position. Volume comes
    /// from "Volume", which is 0 (silent) if it was never saved.
    /// </summary>
    public void InstMusic(AudioClip music)
    {
        GameObject newAudio = GameObjectPool.Spawn(audioForMenu, transform.position, transform.rotation);
        newAudio.transform.position = transform.position;
        newAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Volume");
        newAudio.GetComponent<AudioSource>().clip = music;
        newAudio.GetComponent<AudioSource>().Play();
        // Started by name, so this string must match the DestroyMusic method.
        StartCoroutine("DestroyMusic", newAudio);
    }
    /// <summary>
    /// Hands the audio object back to GameObjectPool.Unspawn after a fixed 5 seconds, whatever the
    /// clip's length.
    /// </summary>
    IEnumerator DestroyMusic(GameObject newAudio)
    {
        yield return new WaitForSeconds(5f);
        GameObjectPool.Unspawn(newAudio);
    }
}
