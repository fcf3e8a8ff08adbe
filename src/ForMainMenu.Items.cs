/*
 * Handles the main menu shop and settings. BuyItemsFromDescription and BuyItems read an item's
 * price from its child 2 text and subtract it from the PlayerPrefs "Money" balance. Stackable
 * consumables get a count that is capped by ForLimit.limit, and every other item is recorded once
 * as "yes" under its own name and under its name plus "buy". After a purchase attempt, both
 * methods save PlayerPrefs and call SetBuyingItems to refresh the owned slots in items.
 * CheckUncheck and CheckUncheckSecurity store checkbox states in PlayerPrefs, and the remaining
 * methods scale the selected button, set the volume and close the no-money panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Stores;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;


public partial class ForMainMenu : MonoBehaviour, AppodealAds.Unity.Common.IRewardedVideoAdListener {

    /// <summary>
    /// Buys the item shown in a description panel. This layout keeps the price Text at child 2, the
    /// counter Text at child 6 and the buy/owned toggles at children 4 and 5. The price is parsed
    /// with int.Parse, so text that is not a number throws before any PlayerPrefs value changes.
    /// </summary>
    public void BuyItemsFromDescription(GameObject item)
    {
        if (PlayerPrefs.GetInt("Money") >= int.Parse(item.transform.GetChild(2).GetComponent<Text>().text))
        {
            // The limit check is skipped when the panel has exactly 9 or 7 children, because of
            // short-circuiting, and in that case ForLimit is not read at all. Otherwise the stored
            // count must be below the limit: with limit "5", a count of 4 passes and a count of 5
            // does nothing, with no sound and no no-money panel.
            if (item.transform.childCount == 9 || item.transform.childCount == 7 || PlayerPrefs.GetInt(item.name) < int.Parse(item.transform.GetComponent<ForLimit>().limit))
            {
                // Money is subtracted before the item is chosen by name, so every branch below
                // pays the same price. The minusMoney label shows the price with a leading "-" in
                // red, and the money label shows the new balance.
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - int.Parse(item.transform.GetChild(2).GetComponent<Text>().text));
                minusMoney.GetComponentInChildren<Text>().color = Color.red;
                minusMoney.GetComponentInChildren<Text>().text = "-" + item.transform.GetChild(2).GetComponentInChildren<Text>().text;
                money.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Money").ToString();
                if (item.name == "Health_little")
                {
                    // The counter text is built from the old count plus one before the stored
                    // count is raised. For example, a stored 2 with limit "5" displays "3/5" and
                    // then stores 3. That same "count/limit" text is then passed to
                    // SetItemsFromDescription.
                    item.transform.GetChild(6).GetComponent<Text>().text = (PlayerPrefs.GetInt("Health_little") + 1).ToString() + "/" + item.transform.GetComponent<ForLimit>().limit;
                    PlayerPrefs.SetInt("Health_little", PlayerPrefs.GetInt("Health_little") + 1);
                    PlayerPrefs.Save();
                    SetItemsFromDescription(item, item.transform.GetChild(6).GetComponent<Text>().text);
                }
                else if (item.name == "Health_big")
                {
                    item.transform.GetChild(6).GetComponent<Text>().text = (PlayerPrefs.GetInt("Health_big") + 1).ToString() + "/" + item.transform.GetComponent<ForLimit>().limit;
                    PlayerPrefs.SetInt("Health_big", PlayerPrefs.GetInt("Health_big") + 1);
                    PlayerPrefs.Save();
                    SetItemsFromDescription(item, item.transform.GetChild(6).GetComponent<Text>().text);
                }
                else if (item.name == "GrenadeFlash")
                {
                    item.transform.GetChild(6).GetComponent<Text>().text = (PlayerPrefs.GetInt("GrenadeFlash") + 1).ToString() + "/" + item.transform.GetComponent<ForLimit>().limit;
                    PlayerPrefs.SetInt("GrenadeFlash", PlayerPrefs.GetInt("GrenadeFlash") + 1);
                    PlayerPrefs.Save();
                    SetItemsFromDescription(item, item.transform.GetChild(6).GetComponent<Text>().text);
                }
                else if (item.name == "GrenadeSmoke")
                {
                    item.transform.GetChild(6).GetComponent<Text>().text = (PlayerPrefs.GetInt("GrenadeSmoke") + 1).ToString() + "/" + item.transform.GetComponent<ForLimit>().limit;
                    PlayerPrefs.SetInt("GrenadeSmoke", PlayerPrefs.GetInt("GrenadeSmoke") + 1);
                    PlayerPrefs.Save();
                    SetItemsFromDescription(item, item.transform.GetChild(6).GetComponent<Text>().text);
                }
                else if (item.name == "GrenadeFire")
                {
                    item.transform.GetChild(6).GetComponent<Text>().text = (PlayerPrefs.GetInt("GrenadeFire") + 1).ToString() + "/" + item.transform.GetComponent<ForLimit>().limit;
                    PlayerPrefs.SetInt("GrenadeFire", PlayerPrefs.GetInt("GrenadeFire") + 1);
                    PlayerPrefs.Save();
                    SetItemsFromDescription(item, item.transform.GetChild(6).GetComponent<Text>().text);
                }
                else if (item.name == "Mine")
                {
                    item.transform.GetChild(6).GetComponent<Text>().text = (PlayerPrefs.GetInt("Mine") + 1).ToString() + "/" + item.transform.GetComponent<ForLimit>().limit;
                    PlayerPrefs.SetInt("Mine", PlayerPrefs.GetInt("Mine") + 1);
                    PlayerPrefs.Save();
                    SetItemsFromDescription(item, item.transform.GetChild(6).GetComponent<Text>().text);
                }
                else if (item.name == "Armor_light")
                {
                    // Armor_light sets both CurArmor and AllArmor to 200 as integers. Like the
                    // other one-time items, it hides child 4 and shows child 5.
                    PlayerPrefs.SetString(item.name, "yes");
                    PlayerPrefs.SetString(item.name + "buy", "yes");
                    PlayerPrefs.SetInt("CurArmor", 200);
                    PlayerPrefs.SetInt("AllArmor", 200);
                    item.transform.GetChild(4).gameObject.SetActive(false);
                    item.transform.GetChild(5).gameObject.SetActive(true);
                }
                else if (item.name == "Speed")
                {
                    // Speed stores AllBoots and CurBoots as floats of 100. Code that reads these
                    // keys must use GetFloat, not GetInt.
                    PlayerPrefs.SetFloat("AllBoots", 100f);
                    PlayerPrefs.SetFloat("CurBoots", 100f);
                    PlayerPrefs.SetString(item.name, "yes");
                    PlayerPrefs.SetString(item.name + "buy", "yes");
                    item.transform.GetChild(4).gameObject.SetActive(false);
                    item.transform.GetChild(5).gameObject.SetActive(true);
                }
                else
                {
                    // Any item name not matched above is treated as a one-time purchase, flagged
                    // only with the two "yes" strings.
                    PlayerPrefs.SetString(item.name, "yes");
                    PlayerPrefs.SetString(item.name + "buy", "yes");
                    item.transform.GetChild(4).gameObject.SetActive(false);
                    item.transform.GetChild(5).gameObject.SetActive(true);
                }
                // The buying sound plays for every successful purchase, whichever branch ran.
                InstMusic(buyingBullets);

                // Once a counted item reaches its limit exactly, child 5 is hidden. The
                // childCount, Text and ForLimit checks come first so that panels without a counter
                // or limit skip the int.Parse of the limit.
                if (item.transform.childCount > 6 && item.transform.GetChild(6).GetComponent<Text>() && item.transform.GetComponent<ForLimit>() && PlayerPrefs.GetInt(item.name) == int.Parse(item.transform.GetComponent<ForLimit>().limit))
                {
                    item.transform.GetChild(5).gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // Not having enough money slides in the no-money panel through SetiTween and plays the
            // noMoney clip. Nothing is deducted in this case.
            SetiTween(backgroundNoMoney.gameObject);
            InstMusic(noMoney);
        }
        // Saving happens on every path, including a failed purchase.
        PlayerPrefs.Save();

        // Refreshes the slot of each owned one-time item. The indices passed to SetBuyingItems
        // assume items is ordered Armor_light, Speed, Silencer, Laser, Cap at positions 0 to 4, so
        // reordering that array breaks this mapping.
        if (PlayerPrefs.GetString("Speed") == "yes")
        {
            SetBuyingItems(1);
        }
        if (PlayerPrefs.GetString("Silencer") == "yes")
        {
            SetBuyingItems(2);
        }
        if (PlayerPrefs.GetString("Laser") == "yes")
        {
            SetBuyingItems(3);
        }
        if (PlayerPrefs.GetString("Cap") == "yes")
        {
            SetBuyingItems(4);
        }
        if (PlayerPrefs.GetString("Armor_light") == "yes")
        {
            SetBuyingItems(0);
        }
    }



    /// <summary>
    /// Buys from a shop button, using the currently selected UI object instead of a passed item. In
    /// this layout, child 3 holds the currency icon and child 4 holds the counter Text, if there is
    /// one. Nothing happens unless the pointer is over a UI object.
    /// </summary>
    public void BuyItems()
    {
        if (IsPointerOverUIObject())
        {
            // A purchase is attempted only when the icon sprite is named "ico_baks_normal". For
            // any other icon, no money changes, but the save and slot refresh below still run.
            if (EventSystem.current.currentSelectedGameObject.transform.GetChild(3).GetComponent<Image>().sprite.name == "ico_baks_normal")
            {
                if (PlayerPrefs.GetInt("Money") >= int.Parse(EventSystem.current.currentSelectedGameObject.transform.GetChild(2).GetComponent<Text>().text))
                {
                    // A button whose child 4 has no Text is treated as a one-time item, so its
                    // limit is not read. Counted items need their stored count to be below
                    // ForLimit.limit.
                    if (!EventSystem.current.currentSelectedGameObject.transform.GetChild(4).GetComponent<Text>() || PlayerPrefs.GetInt(EventSystem.current.currentSelectedGameObject.name) < int.Parse(EventSystem.current.currentSelectedGameObject.transform.GetComponent<ForLimit>().limit))
                    {
                        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - int.Parse(EventSystem.current.currentSelectedGameObject.transform.GetChild(2).GetComponent<Text>().text));
                        minusMoney.GetComponentInChildren<Text>().color = Color.red;
                        minusMoney.GetComponentInChildren<Text>().text = "-" + EventSystem.current.currentSelectedGameObject.transform.GetChild(2).GetComponentInChildren<Text>().text;
                        money.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Money").ToString();
                        if (EventSystem.current.currentSelectedGameObject.name == "Health_little")
                        {
                            // This uses the same order as the description panel: the label shows
                            // the count plus one, then the count is stored. This branch does not
                            // save; the Save after the purchase block covers it.
                            EventSystem.current.currentSelectedGameObject.transform.GetChild(4).GetComponent<Text>().text = (PlayerPrefs.GetInt("Health_little") + 1).ToString() + "/" + EventSystem.current.currentSelectedGameObject.transform.GetComponent<ForLimit>().limit;
                            PlayerPrefs.SetInt("Health_little", PlayerPrefs.GetInt("Health_little") + 1);
                        }
                        else if (EventSystem.current.currentSelectedGameObject.name == "Health_big")
                        {
                            EventSystem.current.currentSelectedGameObject.transform.GetChild(4).GetComponent<Text>().text = (PlayerPrefs.GetInt("Health_big") + 1).ToString() + "/" + EventSystem.current.currentSelectedGameObject.transform.GetComponent<ForLimit>().limit;
                            PlayerPrefs.SetInt("Health_big", PlayerPrefs.GetInt("Health_big") + 1);
                        }
                        else if (EventSystem.current.currentSelectedGameObject.name == "GrenadeFlash")
                        {
                            EventSystem.current.currentSelectedGameObject.transform.GetChild(4).GetComponent<Text>().text = (PlayerPrefs.GetInt("GrenadeFlash") + 1).ToString() + "/" + EventSystem.current.currentSelectedGameObject.transform.GetComponent<ForLimit>().limit;
                            PlayerPrefs.SetInt("GrenadeFlash", PlayerPrefs.GetInt("GrenadeFlash") + 1);
                        }
                        else if (EventSystem.current.currentSelectedGameObject.name == "GrenadeSmoke")
                        {
                            EventSystem.current.currentSelectedGameObject.transform.GetChild(4).GetComponent<Text>().text = (PlayerPrefs.GetInt("GrenadeSmoke") + 1).ToString() + "/" + EventSystem.current.currentSelectedGameObject.transform.GetComponent<ForLimit>().limit;
                            PlayerPrefs.SetInt("GrenadeSmoke", PlayerPrefs.GetInt("GrenadeSmoke") + 1);
                        }
                        else if (EventSystem.current.currentSelectedGameObject.name == "GrenadeFire")
                        {
                            EventSystem.current.currentSelectedGameObject.transform.GetChild(4).GetComponent<Text>().text = (PlayerPrefs.GetInt("GrenadeFire") + 1).ToString() + "/" + EventSystem.current.currentSelectedGameObject.transform.GetComponent<ForLimit>().limit;
                            PlayerPrefs.SetInt("GrenadeFire", PlayerPrefs.GetInt("GrenadeFire") + 1);
                        }
                        else if (EventSystem.current.currentSelectedGameObject.name == "Mine")
                        {
                            EventSystem.current.currentSelectedGameObject.transform.GetChild(4).GetComponent<Text>().text = (PlayerPrefs.GetInt("Mine") + 1).ToString() + "/" + EventSystem.current.currentSelectedGameObject.transform.GetComponent<ForLimit>().limit;
                            PlayerPrefs.SetInt("Mine", PlayerPrefs.GetInt("Mine") + 1);
                        }
                        else if (EventSystem.current.currentSelectedGameObject.name == "Armor_light")
                        {

                            // These are the same armor values as the description purchase, so
                            // buying from either place leaves armor at 200 of 200.
                            PlayerPrefs.SetInt("AllArmor", 200);
                            PlayerPrefs.SetInt("CurArmor", 200);
                            PlayerPrefs.SetString(EventSystem.current.currentSelectedGameObject.name, "yes");
                            PlayerPrefs.SetString(EventSystem.current.currentSelectedGameObject.name + "buy", "yes");
                        }
                        else if (EventSystem.current.currentSelectedGameObject.name == "Speed")
                        {
                            PlayerPrefs.SetFloat("AllBoots", 100f);
                            PlayerPrefs.SetFloat("CurBoots", 100f);
                            PlayerPrefs.SetString(EventSystem.current.currentSelectedGameObject.name, "yes");
                            PlayerPrefs.SetString(EventSystem.current.currentSelectedGameObject.name + "buy", "yes");
                        }
                        else
                        {
                            PlayerPrefs.SetString(EventSystem.current.currentSelectedGameObject.name, "yes");
                            PlayerPrefs.SetString(EventSystem.current.currentSelectedGameObject.name + "buy", "yes");
                        }
                        InstMusic(buyingBullets);
                        // Counted items only: when the count equals the limit, the button's Image
                        // and child 0 are hidden so it looks unavailable. Below the limit, both
                        // are shown again.
                        if (EventSystem.current.currentSelectedGameObject.transform.GetChild(4).GetComponent<Text>())
                        {
                            if (PlayerPrefs.GetInt(EventSystem.current.currentSelectedGameObject.name) == int.Parse(EventSystem.current.currentSelectedGameObject.transform.GetComponent<ForLimit>().limit))
                            {
                                EventSystem.current.currentSelectedGameObject.GetComponent<Image>().enabled = false;
                                EventSystem.current.currentSelectedGameObject.transform.GetChild(0).gameObject.SetActive(false);

                            }
                            else
                            {
                                EventSystem.current.currentSelectedGameObject.GetComponent<Image>().enabled = true;
                                EventSystem.current.currentSelectedGameObject.transform.GetChild(0).gameObject.SetActive(true);
                            }
                        }
                    }
                }
                else
                {
                    SetiTween(backgroundNoMoney.gameObject);
                    InstMusic(noMoney);
                }
            }
            // This save also runs when the sprite check failed, so it is reached on every call
            // that gets past the pointer check.
            PlayerPrefs.Save();

            if (PlayerPrefs.GetString("Speed") == "yes")
            {
                SetBuyingItems(1);
            }
            if (PlayerPrefs.GetString("Silencer") == "yes")
            {
                SetBuyingItems(2);
            }
            if (PlayerPrefs.GetString("Laser") == "yes")
            {
                SetBuyingItems(3);
            }

            // The checks run in a different order than in BuyItemsFromDescription. Each
            // SetBuyingItems call touches only its own slot, so the order does not change the
            // result.
            if (PlayerPrefs.GetString("Armor_light") == "yes")
            {
                SetBuyingItems(0);
            }
            if (PlayerPrefs.GetString("Cap") == "yes")
            {
                SetBuyingItems(4);
            }
        }
    }

    /// <summary>
    /// Toggles the checkmark at child 0 and stores the state under the name of the check's parent,
    /// not the check itself. A checked box stores "yes" and an unchecked box stores an empty
    /// string.
    /// </summary>
    public void CheckUncheck(GameObject check)
    {
        if (check.transform.GetChild(0).gameObject.activeSelf)
        {
            check.transform.GetChild(0).gameObject.SetActive(false);
            PlayerPrefs.SetString(check.transform.parent.name, string.Empty);
        }
        else
        {
            check.transform.GetChild(0).gameObject.SetActive(true);
            PlayerPrefs.SetString(check.transform.parent.name, "yes");
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Security options are stored under the check's own name, and AllSecurity counts how many are
    /// on, with at most 3. Unchecking is always allowed and lowers the count. Checking only works
    /// below 3, so with AllSecurity at 3, tapping an unchecked box changes nothing.
    /// </summary>
    public void CheckUncheckSecurity(GameObject check)
    {
        if (check.transform.GetChild(0).gameObject.activeSelf)
        {
            check.transform.GetChild(0).gameObject.SetActive(false);
            PlayerPrefs.SetInt("AllSecurity", PlayerPrefs.GetInt("AllSecurity") - 1);
            PlayerPrefs.SetString(check.name, string.Empty);
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetInt("AllSecurity") < 3)
        {
            check.transform.GetChild(0).gameObject.SetActive(true);
            PlayerPrefs.SetInt("AllSecurity", PlayerPrefs.GetInt("AllSecurity") + 1);
            PlayerPrefs.SetString(check.name, "yes");
            PlayerPrefs.Save();
        }
        // The label is rewritten on every call, even when no toggle happened, so it always shows
        // the stored count out of 3, for example "2/3".
        PlayerPrefs.Save();
        allSecurity.GetComponent<Text>().text = PlayerPrefs.GetInt("AllSecurity") + "/3";
    }

    /// <summary>
    /// Turns slot i of items into its owned state by hiding the button Image and child 0 and
    /// showing the panel at child 4. The indicator at child 4's child 0 follows whether the item's
    /// PlayerPrefs string is "yes".
    /// </summary>
    void SetBuyingItems(int i)
    {
        items[i].GetComponent<Image>().enabled = false;
        items[i].transform.GetChild(0).gameObject.SetActive(false);
        items[i].transform.GetChild(4).gameObject.SetActive(true);
        if (PlayerPrefs.GetString(items[i].name) == "yes")
        {
            items[i].transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            items[i].transform.GetChild(4).GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Enlarges the selected button by a factor of 1.1. Lower divides by the same factor, so the
    /// two must fire in pairs or the button's scale drifts.
    /// </summary>
    public void Upper()
    {
        if (IsPointerOverUIObject())
        {
            EventSystem.current.currentSelectedGameObject.GetComponent<RectTransform>().localScale = EventSystem.current.currentSelectedGameObject.GetComponent<RectTransform>().localScale * 1.1f;
        }
    }
    
    /// <summary>
    /// Reverses Upper by dividing the selected button's scale by 1.1.
    /// </summary>
    public void Lower()
    {
        if (IsPointerOverUIObject())
        {
            EventSystem.current.currentSelectedGameObject.GetComponent<RectTransform>().localScale = EventSystem.current.currentSelectedGameObject.GetComponent<RectTransform>().localScale / 1.1f;
        }
    }

    /// <summary>
    /// Copies the sound slider's current value directly into the volume of the AudioSource on this
    /// object, without any scaling.
    /// </summary>
    public void ChangeSound()
    {
        transform.GetComponent<AudioSource>().volume = sound.GetComponent<Slider>().value;
    }

    /// <summary>
    /// Hides the no-money panel that SetiTween showed after a failed purchase.
    /// </summary>
    public void CloseNoMoney()
    {
        CloseiTween(backgroundNoMoney.gameObject);
    }
}
