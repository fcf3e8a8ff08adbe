/*
 * Takes an item back out of the shopping cart in one of two ways. Away from the checkout, the box
 * is dropped onto the floor at a random drop point. At the checkout, the item is bought if the
 * money allows. A purchase writes a numbered record to PlayerPrefs, adjusts Money and the mission
 * counters for the current scene, and returns the object to GameObjectPool. When the bought box
 * came from a spawn point, setNewItemsOnLevel rolls a discount band and starts a delayed
 * coroutine; that coroutine calls SetupItem and then dresses itemNew with the band's discount. The
 * cart's getUpedItems list, its maxMass, the rainbowFull fill and the PlayerPrefs keys Money and
 * CountItems are shared by both paths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using GameAnalyticsSDK;

public partial class PlayerController : MonoBehaviour, IRewardedVideoAdListener
{
    /// <summary>
    /// Removes the cart entry whose object equals itemInCart's ForGetSetItems.item. A random taking
    /// sound plays on every call, even when isCart is false and nothing else happens. At most one
    /// entry is handled, because each loop stops at its first match.
    /// </summary>
    public void GetOutBoxes(GameObject itemInCart)
    {
        InstMusic(takingItem[UnityEngine.Random.Range(0, takingItem.Count)]);
        if (isCart)
        {
            if (!OnCasses)
            {
                // The number of drop points is read before the loop so the list can be rebuilt
                // from the same children afterwards.
                int count = forGetOutBoxes.transform.childCount;
                for (int i = 0; i < cart.GetComponent<ForCartMass>().getUpedItems.Count; i++)
                {
                    if (itemInCart.GetComponent<ForGetSetItems>().item == cart.GetComponent<ForCartMass>().getUpedItems[i].gameObject)
                    {
                        // The match is found by comparing GameObjects, and the loop index i stays
                        // valid until the Remove below, so every access before it refers to the
                        // same box.
                        cart.GetComponent<ForCartMass>().getUpedItems[i].gameObject.transform.parent.GetComponent<MeshRenderer>().enabled = false;
                        // Random.Range with int bounds picks 0 to Count - 1. If dropedBoxes is
                        // empty it returns 0, and indexing then throws, so at least one drop point
                        // is needed whenever a match exists.
                        int pointIndex = UnityEngine.Random.Range(0, dropedBoxes.Count);
                        // Taking a box out gives its mass back to the cart's capacity, which
                        // undoes the cost of picking it up.
                        cart.GetComponent<ForCartMass>().maxMass = cart.GetComponent<ForCartMass>().maxMass + cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().massBox;
                        // The fill falls by 0.111 for each unit of mass; for example, a box with
                        // massBox 3 lowers fillAmount by 0.333.
                        rainbowFull.GetComponent<UnityEngine.UI.Image>().fillAmount = rainbowFull.GetComponent<UnityEngine.UI.Image>().fillAmount - 0.111f * cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().massBox;
                        // Only x and z come from the drop point; y is forced to 0 so the box rests
                        // at floor height whatever the marker's height.
                        cart.GetComponent<ForCartMass>().getUpedItems[i].transform.position = new Vector3(dropedBoxes[pointIndex].transform.position.x, 0, dropedBoxes[pointIndex].transform.position.z);
                        cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<BoxCollider>().enabled = true;
                        cart.GetComponent<ForCartMass>().getUpedItems[i].transform.GetChild(0).gameObject.SetActive(true);
                        cart.GetComponent<ForCartMass>().getUpedItems[i].tag = "Box";
                        // Unparenting detaches the box from the cart so it stays where it was
                        // dropped, and the Box tag, collider and NavMeshObstacle make it a floor
                        // obstacle that can be picked up again.
                        cart.GetComponent<ForCartMass>().getUpedItems[i].transform.parent = null;
                        cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<UnityEngine.AI.NavMeshObstacle>().enabled = true;
                        // Restores the rotation kept in ForBox.rot rather than keeping the cart's
                        // orientation.
                        cart.GetComponent<ForCartMass>().getUpedItems[i].transform.rotation = cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().rot;
                        dropedBoxes.Remove(dropedBoxes[pointIndex].gameObject);
                        // Removing from the list shifts later entries down, which is why the loop
                        // breaks right after this.
                        cart.GetComponent<ForCartMass>().getUpedItems.Remove(cart.GetComponent<ForCartMass>().getUpedItems[i].gameObject);
                        break;
                    }
                }
                // The drop-point list is rebuilt from every child of forGetOutBoxes, so each point
                // is available again on the next call.
                dropedBoxes.Clear();
                for (int i = 0; i < count; i++)
                {
                    dropedBoxes.Add(forGetOutBoxes.transform.GetChild(i).gameObject);
                }
                ShowItems();
            }

            else
            {
                // Checkout path: the same search, but the box is bought instead of dropped.
                for (int i = 0; i < cart.GetComponent<ForCartMass>().getUpedItems.Count; i++)
                {
                    if (itemInCart.GetComponent<ForGetSetItems>().item == cart.GetComponent<ForCartMass>().getUpedItems[i].gameObject)
                    {
                        // The price is sell reduced by saleOff percent and rounded, for example
                        // sell 200 with saleOff 30 gives 200 / 100 * 70 = 140. The same expression
                        // is recomputed for the charge and for SallingMoney, so all three values
                        // agree. When Money is lower than the price, nothing is changed and the
                        // loop still breaks.
                        if (Mathf.RoundToInt(cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().sell / 100 * (100 - cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().saleOff)) <= PlayerPrefs.GetInt("Money"))
                        {
                            // Only boxes that came from a spawn point schedule a replacement,
                            // using that box's own band weights.
                            if (cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().point)
                            {
                                setNewItemsOnLevel(cart.GetComponent<ForCartMass>().getUpedItems[i].gameObject, cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().pers30, cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().pers50, cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().pers70);
                            }
                            // Each purchase is stored under the current CountItems value as a slot
                            // suffix. For example, with CountItems 4 the keys are Name4,
                            // SaleImage4, Sell4 and SaleOff4. Sell and SaleOff are cast to int, so
                            // any fractional part is dropped.
                            PlayerPrefs.SetString("Name" + PlayerPrefs.GetInt("CountItems").ToString(), cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().boxImage.name);
                            PlayerPrefs.SetString("SaleImage" + PlayerPrefs.GetInt("CountItems").ToString(), cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().imageSaleOff.name);
                            PlayerPrefs.SetInt("Sell" + PlayerPrefs.GetInt("CountItems").ToString(), (int)cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().sell);
                            PlayerPrefs.SetInt("SaleOff" + PlayerPrefs.GetInt("CountItems").ToString(), (int)cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().saleOff);


                            // Money is charged and SallingMoney credited by the same rounded
                            // price.
                            PlayerPrefs.SetInt("Money", (PlayerPrefs.GetInt("Money") - Mathf.RoundToInt(cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().sell / 100 * (100 - cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().saleOff))));
                            PlayerPrefs.SetInt("SallingMoney", (PlayerPrefs.GetInt("SallingMoney") + Mathf.RoundToInt(cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().sell / 100 * (100 - cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().saleOff))));

                            itemsCount.GetComponent<Image>().sprite = itemsCountLight_sprite;
                            StopCoroutine("SetCountItems");
                            // Stopping the coroutine by name before starting it again keeps only
                            // one instance of it running at a time.
                            StartCoroutine("SetCountItems");
                            itemsCount.SetActive(true);
                            // The badge text must hold an integer, since int.Parse throws on
                            // anything else; it shows one more item each purchase.
                            itemsCount.transform.GetChild(0).GetComponent<Text>().text = (int.Parse(itemsCount.transform.GetChild(0).GetComponent<Text>().text) + 1).ToString();
                            AddItems(PlayerPrefs.GetInt("CountItems").ToString());

                            // The timer range depends on the stored discount. With int bounds the
                            // ranges are 5 to 44 for 30, 30 to 59 for 50 and 60 to 149 for 70. Any
                            // other discount writes no Timer key for the slot.
                            if (PlayerPrefs.GetInt("SaleOff" + PlayerPrefs.GetInt("CountItems").ToString()) == 30)
                            {
                                PlayerPrefs.SetFloat("Timer" + PlayerPrefs.GetInt("CountItems").ToString(), UnityEngine.Random.Range(5, 45));
                            }
                            else if (PlayerPrefs.GetInt("SaleOff" + PlayerPrefs.GetInt("CountItems").ToString()) == 50)
                            {
                                PlayerPrefs.SetFloat("Timer" + PlayerPrefs.GetInt("CountItems").ToString(), UnityEngine.Random.Range(30, 60));
                            }
                            else if (PlayerPrefs.GetInt("SaleOff" + PlayerPrefs.GetInt("CountItems").ToString()) == 70)
                            {
                                PlayerPrefs.SetFloat("Timer" + PlayerPrefs.GetInt("CountItems").ToString(), UnityEngine.Random.Range(60, 150));
                            }
                            // The purchase records above, AddItems and the Timer use the current
                            // CountItems as their slot index, so the counter is advanced only
                            // after every record for this slot is written.
                            PlayerPrefs.SetInt("CountItems", PlayerPrefs.GetInt("CountItems") + 1);
                            PlayerPrefs.Save();



                            // The money label is refreshed from PlayerPrefs after the charge, so
                            // it shows the stored balance.
                            money.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Money").ToString();
                            cart.GetComponent<ForCartMass>().getUpedItems[i].gameObject.transform.parent.GetComponent<MeshRenderer>().enabled = false;
                            cart.GetComponent<ForCartMass>().maxMass = cart.GetComponent<ForCartMass>().maxMass + cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().massBox;
                            rainbowFull.GetComponent<Image>().fillAmount = rainbowFull.GetComponent<Image>().fillAmount - 0.111f * cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().massBox;
                            // A reference is kept before the entry leaves the list, because index
                            // i no longer points to this box after the Remove.
                            GameObject boughtItem = cart.GetComponent<ForCartMass>().getUpedItems[i].gameObject;
                            if (cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().point)
                            {
                                // Marks the source spawn point free again.
                                cart.GetComponent<ForCartMass>().getUpedItems[i].GetComponent<ForBox>().point.GetComponent<ForSpawnItems>().isEmpty = true;
                            }
                            cart.GetComponent<ForCartMass>().getUpedItems.Remove(cart.GetComponent<ForCartMass>().getUpedItems[i].gameObject);
                            InstMusic(coin);

                            // The box is detached from the cart before it goes back to the pool.
                            boughtItem.transform.parent = null;


                            // AllCount rises once for each completed purchase, in every scene.
                            PlayerPrefs.SetInt("AllCount", PlayerPrefs.GetInt("AllCount") + 1);
                            PlayerPrefs.Save();

                            // Mission counters are chosen by scene number. Each counter is guarded
                            // by a less-than check against its target. It therefore stops at the
                            // target, and MissionComplete runs only on the purchase that reaches
                            // it exactly.
                            if (scene == 3)
                            {
                                // The bitwise & evaluates both operands, which has no side effect
                                // here; the item is told apart by its box sprite name.
                                if ((boughtItem.GetComponent<ForBox>().boxImage).name == "fridge_m" & PlayerPrefs.GetInt("Tasks1_1") < 5)
                                {
                                    PlayerPrefs.SetInt("Tasks1_1", PlayerPrefs.GetInt("Tasks1_1") + 1);
                                    PlayerPrefs.Save();
                                    if (PlayerPrefs.GetInt("Tasks1_1") == 5)
                                    {
                                        MissionComplete(500, 4);
                                    }
                                }
                                if ((boughtItem.GetComponent<ForBox>().boxImage).name == "tv_m" & PlayerPrefs.GetInt("Tasks1_2") < 10)
                                {
                                    PlayerPrefs.SetInt("Tasks1_2", PlayerPrefs.GetInt("Tasks1_2") + 1);
                                    PlayerPrefs.Save();
                                    if (PlayerPrefs.GetInt("Tasks1_2") == 10)
                                    {
                                        MissionComplete(300, 1);
                                    }
                                }
                                if ((boughtItem.GetComponent<ForBox>().boxImage).name == "tablet_m" & PlayerPrefs.GetInt("Tasks1_7") < 5)
                                {
                                    PlayerPrefs.SetInt("Tasks1_7", PlayerPrefs.GetInt("Tasks1_7") + 1);
                                    PlayerPrefs.Save();
                                    if (PlayerPrefs.GetInt("Tasks1_7") == 5)
                                    {
                                        MissionComplete(500, 2);
                                    }
                                }
                                if ((boughtItem.GetComponent<ForBox>().boxImage).name == "kettle_m" & PlayerPrefs.GetInt("Tasks1_9") < 10)
                                {
                                    PlayerPrefs.SetInt("Tasks1_9", PlayerPrefs.GetInt("Tasks1_9") + 1);
                                    PlayerPrefs.Save();
                                    if (PlayerPrefs.GetInt("Tasks1_9") == 10)
                                    {
                                        MissionComplete(500, 5);
                                    }
                                }
                                if ((boughtItem.GetComponent<ForBox>().boxImage).name == "speakers_m" & PlayerPrefs.GetInt("Tasks1_10") < 5)
                                {
                                    PlayerPrefs.SetInt("Tasks1_10", PlayerPrefs.GetInt("Tasks1_10") + 1);
                                    PlayerPrefs.Save();
                                    if (PlayerPrefs.GetInt("Tasks1_10") == 5)
                                    {
                                        MissionComplete(500, 3);
                                    }
                                }
                            }
                            else if (scene == 4)
                            {
                                // Scene 4 counts a tv_m purchase only when it was bought at 70
                                // percent off.
                                if ((boughtItem.GetComponent<ForBox>().boxImage).name == "tv_m" & PlayerPrefs.GetInt("Tasks2_4") < 5 & boughtItem.GetComponent<ForBox>().saleOff == 70)
                                {
                                    PlayerPrefs.SetInt("Tasks2_4", PlayerPrefs.GetInt("Tasks2_4") + 1);
                                    PlayerPrefs.Save();
                                    if (PlayerPrefs.GetInt("Tasks2_4") == 5)
                                    {
                                        MissionComplete(500, 1);
                                    }
                                }
                            }
                            else if (scene == 5)
                            {
                                // Scene 5 counts every purchase whatever the item. It also sets
                                // the Tasks3_3_1 flag when the counter reaches 15.
                                if (PlayerPrefs.GetInt("Tasks3_3") < 15)
                                {
                                    PlayerPrefs.SetInt("Tasks3_3", PlayerPrefs.GetInt("Tasks3_3") + 1);
                                    PlayerPrefs.Save();
                                    if (PlayerPrefs.GetInt("Tasks3_3") == 15)
                                    {
                                        PlayerPrefs.SetInt("Tasks3_3_1", 1);
                                        PlayerPrefs.Save();
                                        MissionComplete(500, 1);
                                    }
                                }

                            }
                            else if (scene == 6)
                            {
                                // Scene 6 advances two independent counters on each purchase, so
                                // one purchase can complete both missions.
                                if (PlayerPrefs.GetInt("Tasks4_6") < 30)
                                {
                                    PlayerPrefs.SetInt("Tasks4_6", PlayerPrefs.GetInt("Tasks4_6") + 1);
                                    PlayerPrefs.Save();
                                    if (PlayerPrefs.GetInt("Tasks4_6") == 30)
                                    {
                                        MissionComplete(1000, 1);
                                    }
                                }
                                if (PlayerPrefs.GetInt("Tasks4_7") < 20)
                                {
                                    PlayerPrefs.SetInt("Tasks4_7", PlayerPrefs.GetInt("Tasks4_7") + 1);
                                    PlayerPrefs.Save();
                                    if (PlayerPrefs.GetInt("Tasks4_7") == 20)
                                    {
                                        PlayerPrefs.SetInt("Tasks4_7_1", 1);
                                        PlayerPrefs.Save();
                                        MissionComplete(1000, 4);
                                    }
                                }

                            }
                            else if (scene == 7)
                            {
                                // Scene 7 likewise advances two counters, with targets of 30 and
                                // 50, and each sets its own flag when finished.
                                if (PlayerPrefs.GetInt("Tasks5_8") < 30)
                                {
                                    PlayerPrefs.SetInt("Tasks5_8", PlayerPrefs.GetInt("Tasks5_8") + 1);
                                    PlayerPrefs.Save();
                                    if (PlayerPrefs.GetInt("Tasks5_8") == 30)
                                    {
                                        PlayerPrefs.SetInt("Tasks5_8_1", 1);
                                        PlayerPrefs.Save();
                                        MissionComplete(2500, 1);
                                    }
                                }
                                if (PlayerPrefs.GetInt("Tasks5_9") < 50)
                                {
                                    PlayerPrefs.SetInt("Tasks5_9", PlayerPrefs.GetInt("Tasks5_9") + 1);
                                    PlayerPrefs.Save();
                                    if (PlayerPrefs.GetInt("Tasks5_9") == 50)
                                    {
                                        PlayerPrefs.SetInt("Tasks5_9_1", 1);
                                        PlayerPrefs.Save();
                                        MissionComplete(4500, 1);
                                    }
                                }
                            }
                            // The bought object is handed back to the pool instead of being
                            // destroyed.
                            GameObjectPool.Unspawn(boughtItem);
                        }

                        // This break stops the search whether or not the purchase went through.
                        break;
                    }
                }
                // The item display is refreshed after every checkout attempt, including a failed
                // one.
                ShowItems();
            }
        }
    }

    /// <summary>
    /// Waits a random 0 to 29 whole seconds, then creates a replacement item at 30 percent off. The
    /// other discount coroutines follow the same steps with their own delay, sprite, value, color
    /// and material.
    /// </summary>
    IEnumerator setNewItemsOnLevel30()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0, 30));
        // SetupItem is expected to assign itemNew. No yield comes between it and the writes below,
        // so another coroutine cannot replace itemNew in between.
        SetupItem();

        // The discount badge sprite is loaded from Resources by name; saleOff drives the price
        // formula used at checkout.
        itemNew.GetComponent<ForBox>().imageSaleOff = (Sprite)Resources.Load("-30", typeof(Sprite));
        itemNew.GetComponent<ForBox>().saleOff = 30;
        // Child 0 carries the particle effect whose color and material mark the discount band.
        itemNew.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = Color.yellow;
        itemNew.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial = levelController.mat30;
    }

    IEnumerator setNewItemsOnLevel50()
    {
        // 50 percent replacements wait 15 to 29 seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(15, 30));
        SetupItem();

        itemNew.GetComponent<ForBox>().imageSaleOff = (Sprite)Resources.Load("-50", typeof(Sprite));
        itemNew.GetComponent<ForBox>().saleOff = 50;
        // The start color is given as explicit RGB values rather than a named Color.
        itemNew.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = new Color(1.00f, 0.56f, 0.00f, 1.00f);
        itemNew.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial = levelController.mat50;
    }

    IEnumerator setNewItemsOnLevel70()
    {
        // Started for multicooker_m items; it waits 45 to 99 seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(45, 100));
        SetupItem();

        itemNew.GetComponent<ForBox>().imageSaleOff = (Sprite)Resources.Load("-70", typeof(Sprite));
        itemNew.GetComponent<ForBox>().saleOff = 70;
        itemNew.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = Color.red;
        itemNew.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial = levelController.mat70;
    }

    IEnumerator setNewItemsOnLevel70MultiCooc()
    {
        // Started for items that are neither multicooker_m nor tablet_m; it waits 30 to 59
        // seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(30, 60));
        SetupItem();

        itemNew.GetComponent<ForBox>().imageSaleOff = (Sprite)Resources.Load("-70", typeof(Sprite));
        itemNew.GetComponent<ForBox>().saleOff = 70;
        itemNew.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = Color.red;
        itemNew.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial = levelController.mat70;
    }

    IEnumerator setNewItemsOnLevel70Tablet()
    {
        // Started for tablet_m items; it waits 90 to 119 seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(90, 120));
        SetupItem();

        itemNew.GetComponent<ForBox>().imageSaleOff = (Sprite)Resources.Load("-70", typeof(Sprite));
        itemNew.GetComponent<ForBox>().saleOff = 70;
        itemNew.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = Color.red;
        itemNew.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial = levelController.mat70;
    }

    /// <summary>
    /// Picks the discount band for a replacement of a bought item and starts the matching delayed
    /// coroutine. pers30 and pers50 set the widths of the first two bands. pers70 is passed in but
    /// not read here.
    /// </summary>
    public void setNewItemsOnLevel(GameObject item, float pers30, float pers50, float pers70)
    {
        // Kept in the name field of this class, not the object's name; the 70 percent branch
        // below compares against it.
        name = item.GetComponent<ForBox>().boxImage.name;
        // Random.Range with int bounds excludes the upper bound, so roll is 0 to 99.
        int roll = UnityEngine.Random.Range(0, 100);
        // The weighted roll applies only when scene minus CountShops equals 2; in every other case
        // the replacement is always 30 percent off.
        if (scene - PlayerPrefs.GetInt("CountShops") == 2)
        {
            // The roll falls in the 30 band when roll is at most pers30 (bounds included) and in the
            // 50 band when it is strictly between pers30 and pers30 + pers50. For example, with
            // pers30 = 50 and pers50 = 30, 0 to 50 gives 30 percent and 51 to 79 gives 50 percent.
            if (roll >= 0 & roll <= pers30)
            {
                StartCoroutine("setNewItemsOnLevel30");
            }
            else if (roll > pers30 & roll < pers30 + pers50)
            {
                StartCoroutine("setNewItemsOnLevel50");
            }
            else if ((int)(roll * PlayerPrefs.GetFloat("HeroLucky")) >= pers30 + pers50)
            {
                // Reached when the roll, scaled by HeroLucky and truncated, is at least pers30 +
                // pers50. HeroLucky reads as 0 when the key was never set. Then no roll above the
                // first two bands passes, and no replacement starts. For example, with pers30 50,
                // pers50 30 and HeroLucky 0.9, a roll of 85 gives 76, which is below 80, so
                // nothing spawns. A HeroLucky of 1 or more lets every roll from 80 to 99 through.
                if (name == "multicooker_m")
                {
                    StartCoroutine("setNewItemsOnLevel70");
                }
                else if (name == "tablet_m")
                {
                    StartCoroutine("setNewItemsOnLevel70Tablet");
                }
                else
                {
                    StartCoroutine("setNewItemsOnLevel70MultiCooc");
                }
            }
        }
        else
        {
            // Every other scene offset always gets a 30 percent replacement, with no roll
            // involved.
            StartCoroutine("setNewItemsOnLevel30");
        }
    }
}
