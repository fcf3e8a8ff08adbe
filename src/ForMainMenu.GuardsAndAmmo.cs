/*
 * Runs the main-menu shop handlers for hiring guards, buying ammo packs and refreshing an item's
 * shown count. These handlers keep no state of their own: they read and write PlayerPrefs keys,
 * such as the "Money" balance and keys named after each guard panel. Prices, health and pack sizes
 * are parsed from UI Text components found by fixed child indexes. The guard's identity comes from
 * the name of the price label's great-grandparent object. After saving a purchase, BuySecurity
 * redraws every guard slot from PlayerPrefs, so the slots show what was stored rather than what is
 * on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AppodealAds.Unity.Common;

public partial class ForMainMenu : MonoBehaviour, IRewardedVideoAdListener
{
    /// <summary>
    /// sell is the price label. Its great-grandparent's name (for example "BackgroundBuyRecruit_2")
    /// is the guard's key prefix, and that name's last character (here "2") is the slot digit used
    /// for keys such as "2security". int.Parse throws if the price text is not a whole number.
    /// </summary>
    public void BuySecurity(GameObject sell)
    {
        // An absent "Money" key reads as 0, so only a price of 0 or less passes on a fresh save.
        if (PlayerPrefs.GetInt("Money") >= int.Parse(sell.GetComponent<Text>().text))
        {
            InstMusic(buyingShop);
            // The price is parsed again from the same label. For example, Money 500 and price 120
            // leave 380, and the minus label shows "-120".
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - int.Parse(sell.GetComponent<Text>().text));
            minusMoney.GetComponentInChildren<Text>().color = Color.red;
            minusMoney.GetComponentInChildren<Text>().text = "-" + sell.GetComponent<Text>().text;
            money.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Money").ToString();
            // Sets the purchase flag to "yes" and stores the same number from child 7 as both
            // current and full health, so the guard starts at full health. A value of 3 later
            // displays as "3/3".
            PlayerPrefs.SetString(sell.transform.parent.parent.parent.name, "yes");
            PlayerPrefs.SetInt(sell.transform.parent.parent.parent.name + "hp", int.Parse(sell.transform.parent.GetChild(7).GetComponent<Text>().text));
            PlayerPrefs.SetInt(sell.transform.parent.parent.parent.name + "Allhp", int.Parse(sell.transform.parent.GetChild(7).GetComponent<Text>().text));
            
            // Finds the first active child under child 2 / child 4, which is the weapon variant
            // currently shown. It stores three keys: that child's name under "<digit>security",
            // the texture name of bodyParts[1] under "<digit>securityMat", and a
            // "<digit>sec<weapon>" flag. If no child is active, none of these keys are written.
            for (int i = 0, l = sell.transform.parent.GetChild(2).GetChild(4).childCount; i < l; i++)
            {
                if (sell.transform.parent.GetChild(2).GetChild(4).GetChild(i).gameObject.activeSelf == true)
                {
                    PlayerPrefs.SetString(sell.transform.parent.parent.parent.name.Substring(sell.transform.parent.parent.parent.name.Length - 1, 1) + "security", sell.transform.parent.GetChild(2).GetChild(4).GetChild(i).name);
                    // The texture name is stored because the slot redraw below matches it against
                    // skin[q].mainTexture.name.
                    PlayerPrefs.SetString(sell.transform.parent.parent.parent.name.Substring(sell.transform.parent.parent.parent.name.Length - 1, 1) + "securityMat", sell.transform.parent.GetChild(9).GetComponent<SelectWeaponSecurity>().bodyParts[1].GetComponent<SkinnedMeshRenderer>().material.mainTexture.name);
                    PlayerPrefs.SetString(sell.transform.parent.parent.parent.name.Substring(sell.transform.parent.parent.parent.name.Length - 1, 1) + "sec" + sell.transform.parent.GetChild(2).GetChild(4).GetChild(i).name, "yes");
                    break;
                }
            }
            // Rebuilds the count from scratch by counting which of the five Security_n flags equal
            // "yes". For example, flags 1 and 3 set give 2.
            PlayerPrefs.SetInt("AllSecurity", 0);
            PlayerPrefs.Save();
            if (PlayerPrefs.GetString("Security_1") == "yes")
            {
                PlayerPrefs.SetInt("AllSecurity", PlayerPrefs.GetInt("AllSecurity") + 1);
                PlayerPrefs.Save();
            }
            if (PlayerPrefs.GetString("Security_2") == "yes")
            {
                PlayerPrefs.SetInt("AllSecurity", PlayerPrefs.GetInt("AllSecurity") + 1);
                PlayerPrefs.Save();
            }
            if (PlayerPrefs.GetString("Security_3") == "yes")
            {
                PlayerPrefs.SetInt("AllSecurity", PlayerPrefs.GetInt("AllSecurity") + 1);
                PlayerPrefs.Save();
            }
            if (PlayerPrefs.GetString("Security_4") == "yes")
            {
                PlayerPrefs.SetInt("AllSecurity", PlayerPrefs.GetInt("AllSecurity") + 1);
                PlayerPrefs.Save();
            }
            if (PlayerPrefs.GetString("Security_5") == "yes")
            {
                PlayerPrefs.SetInt("AllSecurity", PlayerPrefs.GetInt("AllSecurity") + 1);
                PlayerPrefs.Save();
            }
            
            // The label shows the count over a fixed 3.
            allSecurity.GetComponent<Text>().text = PlayerPrefs.GetInt("AllSecurity") + "/3";
            // Each of the five blocks handles one slot whose background is active. If fewer than 3
            // slots are occupied, the block sets that slot's flag, shows its child 4 and that
            // child's first child, and bumps the count. Whatever the count, the block hides the
            // slot's Image and child 0 text and records the price under SecuritySell<n>. If
            // several backgrounds are active, the blocks run in order and each sees the count
            // raised by the ones before it.
            if (backgroundNewSecurity_1.activeSelf)
            {
                if (PlayerPrefs.GetInt("AllSecurity") < 3)
                {
                    PlayerPrefs.SetString("Security_1", "yes");
                    securitys[0].transform.GetChild(4).gameObject.SetActive(true);
                    securitys[0].transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
                    PlayerPrefs.SetInt("AllSecurity", PlayerPrefs.GetInt("AllSecurity") + 1);
                }
                securitys[0].GetComponent<Image>().enabled = false;
                securitys[0].transform.GetChild(0).GetComponent<Text>().enabled = false;
                PlayerPrefs.SetInt("SecuritySell1", int.Parse(sell.GetComponent<Text>().text));
                PlayerPrefs.Save();
            }
            if (backgroundNewSecurity_2.activeSelf)
            {
                if (PlayerPrefs.GetInt("AllSecurity") < 3)
                {
                    PlayerPrefs.SetString("Security_2", "yes");
                    securitys[1].transform.GetChild(4).gameObject.SetActive(true);
                    securitys[1].transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
                    PlayerPrefs.SetInt("AllSecurity", PlayerPrefs.GetInt("AllSecurity") + 1);
                }
                securitys[1].GetComponent<Image>().enabled = false;
                securitys[1].transform.GetChild(0).GetComponent<Text>().enabled = false;
                PlayerPrefs.SetInt("SecuritySell2", int.Parse(sell.GetComponent<Text>().text));
                PlayerPrefs.Save();
            }
            if (backgroundNewSecurity_3.activeSelf)
            {
                if (PlayerPrefs.GetInt("AllSecurity") < 3)
                {
                    PlayerPrefs.SetString("Security_3", "yes");
                    securitys[2].transform.GetChild(4).gameObject.SetActive(true);
                    securitys[2].transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
                    PlayerPrefs.SetInt("AllSecurity", PlayerPrefs.GetInt("AllSecurity") + 1);
                }
                securitys[2].GetComponent<Image>().enabled = false;
                securitys[2].transform.GetChild(0).GetComponent<Text>().enabled = false;
                PlayerPrefs.SetInt("SecuritySell3", int.Parse(sell.GetComponent<Text>().text));
                PlayerPrefs.Save();
            }
            if (backgroundNewSecurity_4.activeSelf)
            {
                if (PlayerPrefs.GetInt("AllSecurity") < 3)
                {
                    PlayerPrefs.SetString("Security_4", "yes");
                    securitys[3].transform.GetChild(4).gameObject.SetActive(true);
                    securitys[3].transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
                    PlayerPrefs.SetInt("AllSecurity", PlayerPrefs.GetInt("AllSecurity") + 1);
                }
                securitys[3].GetComponent<Image>().enabled = false;
                securitys[3].transform.GetChild(0).GetComponent<Text>().enabled = false;
                PlayerPrefs.SetInt("SecuritySell4", int.Parse(sell.GetComponent<Text>().text));
                PlayerPrefs.Save();
            }
            if (backgroundNewSecurity_5.activeSelf)
            {
                if (PlayerPrefs.GetInt("AllSecurity") < 3)
                {
                    PlayerPrefs.SetString("Security_5", "yes");
                    securitys[4].transform.GetChild(4).gameObject.SetActive(true);
                    securitys[4].transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
                    PlayerPrefs.SetInt("AllSecurity", PlayerPrefs.GetInt("AllSecurity") + 1);
                }
                securitys[4].GetComponent<Image>().enabled = false;
                securitys[4].transform.GetChild(0).GetComponent<Text>().enabled = false;
                PlayerPrefs.SetInt("SecuritySell5", int.Parse(sell.GetComponent<Text>().text));
                PlayerPrefs.Save();
            }
            // Refreshes the label after any increments made by the slot blocks above.
            allSecurity.GetComponent<Text>().text = PlayerPrefs.GetInt("AllSecurity") + "/3";
            // Redraws every slot from PlayerPrefs, assuming securitys[i] pairs with
            // BackgroundBuyRecruit_{i+1} and key digit i+1. Health shows as "hp/Allhp" and turns
            // red at exactly 1. Missing keys read as 0 and show "0/0".
            for (int i = 0; i < securitys.Count; i++)
            {
                securitys[i].transform.GetChild(2).GetComponent<Text>().text = PlayerPrefs.GetInt("BackgroundBuyRecruit_" + (i + 1).ToString() + "hp").ToString() + "/" + PlayerPrefs.GetInt("BackgroundBuyRecruit_" + (i + 1).ToString() + "Allhp");
                if (PlayerPrefs.GetInt("BackgroundBuyRecruit_" + (i + 1).ToString() + "hp") == 1) securitys[i].transform.GetChild(2).GetComponent<Text>().color = Color.red;
                else securitys[i].transform.GetChild(2).GetComponent<Text>().color = Color.white;
                // GetString returns an empty string for an absent key, so a guard that was never
                // bought takes the else branch.
                if (PlayerPrefs.GetString("BackgroundBuyRecruit_" + (i + 1).ToString()) != string.Empty)
                {
                    for (int k = 0; k < securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().weapons.Count; k++)
                    {
                        // On the first weapon whose name matches the stored one, the inner loop
                        // deactivates each weapon but re-activates weapon k after every step. This
                        // leaves only weapon k visible.
                        if (PlayerPrefs.GetString((i + 1).ToString() + "security") == securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().weapons[k].name)
                        {
                            for (int j = 0; j < securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().weapons.Count; j++)
                            {
                                securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().weapons[j].SetActive(false);
                                securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().weapons[k].SetActive(true);
                            }
                            break;
                        }
                    }
                    for (int q = 0; q < securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().skin.Count; q++)
                    {
                        // Index q is used for both skin and skinHead, so the two lists must line
                        // up entry for entry. bodyParts[0] gets the head material, and every later
                        // body part is shown and given the matching body skin.
                        if (PlayerPrefs.GetString((i + 1).ToString() + "securityMat") == securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().skin[q].mainTexture.name)
                        {
                            securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().bodyParts[0].GetComponent<SkinnedMeshRenderer>().material = securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().skinHead[q];
                            for (int k = 1; k < securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().bodyParts.Count; k++)
                            {
                                securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().bodyParts[k].SetActive(true);
                                securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().bodyParts[k].GetComponent<SkinnedMeshRenderer>().material = securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().skin[q];
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // With no guard stored, every body part gets the default material and all
                    // weapons are hidden.
                    for (int q = 0; q < securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().bodyParts.Count; q++)
                        securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().bodyParts[q].GetComponent<SkinnedMeshRenderer>().material = defaultMaterial;
                    for (int q = 0; q < securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().weapons.Count; q++)
                        securitys[i].transform.GetChild(5).GetComponent<SelectWeaponSecurity>().weapons[q].SetActive(false);
                }
            }
            // Hides child 0 of the price label's parent.
            sell.transform.parent.GetChild(0).gameObject.SetActive(false);
            // Health was just set from child 7, so it is above 0 unless child 7 held 0 or a
            // negative number. In that case the health text below is left as it was.
            if (PlayerPrefs.GetInt(sell.transform.parent.parent.parent.name + "hp") > 0)
            {
                sell.transform.parent.GetChild(6).GetComponent<Text>().text = PlayerPrefs.GetInt(sell.transform.parent.parent.parent.name + "hp").ToString() + "/" + sell.transform.parent.GetChild(7).GetComponent<Text>().text;
                if (PlayerPrefs.GetInt(sell.transform.parent.parent.parent.name + "hp") == 1) sell.transform.parent.GetChild(6).GetComponent<Text>().color = Color.red;
                else sell.transform.parent.GetChild(6).GetComponent<Text>().color = Color.white;
            }
            if (PlayerPrefs.GetInt(sell.transform.parent.parent.parent.name + "hp") > 0)
            {
                sell.transform.parent.GetChild(0).gameObject.SetActive(false);
                sell.transform.parent.GetChild(1).GetChild(2).gameObject.SetActive(false);
                sell.transform.parent.GetChild(1).GetChild(3).gameObject.SetActive(false);
                sell.transform.parent.GetChild(4).gameObject.SetActive(false);
                // Each branch passes the matching digit-prefixed key names to InstallWeapon and
                // shows health_<n> over 10. A parent name outside BackgroundBuyRecruit_1 to _5
                // skips all of this.
                if (sell.transform.parent.parent.parent.name == "BackgroundBuyRecruit_1")
                {
                    InstallWeapon(sell.transform.parent.parent.parent.gameObject, "1security", "1securityMat", "1sec");
                    sell.transform.parent.GetChild(10).GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("health_1").ToString() + "/10";
                }
                else if (sell.transform.parent.parent.parent.name == "BackgroundBuyRecruit_2")
                {
                    InstallWeapon(sell.transform.parent.parent.parent.gameObject, "2security", "2securityMat", "2sec");
                    sell.transform.parent.GetChild(10).GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("health_2").ToString() + "/10";
                }
                else if (sell.transform.parent.parent.parent.name == "BackgroundBuyRecruit_3")
                {
                    InstallWeapon(sell.transform.parent.parent.parent.gameObject, "3security", "3securityMat", "3sec");
                    sell.transform.parent.GetChild(10).GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("health_3").ToString() + "/10";
                }
                else if (sell.transform.parent.parent.parent.name == "BackgroundBuyRecruit_4")
                {
                    InstallWeapon(sell.transform.parent.parent.parent.gameObject, "4security", "4securityMat", "4sec");
                    sell.transform.parent.GetChild(10).GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("health_4").ToString() + "/10";
                }
                else if (sell.transform.parent.parent.parent.name == "BackgroundBuyRecruit_5")
                {
                    InstallWeapon(sell.transform.parent.parent.parent.gameObject, "5security", "5securityMat", "5sec");
                    sell.transform.parent.GetChild(10).GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("health_5").ToString() + "/10";
                }
            }
        }
        else
        {
            // When money is short, no PlayerPrefs key changes; only the no-money panel and its
            // sound are played.
            SetiTween(backgroundNoMoney.gameObject);
            InstMusic(noMoney);
        }
    }

    /// <summary>
    /// count is the Text that shows this ammo's stock. The pressed button is read from
    /// EventSystem.currentSelectedGameObject, and its children are used by index: 0 holds the image
    /// whose sprite name is the ammo key, 3 the price, 4 the currency icon and 5 the pack size.
    /// </summary>
    public void BuyBullest(Text count)
    {
        if (IsPointerOverUIObject())
        {
            // Only a currency icon whose sprite is named "ico_baks_normal" goes through this
            // purchase path. Any other icon buys nothing and shows no message.
            if (EventSystem.current.currentSelectedGameObject.transform.GetChild(4).GetComponent<Image>().sprite.name == "ico_baks_normal")
            {
                if (PlayerPrefs.GetInt("Money") >= int.Parse(EventSystem.current.currentSelectedGameObject.transform.GetChild(3).GetComponent<Text>().text))
                {
                    PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - int.Parse(EventSystem.current.currentSelectedGameObject.transform.GetChild(3).GetComponent<Text>().text));
                    minusMoney.GetComponentInChildren<Text>().color = Color.red;
                    minusMoney.GetComponentInChildren<Text>().text = "-" + EventSystem.current.currentSelectedGameObject.transform.GetChild(3).GetComponentInChildren<Text>().text;
                    money.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Money").ToString();
                    // Adds the pack size to the stock stored under the sprite-name key. For
                    // example, a stock of 30 and a pack of 10 give 40; count then shows "40" and
                    // child 7 of count's parent shows "+10" in green.
                    PlayerPrefs.SetInt(EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Image>().sprite.name, PlayerPrefs.GetInt(EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Image>().sprite.name) + int.Parse(EventSystem.current.currentSelectedGameObject.transform.GetChild(5).GetComponent<Text>().text));
                    PlayerPrefs.Save();
                    count.text = PlayerPrefs.GetInt(EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Image>().sprite.name).ToString();
                    count.transform.parent.GetChild(7).GetComponent<Text>().text = "+" + EventSystem.current.currentSelectedGameObject.transform.GetChild(5).GetComponent<Text>().text;
                    count.transform.parent.GetChild(7).GetComponent<Text>().color = Color.green;
                    InstMusic(buyingBullets);
                }
                else
                {
                    SetiTween(backgroundNoMoney.gameObject);
                    InstMusic(noMoney);
                }
            }
            PlayerPrefs.Save();
        }
        // Runs even when the pointer check fails, refreshing child 6 of every ammo button from its
        // sprite-name key; absent keys show 0.
        for (int i = 0; i < bullets_set.Count; i++)
            bullets_set[i].transform.GetChild(6).GetComponent<Text>().text = PlayerPrefs.GetInt(bullets_set[i].transform.GetChild(0).GetComponent<Image>().sprite.name).ToString();
    }

    /// <summary>
    /// Finds the first rash entry whose name equals prevItem's name and writes count into its child
    /// 4. If nothing matches, nothing changes.
    /// </summary>
    public void SetItemsFromDescription(GameObject prevItem, string count)
    {
        for (int i = 0; i < rash.Count; i++)
        {
            if (rash[i].name == prevItem.name)
            {
                rash[i].transform.GetChild(4).GetComponent<Text>().text = count;
                // When the stored quantity equals the ForLimit limit, hides the entry's Image and
                // child 0. int.Parse throws if the limit text is not numeric, and a quantity that
                // is above the limit does not trigger the hide.
                if(PlayerPrefs.GetInt(rash[i].name) == int.Parse(rash[i].transform.GetComponent<ForLimit>().limit))
                {
                    rash[i].GetComponent<Image>().enabled = false;
                    rash[i].transform.GetChild(0).gameObject.SetActive(false);
                }
                break;
            }
        }
    }
}
