/*
 * Runs the main menu's shop and description panels: repairing armor, buying weapons, stepping
 * through weapon and item pages, choosing a weapon for each recruit, adding up a money list and
 * quitting. All lasting state is kept in PlayerPrefs, including Money, CurArmor, ownership flags
 * stored as "yes" and the last two purchases. The UI is reached through fixed child indices under
 * the panels. A successful purchase takes the cost from Money, shows the cost as a red "-amount"
 * label, updates the balance text and saves. When there is not enough money, the no-money panel
 * opens through SetiTween and the noMoney sound plays.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public partial class ForMainMenu : MonoBehaviour, IRewardedVideoAdListener
{
    //Repair Armor
    public void RepairArmor(GameObject button)
    {
        int numberOfMoney;
        // A CurArmor of zero or less means the armor is used up, so the full price is charged. The
        // price is read from child 2 of itemsDiscription[5], and int.Parse throws if that text is
        // not a plain integer.
        if (PlayerPrefs.GetInt("CurArmor") <= 0)
        {
            numberOfMoney = int.Parse(itemsDiscription[5].transform.GetChild(2).GetComponent<Text>().text);
        }
        else
        {
            // The multiply runs before the division, so the cost is the missing share of the
            // price. For example, a price of 1000 with CurArmor 150 gives 1000 * (200 - 150) / 200
            // = 250.
            numberOfMoney = int.Parse(itemsDiscription[5].transform.GetChild(2).GetComponent<Text>().text) * (200 - PlayerPrefs.GetInt("CurArmor")) / 200;
        }
        // The check uses the cost worked out above. In the failing branch nothing is deducted or
        // saved.
        if (PlayerPrefs.GetInt("Money") >= numberOfMoney)
        {
            // Money is written first so that the balance text set below shows the new amount.
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - numberOfMoney);
            minusMoney.GetComponentInChildren<Text>().color = Color.red;
            minusMoney.GetComponentInChildren<Text>().text = "-" + numberOfMoney;
            money.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Money").ToString();
            // Any system language other than Russian gets the English label.
            if (Application.systemLanguage.ToString() != "Russian")
            {
                itemsDiscription[5].transform.GetChild(6).GetChild(1).GetComponent<Text>().text = "Durability: 100%";
            }
            else if (Application.systemLanguage.ToString() == "Russian")
            {
                itemsDiscription[5].transform.GetChild(6).GetChild(1).GetComponent<Text>().text = "Прочность: 100%";
            }
            // Filling the durability bar to 1 matches the "100%" text set just above.
            itemsDiscription[5].transform.GetChild(8).GetComponent<Image>().fillAmount = 1;
            InstMusic(buyingWeapon);
            // 200 is the full armor value and is also the divisor in the cost formula. Right after
            // a repair, a repair would cost 0; it climbs back to the full price as CurArmor falls
            // to 0.
            PlayerPrefs.SetInt("CurArmor", 200);
            PlayerPrefs.SetInt("AllArmor", 200);
            PlayerPrefs.Save();
            // The repair button is hidden once it has been used. A failed attempt leaves it
            // visible.
            button.SetActive(false);
        }
        else
        {
            SetiTween(backgroundNoMoney.gameObject);
            InstMusic(noMoney);
        }
    }

    public void CloseWeaponDiscription()
    {
        CloseiTween(backgroundWeaponDiscription);
    }

    /// <summary>
    /// items[i] is paired with itemsDiscription[i + 5], so itemsDiscription needs at least
    /// items.Count + 5 entries. Each shop tile's marker at child 4/0 copies whether the matching
    /// description's marker at child 5/0 is active.
    /// </summary>
    public void CloseItemsDiscription()
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (itemsDiscription[i + 5].transform.GetChild(5).GetChild(0).gameObject.activeSelf)
            {
                items[i].transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                items[i].transform.GetChild(4).GetChild(0).gameObject.SetActive(false);
            }
        }
        CloseiTween(backgroundItemsDiscription);
    }

    /// <summary>
    /// Scans the weapon options under background's path 0/0/2/4. The name of the first option that
    /// is active and has its child 1 active is stored under the key security. If no option matches,
    /// the stored name stays as it was. Then, among securitys[number]'s weapons, only the one whose
    /// name equals that stored value is shown.
    /// </summary>
    public void SetNewWeapon(int number, string security, GameObject background)
    {
        for (int i=0; i< background.transform.GetChild(0).GetChild(0).GetChild(2).GetChild(4).childCount; i++)
        {
            // The single & does not short-circuit, so GetChild(1) is called even on inactive
            // options, and every option needs at least two children.
            if (background.transform.GetChild(0).GetChild(0).GetChild(2).GetChild(4).GetChild(i).gameObject.activeSelf & background.transform.GetChild(0).GetChild(0).GetChild(2).GetChild(4).GetChild(i).GetChild(1).gameObject.activeSelf)
            {
                PlayerPrefs.SetString(security, background.transform.GetChild(0).GetChild(0).GetChild(2).GetChild(4).GetChild(i).name);
                break;
            }
        }
        for (int i=0; i < securitys[number].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().weapons.Count;i++)
        {
            // Each weapon is hidden first and then re-shown if it matches, so exactly the stored
            // weapon stays visible. If no weapon has that name, none are shown.
            securitys[number].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().weapons[i].gameObject.SetActive(false);
            if (securitys[number].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().weapons[i].name == PlayerPrefs.GetString(security))
            {
                securitys[number].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().weapons[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Recruit panel k goes with securitys[k - 1] and the key "ksecurity". If several panels are
    /// open, each one is saved before the given panel closes.
    /// </summary>
    public void CloseNewReqruits(GameObject reqruit)
    {
        if (backgroundNewSecurity_1.activeSelf)
        {
            SetNewWeapon(0, "1security", backgroundNewSecurity_1);
        }
        if (backgroundNewSecurity_2.activeSelf)
        {
            SetNewWeapon(1, "2security", backgroundNewSecurity_2);
        }
        if (backgroundNewSecurity_3.activeSelf)
        {
            SetNewWeapon(2, "3security", backgroundNewSecurity_3);
        }
        if (backgroundNewSecurity_4.activeSelf)
        {
            SetNewWeapon(3, "4security", backgroundNewSecurity_4);
        }
        if (backgroundNewSecurity_5.activeSelf)
        {
            SetNewWeapon(4, "5security", backgroundNewSecurity_5);
        }
        CloseiTween(reqruit.gameObject);
    }

    public void BuyingWeaponFromDiscription(GameObject weapon)
    {
        // The price is the integer text under the weapon's child 2. It is parsed again for the
        // deduction and shown as the "-amount" label.
        if (PlayerPrefs.GetInt("Money") >= int.Parse(weapon.transform.GetChild(2).GetComponentInChildren<Text>().text))
        {
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - int.Parse(weapon.transform.GetChild(2).GetComponentInChildren<Text>().text));
            minusMoney.GetComponentInChildren<Text>().color = Color.red;
            minusMoney.GetComponentInChildren<Text>().text = "-" + weapon.transform.GetChild(2).GetComponentInChildren<Text>().text;
            money.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Money").ToString();
            InstMusic(buyingWeapon);
            // Ownership is flagged under the name of the weapon's icon sprite, and also under the
            // object's own name further down.
            PlayerPrefs.SetString(weapon.transform.GetChild(1).GetComponent<Image>().sprite.name, "yes");
            // firstBuyingWeapon and secondBuyingWeapon keep the last two purchases, with the
            // string "null" marking an empty slot. If both are "null", the new weapon fills first.
            // If both are set, first takes the old second and second takes the new weapon, for
            // example A,B then C gives B,C. If only first is set, the new weapon goes into second.
            if (PlayerPrefs.GetString("firstBuyingWeapon") == "null" & PlayerPrefs.GetString("secondBuyingWeapon") == "null")
            {
                PlayerPrefs.SetString("firstBuyingWeapon", weapon.transform.GetChild(1).GetComponent<Image>().sprite.name);
            }
            else if (PlayerPrefs.GetString("firstBuyingWeapon") != "null" & PlayerPrefs.GetString("secondBuyingWeapon") != "null")
            {
                PlayerPrefs.SetString("firstBuyingWeapon", PlayerPrefs.GetString("secondBuyingWeapon"));
                PlayerPrefs.SetString("secondBuyingWeapon", weapon.transform.GetChild(1).GetComponent<Image>().sprite.name);
            }
            else if (PlayerPrefs.GetString("firstBuyingWeapon") != "null" & PlayerPrefs.GetString("secondBuyingWeapon") == "null")
            {
                PlayerPrefs.SetString("secondBuyingWeapon", weapon.transform.GetChild(1).GetComponent<Image>().sprite.name);
            }
            // weaponDiscrLeft and weaponDiscRight check this flag against each page's name to show
            // a page as owned.
            PlayerPrefs.SetString(weapon.name, "yes");
            PlayerPrefs.Save();
            // Each known weapon name maps to one weaponDiscription index. Child 8 is shown and
            // child 9 hidden to mark the page as owned, SetBuyingWeapon gets that index, and a
            // starting ammo amount is added to the weapon's ammo key. A name not in this chain is
            // charged and flagged but gets no page change and no ammo.
            if (weapon.name == "Revolver")
            {
                weaponDiscription[1].transform.GetChild(8).gameObject.SetActive(true);
                weaponDiscription[1].transform.GetChild(9).gameObject.SetActive(false);
                SetBuyingWeapon(1);
                PlayerPrefs.SetInt("ammo_Ico_1_1_glock", PlayerPrefs.GetInt("ammo_Ico_1_1_glock") + 6);
            }
            else if (weapon.name == "Riffle")
            {
                weaponDiscription[4].transform.GetChild(8).gameObject.SetActive(true);
                weaponDiscription[4].transform.GetChild(9).gameObject.SetActive(false);
                SetBuyingWeapon(4);
                // Riffle and Double both add to the same ammo key, ammo_Ico_3_1_shotgun.
                PlayerPrefs.SetInt("ammo_Ico_3_1_shotgun", PlayerPrefs.GetInt("ammo_Ico_3_1_shotgun") + 8); 
            }
            else if (weapon.name == "Thompson")
            {
                weaponDiscription[6].transform.GetChild(8).gameObject.SetActive(true);
                weaponDiscription[6].transform.GetChild(9).gameObject.SetActive(false);
                SetBuyingWeapon(6);
                PlayerPrefs.SetInt("ammo_Ico_2_2_tompson", PlayerPrefs.GetInt("ammo_Ico_2_2_tompson") + 50);
            }
            else if (weapon.name == "M16")
            {
                weaponDiscription[7].transform.GetChild(8).gameObject.SetActive(true);
                weaponDiscription[7].transform.GetChild(9).gameObject.SetActive(false);
                SetBuyingWeapon(7);
                PlayerPrefs.SetInt("ammo_M16", PlayerPrefs.GetInt("ammo_M16") + 30);
            }
            else if (weapon.name == "Autogun")
            {
                weaponDiscription[8].transform.GetChild(8).gameObject.SetActive(true);
                weaponDiscription[8].transform.GetChild(9).gameObject.SetActive(false);
                SetBuyingWeapon(8);
                PlayerPrefs.SetInt("ammo_Ico_2_3_ak47", PlayerPrefs.GetInt("ammo_Ico_2_3_ak47") + 30);
            }
            else if (weapon.name == "Machinegun")
            {
                weaponDiscription[9].transform.GetChild(8).gameObject.SetActive(true);
                weaponDiscription[9].transform.GetChild(9).gameObject.SetActive(false);
                SetBuyingWeapon(9);
                PlayerPrefs.SetInt("ammo_Ico_4_1_machingun", PlayerPrefs.GetInt("ammo_Ico_4_1_machingun") + 200);
            }
            else if (weapon.name == "Launcher")
            {
                weaponDiscription[10].transform.GetChild(8).gameObject.SetActive(true);
                weaponDiscription[10].transform.GetChild(9).gameObject.SetActive(false);
                SetBuyingWeapon(10);
                PlayerPrefs.SetInt("ammo_Ico_5_2_bazooka", PlayerPrefs.GetInt("ammo_Ico_5_2_bazooka") + 1);
            }
            else if (weapon.name == "Gold_AK")
            {
                weaponDiscription[11].transform.GetChild(8).gameObject.SetActive(true);
                weaponDiscription[11].transform.GetChild(9).gameObject.SetActive(false);
                SetBuyingWeapon(11);
                PlayerPrefs.SetInt("ammo_Ico_gold_2_3_ak47", PlayerPrefs.GetInt("ammo_Ico_gold_2_3_ak47") + 30);
            }
            else if (weapon.name == "Desert")
            {
                weaponDiscription[2].transform.GetChild(8).gameObject.SetActive(true);
                weaponDiscription[2].transform.GetChild(9).gameObject.SetActive(false);
                SetBuyingWeapon(2);
                PlayerPrefs.SetInt("ammo_Desert", PlayerPrefs.GetInt("ammo_Desert") + 7);
            }
            else if (weapon.name == "Uzi")
            {
                weaponDiscription[5].transform.GetChild(8).gameObject.SetActive(true);
                weaponDiscription[5].transform.GetChild(9).gameObject.SetActive(false);
                SetBuyingWeapon(5);
                PlayerPrefs.SetInt("ammo_Uzi", PlayerPrefs.GetInt("ammo_Uzi") + 30);
            }
            else if (weapon.name == "Double")
            {
                weaponDiscription[3].transform.GetChild(8).gameObject.SetActive(true);
                weaponDiscription[3].transform.GetChild(9).gameObject.SetActive(false);
                SetBuyingWeapon(3);
                PlayerPrefs.SetInt("ammo_Ico_3_1_shotgun", PlayerPrefs.GetInt("ammo_Ico_3_1_shotgun") + 8);
            }
            // This second save writes out the ammo added in the branch above. The earlier save ran
            // before the ammo was added.
            PlayerPrefs.Save();
        }
        else
        {
            SetiTween(backgroundNoMoney.gameObject);
            InstMusic(noMoney);
        }
    }

    /// <summary>
    /// Finds the first active page, hides it and shows the previous one, wrapping from index 0 to
    /// the last page. With 12 pages, an active page 0 becomes page 11. If no page is active,
    /// nothing changes.
    /// </summary>
    public void weaponDiscrLeft()
    {
        for (int i = 0; i < weaponDiscription.Count ; i++)
        {
            if(weaponDiscription[i].activeSelf)
            {
                if (i == 0)
                {
                    weaponDiscription[i].SetActive(false);
                    weaponDiscription[weaponDiscription.Count - 1].SetActive(true);
                    if (PlayerPrefs.GetString(weaponDiscription[weaponDiscription.Count - 1].name) == "yes")
                    {
                        weaponDiscription[weaponDiscription.Count - 1].transform.GetChild(8).gameObject.SetActive(true);
                        weaponDiscription[weaponDiscription.Count - 1].transform.GetChild(9).gameObject.SetActive(false);
                    }
                }
                else
                {
                    weaponDiscription[i].SetActive(false);
                    weaponDiscription[i - 1].SetActive(true);
                    if (PlayerPrefs.GetString(weaponDiscription[i - 1].name) == "yes")
                    {
                        weaponDiscription[i - 1].transform.GetChild(8).gameObject.SetActive(true);
                        weaponDiscription[i - 1].transform.GetChild(9).gameObject.SetActive(false);
                    }
                    // weapons is indexed in step with weaponDiscription. When that weapon's Image
                    // is disabled, the page's child 9 stays hidden. This check runs only when the
                    // step does not wrap.
                    if (!weapons[i - 1].GetComponent<Image>().enabled)
                    {
                        weaponDiscription[i - 1].transform.GetChild(9).gameObject.SetActive(false);
                    }
                }
                // The break limits each call to one step. Without it, the page just turned on
                // would be found again later in the loop.
                break;
            }
        }
	}

    /// <summary>
    /// This mirrors weaponDiscrLeft in the forward direction, wrapping from the last page back to
    /// index 0.
    /// </summary>
    public void weaponDiscRight()
    {
        for (int i = 0; i < weaponDiscription.Count; i++)
        {
            if (weaponDiscription[i].activeSelf)
            {
                if (i == weaponDiscription.Count - 1)
                {
                    weaponDiscription[i].SetActive(false);
                    weaponDiscription[0].SetActive(true);
                    if (PlayerPrefs.GetString(weaponDiscription[0].name) == "yes")
                    {
                        weaponDiscription[0].transform.GetChild(8).gameObject.SetActive(true);
                        weaponDiscription[0].transform.GetChild(9).gameObject.SetActive(false);
                    }
                }
                else
                {
                    weaponDiscription[i].SetActive(false);
                    weaponDiscription[i+1].SetActive(true);
                    if (PlayerPrefs.GetString(weaponDiscription[i + 1].name) == "yes")
                    {
                        weaponDiscription[i + 1].transform.GetChild(8).gameObject.SetActive(true);
                        weaponDiscription[i + 1].transform.GetChild(9).gameObject.SetActive(false);
                    }
                    if (!weapons[i + 1].GetComponent<Image>().enabled)
                    {
                        weaponDiscription[i + 1].transform.GetChild(9).gameObject.SetActive(false);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Steps one item page back, wrapping from the first page to the last. Unlike the weapon pages,
    /// it shows no ownership state.
    /// </summary>
    public void itemsDiscrLeft()
    {
        for (int i = 0; i < itemsDiscription.Count; i++)
        {
            if (itemsDiscription[i].activeSelf)
            {
                if (i == 0)
                {
                    itemsDiscription[i].SetActive(false);
                    itemsDiscription[itemsDiscription.Count - 1].SetActive(true);
                }
                else
                {
                    itemsDiscription[i].SetActive(false);
                    itemsDiscription[i - 1].SetActive(true);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Steps one item page forward, wrapping from the last page to the first. If no page is active,
    /// nothing happens.
    /// </summary>
    public void itemsDiscRight()
    {
        for (int i = 0; i < itemsDiscription.Count; i++)
        {
            if (itemsDiscription[i].activeSelf)
            {
                if (i == itemsDiscription.Count - 1)
                {
                    itemsDiscription[i].SetActive(false);
                    itemsDiscription[0].SetActive(true);
                }
                else
                {
                    itemsDiscription[i].SetActive(false);
                    itemsDiscription[i + 1].SetActive(true);
                }
                break;
            }
        }
    }

    public void SetAllMoney()
    {
        // The total label is reset to "0" and then used as a running sum. That way a label already
        // rewritten to "Total: $ ..." is never parsed.
        total.GetComponent<Text>().text = "0";
        for (int i = 0; i < scroll.transform.childCount; i++)
        {
            // Each scroll row's child 2 must hold integer text. For example, rows showing 100 and
            // 250 give "350".
            total.GetComponent<Text>().text = (int.Parse(total.GetComponent<Text>().text) + int.Parse(scroll.transform.GetChild(i).GetChild(2).GetComponent<Text>().text)).ToString();
        }
        // The bare number is kept so the language prefix can be added in front of it.
        string sum = total.GetComponent<Text>().text;
        if (Application.systemLanguage.ToString() != "Russian")
        {
            total.GetComponent<Text>().text = "Total: $ " + sum;
        }
        else if (Application.systemLanguage.ToString() == "Russian")
        {
            total.GetComponent<Text>().text = "Всего: $ " + sum;
        }
    }

    public void NoExitGame()
    {
        CloseiTween(backgroundExit.gameObject);
    }

    /// <summary>
    /// NewGame is set to 0 and BooBay to an empty string, and both are saved before
    /// Application.Quit, so the values are written to disk before the app closes.
    /// </summary>
    public void ExitGame()
    {
        PlayerPrefs.SetInt("NewGame", 0);
        PlayerPrefs.SetString("BooBay", string.Empty);
        PlayerPrefs.Save();
        Application.Quit();
	}
}
