/*
 * Works out what the player owes for the emergency items chosen on a restock panel, sets up the
 * rewarded-ad panel, and moves an item from a rival's cart into the player's cart. ChangePrice
 * reads counts and prices from UI Text labels, adds the total into the "EmergencyMoney"
 * PlayerPrefs key and turns the buy buttons on or off by comparing that total with "Money".
 * ShowingAds stores a reward chosen by scene in "AdsMoney" and enables the watch button only when
 * an Appodeal rewarded video is loaded. TakeItemsFromCart shares the cart, secondCart, isFromCart,
 * item and target fields with the rest of the class, then makes the rival's owner chase the player
 * and ends by calling ShowItems.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System.Collections.Generic;
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public partial class PlayerController : MonoBehaviour, IRewardedVideoAdListener
{
    /// <summary>
    /// Rebuilds the emergency total from whatever UI labels are active. Prices are parsed from Text
    /// components at fixed child indices, so changing those prefabs' hierarchy or label formats
    /// breaks the int.Parse calls with exceptions.
    /// </summary>
    public void ChangePrice()
    {
        // The total is reset before summing, so every call recomputes from scratch instead of
        // adding onto the previous result.
        PlayerPrefs.SetInt("EmergencyMoney", 0);

        // Exactly one of two panel layouts is priced. Child 0 uses the _2 arrays, which include a
        // weapon-ammo section, and child 1 uses the plain arrays. If neither is active, the total
        // stays 0.
        if (backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.activeSelf)
        {
            // Only the first active health option is counted, because the check is an else-if
            // chain.
            if (emergencyHealth_2[0].activeSelf)
            {
                // Price = quantity (child 0) × unit price (last child, with its first character
                // dropped by Substring(1, Length - 1)). For example, quantity "3" and a label of
                // one leading character followed by "50" give 3 × 50 = 150. An empty or
                // one-character label makes int.Parse throw.
                int healthLittlePrice = int.Parse(emergencyHealth_2[0].transform.GetChild(0).GetComponent<Text>().text) *
                                    int.Parse(emergencyHealth_2[0].transform.GetChild(emergencyHealth_2[0].transform.childCount - 1).GetComponent<Text>().text.Substring(1, 
                                    emergencyHealth_2[0].transform.GetChild(emergencyHealth_2[0].transform.childCount - 1).GetComponent<Text>().text.Length - 1));

                // The value is accumulated through PlayerPrefs rather than a local, so each
                // section adds to what the earlier sections stored.
                PlayerPrefs.SetInt("EmergencyMoney", PlayerPrefs.GetInt("EmergencyMoney") + healthLittlePrice);
            }
            else if (emergencyHealth_2[1].activeSelf)
            {
                int healthBigPrice = int.Parse(emergencyHealth_2[1].transform.GetChild(0).GetComponent<Text>().text) *
                                    int.Parse(emergencyHealth_2[1].transform.GetChild(emergencyHealth_2[1].transform.childCount - 1).GetComponent<Text>().text.Substring(1,
                                    emergencyHealth_2[1].transform.GetChild(emergencyHealth_2[1].transform.childCount - 1).GetComponent<Text>().text.Length - 1));

                PlayerPrefs.SetInt("EmergencyMoney", PlayerPrefs.GetInt("EmergencyMoney") + healthBigPrice);
            }





            // Ammo is priced per pack. Child 3 holds the amount wanted, child 4 the pack size, and
            // child 5 the pack price after its first character is dropped.
            if (emergencyWeapon_2[0].activeSelf)
            {
                // An amount of exactly "0" skips the parsing and adds nothing.
                if (emergencyWeapon_2[0].transform.GetChild(3).GetComponent<Text>().text != "0")
                {
                    // The multiplication happens before the integer division, so the result
                    // truncates only once. For example, 7 wanted × 25 price / 10 per pack = 175 /
                    // 10 = 17. A pack size of "0" throws DivideByZeroException.
                    int ammoPrice = int.Parse(emergencyWeapon_2[0].transform.GetChild(3).GetComponent<Text>().text) *
                                                        int.Parse(emergencyWeapon_2[0].transform.GetChild(5).GetComponent<Text>().text.Substring(1,
                                                        emergencyWeapon_2[0].transform.GetChild(5).GetComponent<Text>().text.Length - 1)) /
                                                        int.Parse(emergencyWeapon_2[0].transform.GetChild(4).GetComponent<Text>().text);

                    PlayerPrefs.SetInt("EmergencyMoney", PlayerPrefs.GetInt("EmergencyMoney") + ammoPrice);
                }
            }
            else if (emergencyWeapon_2[1].activeSelf)
            {
                if (emergencyWeapon_2[1].transform.GetChild(3).GetComponent<Text>().text != "0")
                {
                    int ammoPrice = int.Parse(emergencyWeapon_2[1].transform.GetChild(3).GetComponent<Text>().text) *
                                                        int.Parse(emergencyWeapon_2[1].transform.GetChild(5).GetComponent<Text>().text.Substring(1,
                                                        emergencyWeapon_2[1].transform.GetChild(5).GetComponent<Text>().text.Length - 1)) /
                                                        int.Parse(emergencyWeapon_2[1].transform.GetChild(4).GetComponent<Text>().text);

                    PlayerPrefs.SetInt("EmergencyMoney", PlayerPrefs.GetInt("EmergencyMoney") + ammoPrice);
                }
            }
        




            // Three grenade-type options follow the same quantity × unit-price rule, and only the
            // first active one is counted.
            if (emergencyGrenade_2[0].activeSelf)
            {
                int grenadeFirePrice = int.Parse(emergencyGrenade_2[0].transform.GetChild(0).GetComponent<Text>().text) *
                                                        int.Parse(emergencyGrenade_2[0].transform.GetChild(emergencyGrenade_2[0].transform.childCount - 1).GetComponent<Text>().text.Substring(1,
                                                        emergencyGrenade_2[0].transform.GetChild(emergencyGrenade_2[0].transform.childCount - 1).GetComponent<Text>().text.Length - 1));

                PlayerPrefs.SetInt("EmergencyMoney", PlayerPrefs.GetInt("EmergencyMoney") + grenadeFirePrice);
            }
            else if (emergencyGrenade_2[1].activeSelf)
            {
                int grenadeFlashPrice = int.Parse(emergencyGrenade_2[1].transform.GetChild(0).GetComponent<Text>().text) *
                                                        int.Parse(emergencyGrenade_2[1].transform.GetChild(emergencyGrenade_2[1].transform.childCount - 1).GetComponent<Text>().text.Substring(1,
                                                        emergencyGrenade_2[1].transform.GetChild(emergencyGrenade_2[1].transform.childCount - 1).GetComponent<Text>().text.Length - 1));

                PlayerPrefs.SetInt("EmergencyMoney", PlayerPrefs.GetInt("EmergencyMoney") + grenadeFlashPrice);
            }
            else if (emergencyGrenade_2[2].activeSelf)
            {
                int minePrice = int.Parse(emergencyGrenade_2[2].transform.GetChild(0).GetComponent<Text>().text) *
                                                        int.Parse(emergencyGrenade_2[2].transform.GetChild(emergencyGrenade_2[2].transform.childCount - 1).GetComponent<Text>().text.Substring(1,
                                                        emergencyGrenade_2[2].transform.GetChild(emergencyGrenade_2[2].transform.childCount - 1).GetComponent<Text>().text.Length - 1));

                PlayerPrefs.SetInt("EmergencyMoney", PlayerPrefs.GetInt("EmergencyMoney") + minePrice);
            }
        }

        else if (backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.activeSelf)
        {
            // The second layout has no weapon section, only health and grenades, priced the same
            // way as above.
            if (emergencyHealth[0].activeSelf)
            {
                int healthLittlePrice = int.Parse(emergencyHealth[0].transform.GetChild(0).GetComponent<Text>().text) *
                                   int.Parse(emergencyHealth[0].transform.GetChild(emergencyHealth[0].transform.childCount - 1).GetComponent<Text>().text.Substring(1,
                                   emergencyHealth[0].transform.GetChild(emergencyHealth[0].transform.childCount - 1).GetComponent<Text>().text.Length - 1));

                PlayerPrefs.SetInt("EmergencyMoney", PlayerPrefs.GetInt("EmergencyMoney") + healthLittlePrice);
            }
            else if (emergencyHealth[1].activeSelf)
            {
                int healthBigPrice = int.Parse(emergencyHealth[1].transform.GetChild(0).GetComponent<Text>().text) *
                                    int.Parse(emergencyHealth[1].transform.GetChild(emergencyHealth[1].transform.childCount - 1).GetComponent<Text>().text.Substring(1,
                                    emergencyHealth[1].transform.GetChild(emergencyHealth[1].transform.childCount - 1).GetComponent<Text>().text.Length - 1));

                PlayerPrefs.SetInt("EmergencyMoney", PlayerPrefs.GetInt("EmergencyMoney") + healthBigPrice);
            }








            // Same three-way choice as the first layout's grenade section, read from the plain
            // emergencyGrenade array.
            if (emergencyGrenade[0].activeSelf)
            {
                int grenadeFirePrice = int.Parse(emergencyGrenade[0].transform.GetChild(0).GetComponent<Text>().text) *
                                                        int.Parse(emergencyGrenade[0].transform.GetChild(emergencyGrenade[0].transform.childCount - 1).GetComponent<Text>().text.Substring(1,
                                                        emergencyGrenade[0].transform.GetChild(emergencyGrenade[0].transform.childCount - 1).GetComponent<Text>().text.Length - 1));

                PlayerPrefs.SetInt("EmergencyMoney", PlayerPrefs.GetInt("EmergencyMoney") + grenadeFirePrice);
            }
            else if (emergencyGrenade[1].activeSelf)
            {
                int grenadeFlashPrice = int.Parse(emergencyGrenade[1].transform.GetChild(0).GetComponent<Text>().text) *
                                                        int.Parse(emergencyGrenade[1].transform.GetChild(emergencyGrenade[1].transform.childCount - 1).GetComponent<Text>().text.Substring(1,
                                                        emergencyGrenade[1].transform.GetChild(emergencyGrenade[1].transform.childCount - 1).GetComponent<Text>().text.Length - 1));

                PlayerPrefs.SetInt("EmergencyMoney", PlayerPrefs.GetInt("EmergencyMoney") + grenadeFlashPrice);
            }
            else if (emergencyGrenade[2].activeSelf)
            {
                int minePrice = int.Parse(emergencyGrenade[2].transform.GetChild(0).GetComponent<Text>().text) *
                                                        int.Parse(emergencyGrenade[2].transform.GetChild(emergencyGrenade[2].transform.childCount - 1).GetComponent<Text>().text.Substring(1,
                                                        emergencyGrenade[2].transform.GetChild(emergencyGrenade[2].transform.childCount - 1).GetComponent<Text>().text.Length - 1));

                PlayerPrefs.SetInt("EmergencyMoney", PlayerPrefs.GetInt("EmergencyMoney") + minePrice);
            }
        }

        // Both panels' price labels are written whichever panel is active, so switching panels
        // later still shows the current total with a "$" suffix.
        backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).GetChild(0).GetComponent<Text>().text =
                                                                                            PlayerPrefs.GetInt("EmergencyMoney").ToString() + "$";

        backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(2).GetChild(0).GetComponent<Text>().text =
                                                                                            PlayerPrefs.GetInt("EmergencyMoney").ToString() + "$";

        // The purchase is blocked only when the total is strictly greater than "Money". A total
        // equal to the balance stays buyable, and a total of 0 is always buyable unless "Money" is
        // negative.
        if (PlayerPrefs.GetInt("EmergencyMoney") > PlayerPrefs.GetInt("Money"))
        {
            // Both panels' buy buttons are switched together, matching the labels written above.
            backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).GetComponent<Button>().interactable = false;
            backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(2).GetComponent<Button>().interactable = false;

            // Alpha 0.5 dims the button's icon to show the disabled state. The else branch
            // restores alpha 1 with white RGB.
            backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).GetChild(1).GetComponent<Image>().
                                                                                            color = new Color(1f, 1f, 1f, 0.5f);
            backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(2).GetChild(1).GetComponent<Image>().
                                                                                            color = new Color(1f, 1f, 1f, 0.5f);
        }
        else
        {
            // Enough money, so both buttons are re-enabled and their icons returned to full
            // opacity.
            backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).GetComponent<Button>().interactable = true;
            backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(2).GetComponent<Button>().interactable = true;

            backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).GetChild(1).GetComponent<Image>().
                                                                                            color = new Color(1f, 1f, 1f, 1f);
            backgroundShowEmergency.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(2).GetChild(1).GetComponent<Image>().
                                                                                            color = new Color(1f, 1f, 1f, 1f);
        }

        // Flushes the updated "EmergencyMoney" value to storage so it survives a restart.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Prepares the rewarded-ad panel. It stores the reward amount for later use under "AdsMoney"
    /// and greys out the watch button when no video is ready.
    /// </summary>
    public void ShowingAds()
    {
        // The panel object is handed to SetiTween before its label and button are filled in.
        SetiTween(backgroundShowAds.gameObject);

        // The reward rises by 100 per scene: scene 3 gives 400 and scene 7 gives 800, so scene 5 →
        // 600. Any other scene value leaves both the label and "AdsMoney" as the last call set
        // them.
        if (scene == 3)
        {
            backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = "+400$";
            PlayerPrefs.SetInt("AdsMoney", 400);
        }
        if (scene == 4)
        {
            backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = "+500$";
            PlayerPrefs.SetInt("AdsMoney", 500);
        }
        if (scene == 5)
        {
            backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = "+600$";
            PlayerPrefs.SetInt("AdsMoney", 600);
        }
        if (scene == 6)
        {
            backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = "+700$";
            PlayerPrefs.SetInt("AdsMoney", 700);
        }
        if (scene == 7)
        {
            backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = "+800$";
            PlayerPrefs.SetInt("AdsMoney", 800);
        }

        // The button is enabled only if Appodeal reports a rewarded video as already loaded. The
        // check runs once per call, so a video that loads after the panel opens does not re-enable
        // it.
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            // The current colours are read first so that only alpha changes, keeping whatever RGB
            // tint the label and icon already have.
            Color textColor = backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().color;
            Color iconColor = backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(1).GetComponent<Image>().color;

            // Full alpha together with an interactable button marks the ad as available.
            backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Button>().interactable = true;

            backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().color =
                                                                                        new Color(textColor.r, textColor.g, textColor.b, 1f);
            backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(1).GetComponent<Image>().color =
                                                                                        new Color(iconColor.r, iconColor.g, iconColor.b, 1f);
        }
        else
        {
            // Same colour read as above, so the dimmed state keeps the original tint.
            Color textColor = backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().color;
            Color iconColor = backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(1).GetComponent<Image>().color;

            // Not loaded, so the button is made non-interactive and its text and icon drop to half
            // alpha.
            backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Button>().interactable = false;

            backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().color =
                                                                                        new Color(textColor.r, textColor.g, textColor.b, 0.5f);
            backgroundShowAds.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(1).GetComponent<Image>().color =
                                                                                        new Color(iconColor.r, iconColor.g, iconColor.b, 0.5f);
        }

        // Persists "AdsMoney" so the reward value chosen here is on disk for whatever code reads
        // it after the ad.
        PlayerPrefs.Save();
    }

    

    

    /// <summary>
    /// Moves at most one item from the rival cart (secondCart) into the player's cart, then makes
    /// the rival's owner chase the player. isFromCart latches true after the first item that fits
    /// the mass budget; an item that then finds no free slot of its size gives the mass back and
    /// clears the latch, so the next item is tried.
    /// </summary>
    public void TakeItemsFromCart()
    {
        // Clearing the latch at the start is what lets each call take one new item.
        isFromCart = false;
        // Collects items that actually reached a player slot. It is used both to detect a failed
        // placement for the current item and for the removal pass after the loop.
        List<GameObject> itemList = new List<GameObject>();
        

        // Count is re-read on every pass, and moved items are removed from this list inside the
        // loop.
        for (int i = 0; i < secondCart.GetComponent<ForCartMass>().getUpedItems.Count; i++)
        {
            // item is a class field, so after the call it still refers to the last item examined,
            // placed or not.
            item = secondCart.GetComponent<ForCartMass>().getUpedItems[i].gameObject;
            

            // maxMass is the player's remaining capacity. An item is accepted only if its whole
            // massBox fits, and the capacity is charged before a free slot is found (and given
            // back below if none is).
            if (cart.GetComponent<ForCartMass>().maxMass >= item.GetComponent<ForBox>().massBox & !isFromCart)
            {
                // Both sides of the single & on the condition above are evaluated. Once the
                // capacity is charged here, it stays charged only if a slot is found.
                cart.GetComponent<ForCartMass>().maxMass -= item.GetComponent<ForBox>().massBox;
                

                // Setting the latch here means that, once an item is placed, every later item in
                // the loop fails the capacity check.
                isFromCart = true;

                // The branches choose the slot list by massBox: 1 uses very small, 2 uses small, 2
                // for the three named images uses medium, 6 uses big and 4 uses very big. Any
                // other mass matches no branch and is given back below.
                if (item.GetComponent<ForBox>().massBox == 1)
                {
                    // A slot is free when its placeholder MeshRenderer is disabled. j is also
                    // bounded by the rival's list, because the matching rival slot is switched off
                    // below.
                    for (int j = 0; j < cart.GetComponent<ForCartMass>().verySmallItemsInCart.Count; j++)
                    {

                        if (j < secondCart.GetComponent<ForCartMass>().verySmallItemsInCart.Count && !cart.GetComponent<ForCartMass>().verySmallItemsInCart[j].GetComponent<MeshRenderer>().enabled)
                        {
                            
                            

                            // The slot's placeholder mesh is shown on the player cart and hidden
                            // on the rival cart at the same index, so only indices within the
                            // rival's slot list of that size are used.
                            cart.GetComponent<ForCartMass>().verySmallItemsInCart[j].GetComponent<MeshRenderer>().enabled = true;
                            secondCart.GetComponent<ForCartMass>().verySmallItemsInCart[j].GetComponent<MeshRenderer>().enabled = false;

                            // The item is reparented to the slot and snapped to its position and
                            // rotation, so it moves with the player's cart. Its child 0 is then
                            // hidden.
                            item.transform.parent = cart.GetComponent<ForCartMass>().verySmallItemsInCart[j].transform;
                            item.transform.position = cart.GetComponent<ForCartMass>().verySmallItemsInCart[j].transform.position;
                            item.transform.rotation = cart.GetComponent<ForCartMass>().verySmallItemsInCart[j].transform.rotation;
                            item.transform.GetChild(0).gameObject.SetActive(false);

                            // Registering the item in the player's list keeps that list in step
                            // with the rival's list, from which the item is removed further down.
                            cart.GetComponent<ForCartMass>().getUpedItems.Add(item);
                            

                            // An item with saleOff exactly 70 clears the player cart's isImportant
                            // flag.
                            if (item.GetComponent<ForBox>().saleOff == 70f)
                            {
                                cart.GetComponent<ForCartMass>().isImportant = false;
                            }
                            // A "Box" tag becomes "Item" once the object is in a cart. Other tags
                            // are left as they are.
                            if (item.tag == "Box")
                            {
                                item.tag = "Item";
                            }

                            
                               
                            // Turning off the NavMeshObstacle stops the item from blocking navmesh
                            // agents while it rides in the cart.
                            item.GetComponent<NavMeshObstacle>().enabled = false;

                            
                            
                            
                            

                            // The take button and the no-cart indicator are hidden once an item
                            // has moved.
                            buttonTakeItem.SetActive(false);
                            noCart.SetActive(false);
                            // The bar fills 0.111 per mass unit: 1 → 0.111, 2 → 0.222, 4 → 0.444,
                            // 6 → 0.666. Unity clamps Image.fillAmount to 0–1, so overfilling
                            // stops at full.
                            rainbowFull.GetComponent<Image>().fillAmount += 0.111f;
                            // Random.Range with int bounds excludes the upper bound, so only
                            // indices 0, 1 and 2 of takingItem are used.
                            InstMusic(takingItem[UnityEngine.Random.Range(0, 3)]);

                            // The rival gets back capacity equal to this item's mass, the reverse
                            // of the charge on the player's cart.
                            secondCart.GetComponent<ForCartMass>().maxMass += 1;

                            // Removed at once from the rival's list. The removal pass after the
                            // loop then finds nothing for this item, and List.Remove just returns
                            // false.
                            secondCart.GetComponent<ForCartMass>().getUpedItems.Remove(item);
                            itemList.Add(item);

                            // Stops at the first free slot, so one item takes exactly one slot.
                            break;
                            

                        }
                    }
                }
                else if (item.GetComponent<ForBox>().massBox == 2 & item.GetComponent<ForBox>().boxImage.name != "tv_m" & item.GetComponent<ForBox>().boxImage.name != "cookinghobs_m" &
                            item.GetComponent<ForBox>().boxImage.name != "playstation_m") 
                {
                    // Small branch. It works like the very-small one, with mass 2, fill 0.222 and
                    // 2 capacity returned to the rival.
                    for (int j = 0; j < cart.GetComponent<ForCartMass>().smallItemsInCart.Count; j++)
                    {

                        // Free-slot test on the small lists, bounded by the rival's small list for
                        // the same reason as above.
                        if (j < secondCart.GetComponent<ForCartMass>().smallItemsInCart.Count && !cart.GetComponent<ForCartMass>().smallItemsInCart[j].GetComponent<MeshRenderer>().enabled)
                        {

                            

                            // Shows the player-side small placeholder and hides the rival's at the
                            // same index.
                            cart.GetComponent<ForCartMass>().smallItemsInCart[j].GetComponent<MeshRenderer>().enabled = true;
                            secondCart.GetComponent<ForCartMass>().smallItemsInCart[j].GetComponent<MeshRenderer>().enabled = false;

                            // Parents and snaps the item to the chosen small slot, as in the other
                            // branches.
                            item.transform.parent = cart.GetComponent<ForCartMass>().smallItemsInCart[j].transform;
                            item.transform.position = cart.GetComponent<ForCartMass>().smallItemsInCart[j].transform.position;
                            item.transform.rotation = cart.GetComponent<ForCartMass>().smallItemsInCart[j].transform.rotation;
                            item.transform.GetChild(0).gameObject.SetActive(false);

                            // Added to the player's list before the rival's list drops it below.
                            cart.GetComponent<ForCartMass>().getUpedItems.Add(item);
                            

                            // Same saleOff 70 rule as in the very-small branch.
                            if (item.GetComponent<ForBox>().saleOff == 70f)
                            {
                                cart.GetComponent<ForCartMass>().isImportant = false;
                            }
                            // Same "Box" to "Item" retagging as above.
                            if (item.tag == "Box")
                            {
                                item.tag = "Item";
                            }

                            
                                
                            // Obstacle disabled for the same navmesh reason as above.
                            item.GetComponent<NavMeshObstacle>().enabled = false;

                            
                            
                            
                            

                            // Hides the take button and no-cart indicator.
                            buttonTakeItem.SetActive(false);
                            noCart.SetActive(false);
                            // Two mass units at 0.111 each.
                            rainbowFull.GetComponent<Image>().fillAmount += 0.222f;
                            InstMusic(takingItem[UnityEngine.Random.Range(0, 3)]);

                            // Returns the item's 2 units of capacity to the rival.
                            secondCart.GetComponent<ForCartMass>().maxMass += 2;

                            // Rival list drops the item now, and it is recorded for the latch
                            // check.
                            secondCart.GetComponent<ForCartMass>().getUpedItems.Remove(item);
                            itemList.Add(item);

                            // One slot per item.
                            break;

                        }
                    }

                    
                }
                else if (item.GetComponent<ForBox>().massBox == 2 & (item.GetComponent<ForBox>().boxImage.name == "tv_m" ||
                                                                     item.GetComponent<ForBox>().boxImage.name == "cookinghobs_m" ||
                                                                     item.GetComponent<ForBox>().boxImage.name == "playstation_m"))
                {
                    // Mass-2 items whose boxImage is named "tv_m", "cookinghobs_m" or
                    // "playstation_m" use the medium slot list instead of the small one.
                    for (int j = 0; j < cart.GetComponent<ForCartMass>().mediumItemsInCart.Count; j++)
                    {

                        // Free-slot test on the medium lists, bounded by the rival's medium list.
                        if (j < secondCart.GetComponent<ForCartMass>().mediumItemsInCart.Count && !cart.GetComponent<ForCartMass>().mediumItemsInCart[j].GetComponent<MeshRenderer>().enabled)
                        {

                            


                            // Shows the medium placeholder on the player cart and hides the
                            // rival's at the same index.
                            cart.GetComponent<ForCartMass>().mediumItemsInCart[j].GetComponent<MeshRenderer>().enabled = true;
                            secondCart.GetComponent<ForCartMass>().mediumItemsInCart[j].GetComponent<MeshRenderer>().enabled = false;

                            // Reparent and snap into the medium slot.
                            item.transform.parent = cart.GetComponent<ForCartMass>().mediumItemsInCart[j].transform;
                            item.transform.position = cart.GetComponent<ForCartMass>().mediumItemsInCart[j].transform.position;
                            item.transform.rotation = cart.GetComponent<ForCartMass>().mediumItemsInCart[j].transform.rotation;
                            item.transform.GetChild(0).gameObject.SetActive(false);

                            // Player list gains the item.
                            cart.GetComponent<ForCartMass>().getUpedItems.Add(item);
                            

                            // saleOff 70 clears the player cart's isImportant flag, as in the
                            // other branches.
                            if (item.GetComponent<ForBox>().saleOff == 70f)
                            {
                                cart.GetComponent<ForCartMass>().isImportant = false;
                            }
                            // Retag "Box" to "Item".
                            if (item.tag == "Box")
                            {
                                item.tag = "Item";
                            }

                            

                            // Navmesh obstacle turned off while carried.
                            item.GetComponent<NavMeshObstacle>().enabled = false;

                            
                            
                            
                            

                            // Hides the take UI.
                            buttonTakeItem.SetActive(false);
                            noCart.SetActive(false);
                            // Same fill as any other mass-2 item, 0.222.
                            rainbowFull.GetComponent<Image>().fillAmount += 0.222f;
                            InstMusic(takingItem[UnityEngine.Random.Range(0, 3)]);

                            // The rival gets back 2 capacity units.
                            secondCart.GetComponent<ForCartMass>().maxMass += 2;

                            // Rival list update and record for the latch check.
                            secondCart.GetComponent<ForCartMass>().getUpedItems.Remove(item);
                            itemList.Add(item);

                            // Stop after the first medium slot.
                            break;

                        }
                    }
                }
                else if (item.GetComponent<ForBox>().massBox == 6)
                {
                    // Mass 6 uses the big slots.
                    for (int j = 0; j < cart.GetComponent<ForCartMass>().bigItemsInCart.Count; j++)
                    {

                        // Free-slot test on the big lists, bounded by the rival's big list.
                        if (j < secondCart.GetComponent<ForCartMass>().bigItemsInCart.Count && !cart.GetComponent<ForCartMass>().bigItemsInCart[j].GetComponent<MeshRenderer>().enabled)
                        {

                           
                            

                            // Shows the player's big placeholder and hides the rival's matching
                            // one.
                            cart.GetComponent<ForCartMass>().bigItemsInCart[j].GetComponent<MeshRenderer>().enabled = true;
                            secondCart.GetComponent<ForCartMass>().bigItemsInCart[j].GetComponent<MeshRenderer>().enabled = false;

                            // Reparent and snap into the big slot.
                            item.transform.parent = cart.GetComponent<ForCartMass>().bigItemsInCart[j].transform;
                            item.transform.position = cart.GetComponent<ForCartMass>().bigItemsInCart[j].transform.position;
                            item.transform.rotation = cart.GetComponent<ForCartMass>().bigItemsInCart[j].transform.rotation;
                            item.transform.GetChild(0).gameObject.SetActive(false);

                            // Player list gains the item.
                            cart.GetComponent<ForCartMass>().getUpedItems.Add(item);
                            
                            // Same saleOff 70 rule.
                            if (item.GetComponent<ForBox>().saleOff == 70f)
                            {
                                cart.GetComponent<ForCartMass>().isImportant = false;
                            }
                            // Same retagging rule.
                            if (item.tag == "Box")
                            {
                                item.tag = "Item";
                            }

                            // Only the big branch checks the arrow. While "FirstGame" is anything
                            // other than "no" and the arrow points at this box, taking it moves
                            // the arrow from the box stage to the isCass stage.
                            if (PlayerPrefs.GetString("FirstGame") != "no" && arrow.isBox & item.gameObject == arrow.box.gameObject)
                            {
                                
                                // Hides the item's last child once the arrow has reached this box.
                                item.transform.GetChild(item.transform.childCount - 1).gameObject.SetActive(false);
                                arrow.isBox = false;
                                
                                arrow.isCass = true;
                            }

                            

                            // Disables the obstacle, as in the smaller sizes.
                            item.GetComponent<NavMeshObstacle>().enabled = false;

                            
                            
                            
                            

                            // Hides the take UI.
                            buttonTakeItem.SetActive(false);
                            noCart.SetActive(false);
                            // Six mass units at 0.111 each gives 0.666.
                            rainbowFull.GetComponent<Image>().fillAmount += 0.666f;
                            InstMusic(takingItem[UnityEngine.Random.Range(0, 3)]);

                            // Six capacity units return to the rival.
                            secondCart.GetComponent<ForCartMass>().maxMass += 6;

                            // Rival list update and record for the latch check.
                            secondCart.GetComponent<ForCartMass>().getUpedItems.Remove(item);
                            itemList.Add(item);

                            // Stop after the first big slot.
                            break;

                        }
                    }
                }

                else if (item.GetComponent<ForBox>().massBox == 4)
                {
                    // Mass 4 uses the very-big slots. Unlike the other branches, this one plays no
                    // taking sound.
                    for (int j = 0; j < cart.GetComponent<ForCartMass>().veryBigItemsInCart.Count; j++)
                    {

                        // Free-slot test on the very-big lists, bounded by the rival's very-big
                        // list.
                        if (j < secondCart.GetComponent<ForCartMass>().veryBigItemsInCart.Count && !cart.GetComponent<ForCartMass>().veryBigItemsInCart[j].GetComponent<MeshRenderer>().enabled)
                        {

                            

                            // Shows the player's very-big placeholder and hides the rival's at the
                            // same index.
                            cart.GetComponent<ForCartMass>().veryBigItemsInCart[j].GetComponent<MeshRenderer>().enabled = true;
                            secondCart.GetComponent<ForCartMass>().veryBigItemsInCart[j].GetComponent<MeshRenderer>().enabled = false;

                            // Reparent and snap into the very-big slot.
                            item.transform.parent = cart.GetComponent<ForCartMass>().veryBigItemsInCart[j].transform;
                            item.transform.position = cart.GetComponent<ForCartMass>().veryBigItemsInCart[j].transform.position;
                            item.transform.rotation = cart.GetComponent<ForCartMass>().veryBigItemsInCart[j].transform.rotation;
                            item.transform.GetChild(0).gameObject.SetActive(false);

                            // Player list gains the item.
                            cart.GetComponent<ForCartMass>().getUpedItems.Add(item);
                            

                            // saleOff 70 rule, as above.
                            if (item.GetComponent<ForBox>().saleOff == 70f)
                            {
                                cart.GetComponent<ForCartMass>().isImportant = false;
                            }
                            // "Box" becomes "Item".
                            if (item.tag == "Box")
                            {
                                item.tag = "Item";
                            }

                            
                                
                            // Obstacle disabled.
                            item.GetComponent<NavMeshObstacle>().enabled = false;

                            
                            
                            
                            

                            // Hides the take UI.
                            buttonTakeItem.SetActive(false);
                            noCart.SetActive(false);
                            // Four mass units at 0.111 each gives 0.444.
                            rainbowFull.GetComponent<Image>().fillAmount += 0.444f;

                            // Returns 4 capacity units to the rival.
                            secondCart.GetComponent<ForCartMass>().maxMass += 4;

                            // Rival list update and record for the latch check.
                            secondCart.GetComponent<ForCartMass>().getUpedItems.Remove(item);
                            itemList.Add(item);

                            // Stop after the first very-big slot.
                            break;

                        }
                    }
                }

                // Reached when no slot of the item's size was free, or when its mass matched no
                // branch. For example, a mass-6 item with every big slot shown refunds 6 to
                // maxMass and reopens the latch for the next item.
                if (!itemList.Contains(item))
                {
                    cart.GetComponent<ForCartMass>().maxMass += item.GetComponent<ForBox>().massBox;
                    isFromCart = false;
                }
            }
        }
        
        // Second removal pass over the moved items. It leaves the rival's list unchanged when each
        // of them was already removed inside the loop.
        for (int i = 0; i < itemList.Count; i++)
        {
            secondCart.GetComponent<ForCartMass>().getUpedItems.Remove(itemList[i].gameObject);
        }

        // The chase is set up whenever secondCart has a parent, even when no item was moved. Its
        // owner is taken to be parent.parent, which must carry a BasePersonController.
        if (secondCart.transform.parent)
        {
            

            // The taunt sound plays only when genderMan is set. Random.Range(0, Count) can pick
            // any entry and needs fromEnemyCart to be non-empty.
            if (genderMan)
            {
                InstMusic(fromEnemyCart[UnityEngine.Random.Range(0, fromEnemyCart.Count)]);
            }

            // The rival cart's isImportant flag is cleared unconditionally here.
            secondCart.GetComponent<ForCartMass>().isImportant = false;

            // The owner is aimed at this player and put into attack mode, so the theft provokes
            // it.
            secondCart.transform.parent.parent.GetComponent <BasePersonController>().setTarget(transform.gameObject);
            secondCart.transform.parent.parent.GetComponent<BasePersonController>().isEnemyAttack = true;

            // The player's own target becomes that owner, so both sides point at each other.
            target = secondCart.transform.parent.parent.gameObject;
        }

        // ShowItems runs last, after both carts' item lists have reached their final state.
        ShowItems();
    }
}
