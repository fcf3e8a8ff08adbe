/*
 * Steps a set of UI option entries (health, weapon and grenade) forward or back, one at a time.
 * Each list is treated as a carousel where one entry is visible: a method finds the first active
 * entry, hides it, shows its neighbour one index up or down, and then calls ChangePrice. For the
 * health and grenade lists, the newly shown entry also gets a marker child switched on or off. The
 * switch depends on a count stored in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using AppodealAds.Unity.Api;
using GameAnalyticsSDK;
using AppodealAds.Unity.Common;

public  partial class PlayerController : MonoBehaviour, IRewardedVideoAdListener
{
    /// <summary>
    /// Unity serializes public fields, so these lists are filled in the inspector. The methods here
    /// depend on their order, because moving to index i + 1 or i - 1 is what picks the next option.
    /// </summary>
    public List<GameObject> emergencyHealth;
    public List<GameObject> emergencyHealth_2;
    public List<GameObject> emergencyWeapon_2;
    public List<GameObject> emergencyGrenade_2;

    /// <summary>
    /// Shows the health entry one index after the active one. If Health_big is at least 10 it also
    /// shows that entry's marker child, for example a count of 12 shows it and 9 hides it.
    /// </summary>
    public void EmergencyMoreHealth_2()
    {
        // Only the first active entry counts. The break after ChangePrice stops the loop, so a
        // single call moves the selection exactly one step.
        for (int i = 0; i < emergencyHealth_2.Count; i++)
        {
            if (emergencyHealth_2[i].gameObject.activeSelf == true)
            {
                // The old entry is hidden before the neighbour is shown, which keeps one entry
                // visible at a time.
                emergencyHealth_2[i].gameObject.SetActive(false); emergencyHealth_2[i + 1].gameObject.SetActive(true);

                // PlayerPrefs.GetInt returns 0 for a missing key, so an unset count hides the
                // marker. The marker is the second-to-last child of the entry.
                if (PlayerPrefs.GetInt("Health_big") < 10)
                { emergencyHealth_2[i + 1].transform.GetChild(emergencyHealth_2[i + 1].transform.childCount - 2).gameObject.SetActive(false); }
                else
                { emergencyHealth_2[i + 1].transform.GetChild(emergencyHealth_2[i + 1].transform.childCount - 2).gameObject.SetActive(true); }

                int currentPrice;
                // The marker position is taken from entry 0's child count, which assumes every
                // entry has the same child layout. If the marker is active the price is 0.
                // Otherwise it is parsed from the Text on child 0, so that text must hold only an
                // integer, or int.Parse throws.
                if (emergencyHealth_2[i].transform.GetChild(emergencyHealth_2[0].transform.childCount - 2).gameObject.activeSelf == true)
                { currentPrice = 0; }
                else
                { currentPrice = int.Parse(emergencyHealth_2[i].transform.GetChild(0).GetComponent<Text>().text); }
                
                int nextPrice;
                if (emergencyHealth_2[i + 1].transform.GetChild(emergencyHealth_2[0].transform.childCount - 2).gameObject.activeSelf == true)
                { nextPrice = 0; }
                else
                { nextPrice = int.Parse(emergencyHealth_2[i + 1].transform.GetChild(0).GetComponent<Text>().text); }

                // ChangePrice runs after the visibility swap, so it sees the newly shown entry as
                // the active one.
                ChangePrice();
                break;
            }
        }
    }

    /// <summary>
    /// Mirrors EmergencyMoreHealth_2, stepping to the entry one index before the active one. Its
    /// marker uses Health_little with a threshold of 15.
    /// </summary>
    public void EmergencyLessHealth_2()
    {
        for (int i = 0; i < emergencyHealth_2.Count; i++)
        {
            if (emergencyHealth_2[i].gameObject.activeSelf == true)
            {
                emergencyHealth_2[i].gameObject.SetActive(false); emergencyHealth_2[i - 1].gameObject.SetActive(true);

                // A Health_little count of 15 or more shows the marker on the entry being shown,
                // and a count of 14 hides it.
                if (PlayerPrefs.GetInt("Health_little") < 15)
                { emergencyHealth_2[i - 1].transform.GetChild(emergencyHealth_2[i - 1].transform.childCount - 2).gameObject.SetActive(false); }
                else
                { emergencyHealth_2[i - 1].transform.GetChild(emergencyHealth_2[i - 1].transform.childCount - 2).gameObject.SetActive(true); }

                int currentPrice;
                if (emergencyHealth_2[i].transform.GetChild(emergencyHealth_2[0].transform.childCount - 2).gameObject.activeSelf == true)
                { currentPrice = 0; }
                else
                { currentPrice = int.Parse(emergencyHealth_2[i].transform.GetChild(0).GetComponent<Text>().text); }
                
                int nextPrice;
                if (emergencyHealth_2[i - 1].transform.GetChild(emergencyHealth_2[0].transform.childCount - 2).gameObject.activeSelf == true)
                { nextPrice = 0; }
                else
                { nextPrice = int.Parse(emergencyHealth_2[i - 1].transform.GetChild(0).GetComponent<Text>().text); }

                ChangePrice();
                break;
            }
        }
    }

    ////////////////////////////////////////////////////////// Weapons and Grenades


    public void EmergencyMoreWeapon_2()
    {
        // Weapon entries have no marker or price read here. The step only swaps which entry is
        // visible and then refreshes the price through ChangePrice.
        for (int i = 0; i < emergencyWeapon_2.Count; i++)
        {
            if (emergencyWeapon_2[i].gameObject.activeSelf == true)
            {
                emergencyWeapon_2[i].gameObject.SetActive(false); emergencyWeapon_2[i + 1].gameObject.SetActive(true);

                ChangePrice();
                break;
            }
        }
    }

    /// <summary>
    /// Steps the visible weapon entry back by one index, then refreshes the price.
    /// </summary>
    public void EmergencyLessWeapon_2()
    {
        for (int i = 0; i < emergencyWeapon_2.Count; i++)
        {
            if (emergencyWeapon_2[i].gameObject.activeSelf == true)
            {
                emergencyWeapon_2[i].gameObject.SetActive(false); emergencyWeapon_2[i - 1].gameObject.SetActive(true);

                ChangePrice();
                break;
            }
        }
    }

    /// <summary>
    /// Moving forward from index 0 sets entry 1's marker from GrenadeFlash. Moving from index 1
    /// sets entry 2's marker from Mine. From any other index the marker is left as it was.
    /// </summary>
    public void EmergencyMoreGrenade_2()
    {
        for (int i = 0; i < emergencyGrenade_2.Count; i++)
        {
            if (emergencyGrenade_2[i].gameObject.activeSelf == true)
            {
                emergencyGrenade_2[i].gameObject.SetActive(false); emergencyGrenade_2[i + 1].gameObject.SetActive(true);

                // The threshold is 5, so a GrenadeFlash count of 5 shows the marker on entry 1 and
                // a count of 4 hides it.
                if (i == 0)
                {
                    if (PlayerPrefs.GetInt("GrenadeFlash") < 5)
                    { emergencyGrenade_2[i + 1].transform.GetChild(3).gameObject.SetActive(false); }
                    else
                    { emergencyGrenade_2[i + 1].transform.GetChild(3).gameObject.SetActive(true); }
                }
                if (i == 1)
                {
                    if (PlayerPrefs.GetInt("Mine") < 5)
                    { emergencyGrenade_2[i + 1].transform.GetChild(3).gameObject.SetActive(false); }
                    else
                    { emergencyGrenade_2[i + 1].transform.GetChild(3).gameObject.SetActive(true); }
                }
                int currentPrice;
                // In this method the marker is addressed by the fixed child index 3, not by a
                // position counted from the end.
                if (emergencyGrenade_2[i].transform.GetChild(3).gameObject.activeSelf == true)
                { currentPrice = 0; }
                else
                { currentPrice = int.Parse(emergencyGrenade_2[i].transform.GetChild(0).GetComponent<Text>().text); }
                
                int nextPrice;
                if (emergencyGrenade_2[i + 1].transform.GetChild(3).gameObject.activeSelf == true)
                { nextPrice = 0; }
                else
                { nextPrice = int.Parse(emergencyGrenade_2[i + 1].transform.GetChild(0).GetComponent<Text>().text); }

                ChangePrice();
                break;
            }
        }
    }

    /// <summary>
    /// Moving back from index 2 sets entry 1's marker from GrenadeFlash, and moving back from index
    /// 1 sets entry 0's marker from GrenadeFire. The marker is the second-to-last child of that
    /// entry.
    /// </summary>
    public void EmergencyLessGrenade_2()
    {
        for (int i = 0; i < emergencyGrenade_2.Count; i++)
        {
            if (emergencyGrenade_2[i].gameObject.activeSelf == true)
            {
                emergencyGrenade_2[i].gameObject.SetActive(false); emergencyGrenade_2[i - 1].gameObject.SetActive(true);
                if (i == 2)
                {
                    if (PlayerPrefs.GetInt("GrenadeFlash") < 5)
                    { emergencyGrenade_2[i - 1].transform.GetChild(emergencyGrenade_2[i - 1].transform.childCount - 2).gameObject.SetActive(false); }
                    else
                    { emergencyGrenade_2[i - 1].transform.GetChild(emergencyGrenade_2[i - 1].transform.childCount - 2).gameObject.SetActive(true); }
                }
                // A GrenadeFire count of 5 or more shows the marker on entry 0.
                if (i == 1)
                {
                    if (PlayerPrefs.GetInt("GrenadeFire") < 5)
                    { emergencyGrenade_2[i - 1].transform.GetChild(emergencyGrenade_2[i - 1].transform.childCount - 2).gameObject.SetActive(false); }
                    else
                    { emergencyGrenade_2[i - 1].transform.GetChild(emergencyGrenade_2[i - 1].transform.childCount - 2).gameObject.SetActive(true); }
                }
                int currentPrice;
                // The price check again uses entry 0's child count to find the marker. A visible
                // marker means a price of 0, otherwise the price is the integer in child 0's Text.
                if (emergencyGrenade_2[i].transform.GetChild(emergencyGrenade_2[0].transform.childCount - 2).gameObject.activeSelf == true)
                { currentPrice = 0; }
                else
                { currentPrice = int.Parse(emergencyGrenade_2[i].transform.GetChild(0).GetComponent<Text>().text); }
                int nextPrice;
                if (emergencyGrenade_2[i - 1].transform.GetChild(emergencyGrenade_2[0].transform.childCount - 2).gameObject.activeSelf == true)
                { nextPrice = 0; }
                else
                { nextPrice = int.Parse(emergencyGrenade_2[i - 1].transform.GetChild(0).GetComponent<Text>().text); }

                // The price is refreshed only after the new grenade entry is active and its marker
                // has been set.
                ChangePrice();
                break;
            }
        }
    }
}
