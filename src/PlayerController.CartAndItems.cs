/*
 * Handles the player's cart and shop actions: taking a cart into the hands, dropping picked-up
 * items into free slots of that cart by size, listing sale offers in a scroll view from
 * PlayerPrefs, toggling the items shop, routing the menu button and paying out mission rewards.
 * CartTake sets isCart and parents the cart to aim, and ItemTake needs both before it can place
 * anything. ItemTake takes the item out of the shared item field by setting it to null on success.
 * The 0.111 per mass unit scale on rainbowFull is shared by both methods. Several coroutines act
 * as timed gates, clearing a flag and setting it again after a delay so voice lines or attacks
 * cannot repeat at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using UnityEngine.SceneManagement;
using System.Collections;
using System;
using System.Linq;
using UnityEngine.AI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;


public partial class PlayerController : MonoBehaviour, AppodealAds.Unity.Common.IRewardedVideoAdListener
{
    /// <summary>
    /// Delays the zombie attack permission by one second after the coroutine starts; until then
    /// isAttackAsZombieByTime keeps whatever value it had.
    /// </summary>
    IEnumerator SetAttackTrue()
    {
        yield return new WaitForSeconds(1f);
        isAttackAsZombieByTime = true;
    }

    /// <summary>
    /// Leaves the stored AutoAim preference at "no" for 0.2 s and then always ends on "yes",
    /// whatever the value was before the call.
    /// </summary>
    IEnumerator SetUnsetAutoAim()
    {
        PlayerPrefs.SetString("AutoAim", "no");
        yield return new WaitForSeconds(0.2f);
        PlayerPrefs.SetString("AutoAim", "yes");
    }

    /// <summary>
    /// Cooldown gate: isNeedAmmo stays false for 2 s so callers that check it cannot replay the
    /// line sooner. Random.Range with ints excludes the upper bound, so every index of needAmmo can
    /// be picked, but the list must not be empty when genderMan is true.
    /// </summary>
    IEnumerator NeedAmmo()
    {
        isNeedAmmo = false;

        if (genderMan)
        {
            InstMusic(needAmmo[UnityEngine.Random.Range(0, needAmmo.Count)]);
        }
        
        yield return new WaitForSeconds(2f);
        isNeedAmmo = true;
    }

    /// <summary>
    /// Same gate as NeedAmmo for isNeedAmmo2, with a shorter 0.5 s wait and a single fixed clip.
    /// </summary>
    IEnumerator AmmoNull()
    {
        isNeedAmmo2 = false;

        if (genderMan)
        {
            InstMusic(needAmmo2);
        }        
        yield return new WaitForSeconds(0.5f);
        isNeedAmmo2 = true;
    }

    /// <summary>
    /// Every path first closes open windows and plays the click, then picks one screen. If
    /// countToZombie is 10 or more, the zombie offer opens. Otherwise a zombie player goes to
    /// IamNoZombie, and a living player goes to one of two exit dialogs chosen by health.
    /// </summary>
    public void GetMenu()
    {
        CloseWindows();

        InstMusic(buttonClick);

        // Example: countToZombie 9 with health 0 on a non-zombie reaches isExitGameDie;
        // countToZombie 10 opens WillBeZombieOpen whatever the other values are.
        if(countToZombie < 10)
        {
            if (isZombie == false)
            {
                
                if (health <= 0)
                {
                    isExitGameDie();
                }
                else
                {
                    isExitGame();
                }
            }
            else
            {
                IamNoZombie();
            }
        }
        else
        {
            WillBeZombieOpen();
        }     
    }

    /// <summary>
    /// Builds one sale entry in the scroll list. The number argument is appended to the PlayerPrefs
    /// keys Name, Sell, SaleOff, SaleImage and Date, so those keys must already exist for that
    /// suffix. The text and image slots are fixed child indices of the itemForSale prefab.
    /// </summary>
    public void AddItems(string number)
    {
        GameObject itemForSaleInScroll = Instantiate(itemForSale, transform.position, Quaternion.Euler(0, 0, 90));
        itemForSaleInScroll.transform.parent = scroll.transform;
        // The count already includes the new entry, because it was parented on the line before.
        // The first entry sits at y -120, the second at -345 and the third at -570, a step of 225
        // per entry.
        int children = scroll.transform.childCount;
        if (children == 1)
        {
            itemForSaleInScroll.GetComponent<RectTransform>().localPosition = new Vector3(320f, -120f * children, 0);
        }
        else
        {
            itemForSaleInScroll.GetComponent<RectTransform>().localPosition = new Vector3(320f, -120f - 225f * (children - 1), 0);
        }
        // Setting transform.parent keeps the world transform, which can leave an odd local scale
        // under the canvas scroll, so the scale is reset to 1.
        itemForSaleInScroll.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        // Resources.Load returns null when no asset has that path, and the as-cast gives null for
        // a non-sprite; either way the image ends up with no sprite.
        itemForSaleInScroll.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load(PlayerPrefs.GetString("Name" + number), typeof(Sprite)) as Sprite;
        // The full price goes to child 2 here and again to child 8 below.
        itemForSaleInScroll.transform.GetChild(2).GetComponent<Text>().text = PlayerPrefs.GetInt("Sell" + number).ToString();
        // Discounted price = Sell / 100 * (100 - SaleOff). Sell 250 with SaleOff 30 gives 2.5 * 70
        // = 175. A result with a fraction, such as Sell 99 with SaleOff 30 giving 69.3, is rounded
        // to 69, the whole money paid at the till.
        itemForSaleInScroll.transform.GetChild(1).GetComponent<Text>().text = Mathf.RoundToInt((PlayerPrefs.GetInt("Sell" + number) / 100f) * (100 - PlayerPrefs.GetInt("SaleOff" + number))).ToString();
        itemForSaleInScroll.transform.GetChild(3).GetComponent<Image>().sprite = Resources.Load(PlayerPrefs.GetString("SaleImage" + number), typeof(Sprite)) as Sprite;
        itemForSaleInScroll.transform.GetChild(6).GetComponent<Text>().text = PlayerPrefs.GetString("Date" + number);
        itemForSaleInScroll.transform.GetChild(8).GetComponent<Text>().text = PlayerPrefs.GetInt("Sell" + number).ToString();
        // The saving is parsed back out of the two texts set above, which both hold whole numbers.
        itemForSaleInScroll.transform.GetChild(5).GetComponent<Text>().text = (int.Parse(itemForSaleInScroll.transform.GetChild(2).GetComponent<Text>().text) - int.Parse(itemForSaleInScroll.transform.GetChild(1).GetComponent<Text>().text)).ToString();
        // The content height grows by 230 per entry, slightly more than the 225 spacing; three
        // entries give a height of 690 so the last one can scroll into view.
        scroll.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 230 * scroll.transform.childCount);
    }

    /// <summary>
    /// Toggles the items shop panel, and on a first game also clears the blinking item counter.
    /// </summary>
    public void SetItems()
    {
        // Any FirstGame value other than "no", including a key that was never set, counts as a
        // first game here.
        if(PlayerPrefs.GetString("FirstGame") != "no")
        {
            itemsCountBlack.SetActive(false);
            itemsCount.GetComponent<changeSprite>().enabled = false;
            itemsShop.transform.GetChild(0).gameObject.SetActive(true);
        }

        // Opening closes every other window first so that only the shop is shown. It also hides
        // the showItems panel through ShowUnshowItems and switches the counter to its light
        // sprite.
        if (itemsShop.activeSelf == false)
        {
            CloseWindows();
            itemsShop.SetActive(true);
            if (showItems.activeSelf == true)
            {
                ShowUnshowItems();
            }
            // StopCoroutine with a string stops only coroutines that were started by the same name
            // string.
            StopCoroutine("SetCountItems");
            itemsCount.GetComponent<Image>().sprite = itemsCountLight_sprite;
            shopingList.transform.GetChild(3).gameObject.SetActive(true);
        }
        else
        {
            // Closing restores the normal counter sprite and does not call CloseWindows.
            itemsShop.SetActive(false);
            StopCoroutine("SetCountItems");
            itemsCount.GetComponent<Image>().sprite = itemsCount_sprite;
        }
    }

	/// <summary>
	/// Takes the cart into the hands only while the player is alive and the cart has no parent, so
	/// a cart already held is not taken again.
	/// </summary>
	public void CartTake()
	{
        if (isDie == false && cart.transform.parent == null)
        {
            forRainbow.GetComponent<Button>().interactable = true;
            StartCoroutine("EndShootAfterUp");
            animator.SetBool("isCart", true);
			isCart = true;

			// Only the first active weapon is handled, because of the break. The fire animation
			// flags of that weapon are cleared, and its renderers are swapped for those of
			// weapons[0]. The index i is used both on weapons and on transform.GetChild(i), so the
			// weapons list must follow the child order.
			for (int i = 0; i < weapons.Count; i++)
			{
				if (weapons[i].activeSelf == true)
				{
                    animator.SetBool(transform.GetChild(i).GetComponent<Shooting>().animNameProc, false);
                    animator.ResetTrigger(transform.GetChild(i).GetComponent<Shooting>().animNameStart);
					weapons[i].GetComponent<MeshRenderer>().enabled = false;
					weapons[i].GetComponent<LineRenderer>().enabled = false;
					weapons[0].GetComponent<MeshRenderer>().enabled = true;
					weapons[0].GetComponent<LineRenderer>().enabled = false;
					if(PlayerPrefs.GetString("Silencer") == "yes")
					{
						if (weapons[i].transform.GetChild(1).GetComponent<MeshRenderer>())
						{
							weapons[i].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;
						}
						weapons[0].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = true;
					}
					break;
				}
			}

            // Carts whose name starts with "Big" get their own hand offset. Substring(0, 3) throws
            // on names shorter than three characters.
            if (cart.name.Substring(0, 3) == "Big")
            {
                aim.localPosition = cartPosirionInArmBig;
            }
            else
            {
                aim.localPosition = cartPositionInArm;
            }

            // The cart is parented only after aim has been moved, so the local position and
            // rotation below are relative to the new hand offset.
            cart.transform.parent = aim;
            
			// Making the body kinematic stops physics from moving the cart while it is carried.
			cart.GetComponent<Rigidbody>().useGravity = true;
			cart.GetComponent<Rigidbody>().isKinematic = true;
			cart.GetComponent<Rigidbody>().freezeRotation = true;
            cart.transform.localPosition = new Vector3(0f, 2.7f, 0);
            cart.transform.localEulerAngles = new Vector3(270f, 270f, 0);
            buttonTake.SetActive(false);
            // The bar fills 0.111 per unit of capacity already used. Example: startMass 9 with
            // maxMass 6 left gives 3 * 0.111 = 0.333. ItemTake adds fill on the same scale.
            rainbowFull.GetComponent<Image>().fillAmount = 0.111f * (cart.GetComponent<ForCartMass>().startMass - cart.GetComponent<ForCartMass>().maxMass);
          
            // When the guide arrow points at this cart, it moves on: to the box if nothing has
            // been loaded yet, otherwise to the cash desk target isCass. The box's last child
            // particle starts and the cart's aura stops.
            if (arrow.isCart && aim.GetChild(0).gameObject == arrow.cart.gameObject)
            {
                arrow.isCart = false;
                if (aim.GetChild(0).GetComponent<ForCartMass>().getUpedItems.Count == 0)
                {
                    arrow.isBox = true;
                }
                else
                {
                    arrow.isCass = true;
                }
                arrow.box.transform.GetChild(arrow.box.transform.childCount - 1).gameObject.GetComponent<ParticleSystem>().Play();
                cart.GetComponent<ForCart>().aura.GetComponent<ParticleSystem>().Stop();
            }

            InstMusic(takeCart);

            // The weapon HUD is reset to weapon 0. With two weapons both neighbours show weapon 1.
            // With three, the previous slot shows weapon 2 and the next slot shows weapon 1, the
            // two neighbours of index 0 in a ring. Other counts leave the neighbour sprites and
            // active weapons unchanged.
            weaponSprite.GetComponent<Image>().sprite = transform.GetChild(0).GetComponent<Shooting>().weaponSprite;
            if (weapons.Count == 2)
			{
				prevWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = transform.GetChild(1).GetComponent<Shooting>().weaponSprite;
				nextWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = transform.GetChild(1).GetComponent<Shooting>().weaponSpriteNext;
				prevWeaponSprite.transform.GetComponent<Image>().sprite = transform.GetChild(1).GetComponent<Shooting>().weaponSprite;
				nextWeaponSprite.transform.GetComponent<Image>().sprite = transform.GetChild(1).GetComponent<Shooting>().weaponSpriteNext;
				
				weapons[0].SetActive(true);
				weapons[1].SetActive(false);
				
				transform.GetChild(0).gameObject.SetActive(true);
				transform.GetChild(1).gameObject.SetActive(false);
				ammo.GetComponent<Image>().sprite = transform.GetChild(0).GetComponent<Shooting>().ammo;
			}
			else if (weapons.Count == 3)
			{
				prevWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = transform.GetChild(2).GetComponent<Shooting>().weaponSprite;
				nextWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = transform.GetChild(1).GetComponent<Shooting>().weaponSpriteNext;
				prevWeaponSprite.transform.GetComponent<Image>().sprite = transform.GetChild(2).GetComponent<Shooting>().weaponSprite;
				nextWeaponSprite.transform.GetComponent<Image>().sprite = transform.GetChild(1).GetComponent<Shooting>().weaponSpriteNext;
				
				weapons[0].SetActive(true);
				weapons[1].SetActive(false);
				weapons[2].SetActive(false);
				
				transform.GetChild(0).gameObject.SetActive(true);
				transform.GetChild(1).gameObject.SetActive(false);
				transform.GetChild(2).gameObject.SetActive(false);
				ammo.GetComponent<Image>().sprite = transform.GetChild(0).GetComponent<Shooting>().ammo;
			}
			
			// The red reload indicator is shown as full for the carried state.
			reloadImageRed.fillAmount = 1f;
        }



    }

	/// <summary>
	/// Capacity is spent before a free slot is looked for. If every slot of the matching size is
	/// already shown, the item stays in the world and its mass is given back.
	/// </summary>
	public void ItemTake()
	{
        // The checks rank items as 1 = very small, 2 = small, 2 with a tv, cooking hob or
        // playstation image = medium, 4 = very big, 6 = big. Any other mass is never placed and
        // its capacity is given back.
        if (isCart && cart.GetComponent<ForCartMass>().maxMass >= item.GetComponent<ForBox>().massBox)
        {
            // The capacity is taken before the item's null check on the next line, so the refund
            // at the end must give it back when no slot is found.
            cart.GetComponent<ForCartMass>().maxMass -= item.GetComponent<ForBox>().massBox;
            if (item != null && item.GetComponent<ForBox>())
            {
                if (item.GetComponent<ForBox>().massBox == 1)
                {
                    // The first slot whose renderer is off is free. Turning its renderer on marks
                    // it as taken, which is how later calls skip it.
                    for (int i = 0; i < cart.GetComponent<ForCartMass>().verySmallItemsInCart.Count; i++)
                    {
                        if (cart.GetComponent<ForCartMass>().verySmallItemsInCart[i].GetComponent<MeshRenderer>().enabled == false)
                        {
                            cart.GetComponent<ForCartMass>().verySmallItemsInCart[i].GetComponent<MeshRenderer>().enabled = true;

                            item.transform.position = (cart.GetComponent<ForCartMass>().verySmallItemsInCart[i].transform.position);
                            item.transform.rotation = (cart.GetComponent<ForCartMass>().verySmallItemsInCart[i].transform.rotation);
                            item.transform.parent = cart.GetComponent<ForCartMass>().verySmallItemsInCart[i].transform;
                            // A particle start size of 0 makes newly emitted particles invisible
                            // for the carried item.
                            item.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0;
                            
                            cart.GetComponent<ForCartMass>().getUpedItems.Add(item);
                            // Only an exact saleOff of 70 marks the cart as important and plays a
                            // happy voice line.
                            if (item.GetComponent<ForBox>().saleOff == 70f)
                            {
                                if (genderMan)
                                {
                                    InstMusic(happyItem[UnityEngine.Random.Range(0, happyItem.Count)]);
                                }
                                
                                cart.GetComponent<ForCartMass>().isImportant = true;
                            }

                            if(item.tag == "Box")
                            {
                                item.tag = "Item";
                            }
                            // With its NavMeshObstacle off, the item stops carving or blocking
                            // navmesh agents once it rides in the cart.
                            item.GetComponent<NavMeshObstacle>().enabled = false;
                            // Clearing item tells the refund check below that placement succeeded,
                            // and it also means a second call does nothing until a new item is
                            // set.
                            item = null;
                            buttonTakeItem.SetActive(false);
                            noCart.SetActive(false);
                            rainbowFull.GetComponent<Image>().fillAmount = rainbowFull.GetComponent<Image>().fillAmount + 0.111f;

                            // Random.Range(0, 3) picks index 0, 1 or 2, so takingItem needs at
                            // least three clips.
                            InstMusic(takingItem[UnityEngine.Random.Range(0, 3)]);

                            break;
                        }
                    }
                }
                else if (item.GetComponent<ForBox>().massBox == 2 && item.GetComponent<ForBox>().boxImage.name != "tv_m" && item.GetComponent<ForBox>().boxImage.name != "cookinghobs_m" && item.GetComponent<ForBox>().boxImage.name != "playstation_m")
                {
                    for (int i = 0; i < cart.GetComponent<ForCartMass>().smallItemsInCart.Count; i++)
                    {
                        if (cart.GetComponent<ForCartMass>().smallItemsInCart[i].GetComponent<MeshRenderer>().enabled == false)
                        {
                            cart.GetComponent<ForCartMass>().smallItemsInCart[i].GetComponent<MeshRenderer>().enabled = true;

                            item.transform.position = (cart.GetComponent<ForCartMass>().smallItemsInCart[i].transform.position);
                            item.transform.rotation = (cart.GetComponent<ForCartMass>().smallItemsInCart[i].transform.rotation);
                            item.transform.parent = cart.GetComponent<ForCartMass>().smallItemsInCart[i].transform;
                            item.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0;

                            cart.GetComponent<ForCartMass>().getUpedItems.Add(item);
                            if (item.GetComponent<ForBox>().saleOff == 70f)
                            {
                                if (genderMan)
                                {
                                    InstMusic(happyItem[UnityEngine.Random.Range(0, happyItem.Count)]);
                                }
                                    
                                cart.GetComponent<ForCartMass>().isImportant = true;
                            }

                            if (item.tag == "Box")
                            {
                                item.tag = "Item";
                            }
                            item.GetComponent<NavMeshObstacle>().enabled = false;
                            item = null;
                            buttonTakeItem.SetActive(false);
                            noCart.SetActive(false);
                            // Small and medium items each add 0.222, two capacity units on the
                            // 0.111 scale.
                            rainbowFull.GetComponent<Image>().fillAmount = rainbowFull.GetComponent<Image>().fillAmount + 0.222f;

                            InstMusic(takingItem[UnityEngine.Random.Range(0, 3)]);

                            break;
                        }
                    }
                }
                else if (item.GetComponent<ForBox>().massBox == 2 && (item.GetComponent<ForBox>().boxImage.name == "tv_m" || item.GetComponent<ForBox>().boxImage.name == "cookinghobs_m" || item.GetComponent<ForBox>().boxImage.name == "playstation_m"))
                {
                    for (int i = 0; i < cart.GetComponent<ForCartMass>().mediumItemsInCart.Count; i++)
                    {
                        if (cart.GetComponent<ForCartMass>().mediumItemsInCart[i].GetComponent<MeshRenderer>().enabled == false)
                        {
                            cart.GetComponent<ForCartMass>().mediumItemsInCart[i].GetComponent<MeshRenderer>().enabled = true;

                            item.transform.position = (cart.GetComponent<ForCartMass>().mediumItemsInCart[i].transform.position);
                            item.transform.rotation = (cart.GetComponent<ForCartMass>().mediumItemsInCart[i].transform.rotation);
                            item.transform.parent = cart.GetComponent<ForCartMass>().mediumItemsInCart[i].transform;
                            item.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0;

                            cart.GetComponent<ForCartMass>().getUpedItems.Add(item);
                            if (item.GetComponent<ForBox>().saleOff == 70f)
                            {
                                if (genderMan)
                                {
                                    InstMusic(happyItem[UnityEngine.Random.Range(0, happyItem.Count)]);
                                    
                                }
                                
                                cart.GetComponent<ForCartMass>().isImportant = true;
                            }

                            if (item.tag == "Box")
                            {
                                item.tag = "Item";
                            }
                            item.GetComponent<NavMeshObstacle>().enabled = false;
                            item = null;
                            buttonTakeItem.SetActive(false);
                            noCart.SetActive(false);
                            rainbowFull.GetComponent<Image>().fillAmount = rainbowFull.GetComponent<Image>().fillAmount + 0.222f;

                            InstMusic(takingItem[UnityEngine.Random.Range(0, 3)]);

                            break;
                        }
                    }
                }
                else if (item.GetComponent<ForBox>().massBox == 6)
                {
                    for (int i = 0; i < cart.GetComponent<ForCartMass>().bigItemsInCart.Count; i++)
                    {
                        if (cart.GetComponent<ForCartMass>().bigItemsInCart[i].GetComponent<MeshRenderer>().enabled == false)
                        {
                            cart.GetComponent<ForCartMass>().bigItemsInCart[i].GetComponent<MeshRenderer>().enabled = true;

                            item.transform.position = (cart.GetComponent<ForCartMass>().bigItemsInCart[i].transform.position);
                            item.transform.rotation = (cart.GetComponent<ForCartMass>().bigItemsInCart[i].transform.rotation);
                            item.transform.parent = cart.GetComponent<ForCartMass>().bigItemsInCart[i].transform;
                            item.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0;

                            cart.GetComponent<ForCartMass>().getUpedItems.Add(item);
                            if (item.GetComponent<ForBox>().saleOff == 70f)
                            {
                                if (genderMan)
                                {
                                    InstMusic(happyItem[UnityEngine.Random.Range(0, happyItem.Count)]);
                                }
                                    
                                cart.GetComponent<ForCartMass>().isImportant = true;
                            }

                            if (item.tag == "Box")
                            {
                                item.tag = "Item";
                            }

                            // During a first game, loading the box the arrow points at hides that
                            // box's last child and moves the arrow to the cash desk target isCass.
                            if (PlayerPrefs.GetString("FirstGame") != "no" && arrow.isBox && item.gameObject == arrow.box.gameObject)
                            {
                                item.transform.GetChild(item.transform.childCount - 1).gameObject.SetActive(false);
                                arrow.isBox = false;
                                arrow.isCass = true;
                            }

                            item.GetComponent<NavMeshObstacle>().enabled = false;
                            item = null;
                            buttonTakeItem.SetActive(false);
                            noCart.SetActive(false);
                            // A big item adds 0.666, six units on the 0.111 scale.
                            rainbowFull.GetComponent<Image>().fillAmount = rainbowFull.GetComponent<Image>().fillAmount + 0.666f;

                            InstMusic(takingItem[UnityEngine.Random.Range(0, 3)]);
                            
                            break;
                        }
                    }
                }
                else if (item.GetComponent<ForBox>().massBox == 4)
                {
                    for (int i = 0; i < cart.GetComponent<ForCartMass>().veryBigItemsInCart.Count; i++)
                    {
                        if (cart.GetComponent<ForCartMass>().veryBigItemsInCart[i].GetComponent<MeshRenderer>().enabled == false)
                        {
                            cart.GetComponent<ForCartMass>().veryBigItemsInCart[i].GetComponent<MeshRenderer>().enabled = true;

                            item.transform.position = (cart.GetComponent<ForCartMass>().veryBigItemsInCart[i].transform.position);
                            item.transform.rotation = (cart.GetComponent<ForCartMass>().veryBigItemsInCart[i].transform.rotation);
                            item.transform.parent = cart.GetComponent<ForCartMass>().veryBigItemsInCart[i].transform;
                            item.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0;

                            cart.GetComponent<ForCartMass>().getUpedItems.Add(item);
                            if (item.GetComponent<ForBox>().saleOff == 70f)
                            {
                                if (genderMan)
                                {
                                    InstMusic(happyItem[UnityEngine.Random.Range(0, happyItem.Count)]);
                                }
                                    
                                cart.GetComponent<ForCartMass>().isImportant = true;
                            }

                            if (item.tag == "Box")
                            {
                                item.tag = "Item";
                            }

                            item.GetComponent<NavMeshObstacle>().enabled = false;
                            item = null;
                            buttonTakeItem.SetActive(false);
                            noCart.SetActive(false);

                            // A very big item adds 0.444, four units.
                            rainbowFull.GetComponent<Image>().fillAmount = rainbowFull.GetComponent<Image>().fillAmount + 0.444f;

                            InstMusic(takingItem[UnityEngine.Random.Range(0, 3)]);

                            break;
                        }
                    }
                }
                // Example: maxMass 5 with an item of mass 4 drops to 1; if every very big slot is
                // already shown, item is still set and maxMass goes back to 5.
                if (item != null)
                {
                    cart.GetComponent<ForCartMass>().maxMass += item.GetComponent<ForBox>().massBox;
                }
                // The item list is refreshed whether or not the item was placed.
                ShowItems();
            }
        }
    }

    /// <summary>
    /// After one second, the coroutine pays the reward into both the total Money and the LevelMoney
    /// counter, saves, and shows a green "+amount".
    /// </summary>
    IEnumerator CompleteMission(int missionMoney)
    {
        yield return new WaitForSeconds(1f);
        task_button.GetComponent<changeSprite>().enabled = true;
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + missionMoney);
        PlayerPrefs.SetInt("LevelMoney", PlayerPrefs.GetInt("LevelMoney") + missionMoney);
        PlayerPrefs.Save();
        money.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Money").ToString();
        minusMoney.GetComponentInChildren<Text>().color = Color.green;
        minusMoney.GetComponentInChildren<Text>().text = "+" + missionMoney.ToString();
        InstMusic(newShop_music);
        // Reaching 1000 resets LevelMoney to 0 and drops any excess. Example: 950 + 100 = 1050
        // becomes 0, not 50, and WomanWithBomb is called.
        if (PlayerPrefs.GetInt("LevelMoney") >= 1000)
        {
            PlayerPrefs.SetInt("LevelMoney", 0);
            WomanWithBomb();
        }
    }

    /// <summary>
    /// Shows a pooled "mission complete" label above the player after the same one second delay
    /// used by CompleteMission.
    /// </summary>
    IEnumerator CompleteMission2(int numberMission)
    {
        yield return new WaitForSeconds(1f);
        // The player's position is turned into viewport coordinates (0 to 1), raised by 0.2 of the
        // screen height, then turned into screen pixels for the canvas label.
        float _rangeX = cam.WorldToViewportPoint(transform.position).x;
        float _rangeY = cam.WorldToViewportPoint(transform.position).y;

        GameObject plus = GameObjectPool.Spawn(missionCompleteMoney, transform.position, Quaternion.Euler(0, 0, 0));

        plus.transform.SetParent(canvas.transform);
        plus.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        plus.GetComponent<RectTransform>().position = cam.ViewportToScreenPoint(new Vector3(_rangeX, _rangeY+0.2f, 0));
        // The Russian text is used only when the system language is Russian; every other language
        // gets English.
        if(Application.systemLanguage.ToString() != "Russian")
        {
            plus.GetComponent<Text>().text = "Mission " + numberMission.ToString() + " complete";
        }
        else if (Application.systemLanguage.ToString() == "Russian")
        {
            plus.GetComponent<Text>().text = "Миссия " + numberMission.ToString() + " завершена";
        }
    }

    /// <summary>
    /// Both coroutines are started by name string, which passes a single argument each. They also
    /// wait the same second, so the money and the label appear together.
    /// </summary>
    public void MissionComplete(int missionMoney, int numberMission)
    {
        StartCoroutine("CompleteMission", missionMoney);
        StartCoroutine("CompleteMission2", numberMission);
        
    }

}
