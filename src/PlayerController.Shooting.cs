/*
 * Handles the player's weapons: SetWeapons builds the weapons list from saved loadout prefs and
 * removes unchosen weapon children, StartShoot and EndShoot toggle the firing state, and the
 * EndShooting coroutine clears that state later. Several methods find the active weapon by
 * scanning weapons for the first activeSelf entry, then read its Shooting component through
 * transform.GetChild at the same index, so list order and child order are expected to line up.
 * StartShoot can cancel a pending EndShooting by name because EndShoot starts it by name. In
 * zombie mode the weapons are bypassed and the attackAsZombie animator flag is driven instead.
 * Small handlers for dropping the cart and closing the exit dialogs finish the file.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public partial class PlayerController : MonoBehaviour, IRewardedVideoAdListener
{
    /// <summary>
    /// Spawns the bomb-carrying woman at the level's start spawn point and switches on the model
    /// child and the weapon that match the current scene. shopNumber is scene minus 2, so scene 3
    /// enables child 1 and weapons[1]; scene must be at least 2 and within both ranges.
    /// </summary>
    public void WomanWithBomb()
    {
        GameObject woman = Instantiate(womanWithBomb, levelController.startSpawnPoint.transform.position, levelController.startSpawnPoint.transform.rotation);

        int shopNumber = scene - 2;
        woman.transform.GetChild(shopNumber).gameObject.SetActive(true);
        woman.GetComponent<BasePersonController>().weapons[shopNumber].gameObject.SetActive(true);
    }

    /// <summary>
    /// Waits two seconds, then swaps the item counter's image to itemsCount_sprite.
    /// </summary>
    IEnumerator SetCountItems()
    {
        yield return new WaitForSeconds(2f);

        itemsCount.GetComponent<Image>().sprite = itemsCount_sprite;
    }

    /// <summary>
    /// Walks allWeapons by index and treats transform.GetChild(i) as that weapon's object, so the
    /// children must be in the same order as allWeapons. Index 0 is always kept, and firstWeapon
    /// and secondWeapon pick the other kept slots; a slot value of 0 means no extra weapon. Every
    /// other child is destroyed at the end of its iteration. Unity delays Destroy until after the
    /// current update, so later GetChild(i) calls in this loop still see the full child list.
    /// </summary>
    public void SetWeapons()
    {
        for (int i = 0; i < allWeapons.Count; i++)
        {
            // Index 0 always takes this branch, and index 12 takes it when either saved slot
            // string is "Two". The magazine is scaled by the WeaponStore pref, and the total is
            // 1000 rounds. For example, a 20-round magazine with WeaponStore 1.5 becomes 30,
            // leaving allAmmo 970 and curAmmo 30.
            if (i == 0 || (i == 12 && (PlayerPrefs.GetString("firstWeapon") == "Two" || PlayerPrefs.GetString("secondWeapon") == "Two")))
            {
                weapons.Add(allWeapons[i]);
                transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon = 
                    Mathf.RoundToInt(transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon * PlayerPrefs.GetFloat("WeaponStore")); 
                transform.GetChild(i).GetComponent<Shooting>().allAmmo = 1000 - transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon;
                transform.GetChild(i).GetComponent<Shooting>().curAmmo = transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon;
            }

            // Index 12 is not added to the list here; the branch above adds it when either slot
            // string is "Two".
            if (i == firstWeapon && i != 0)
            {
                if (i != 12)
                {
                    weapons.Add(allWeapons[i]);
                }

                // FlashPointLauncher keeps its unscaled magazine size; every other weapon's
                // magazine is multiplied by WeaponStore and rounded.
                if (transform.GetChild(i).name != "FlashPointLauncher")
                {
                    transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon = 
                        Mathf.RoundToInt(transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon * PlayerPrefs.GetFloat("WeaponStore"));
                }

                // The saved round count fills the magazine first and overflows into reserve. With
                // a 30-round magazine, 45 saved gives curAmmo 30 and allAmmo 15, while 20 saved
                // gives curAmmo 20 and allAmmo 0. A count of zero or less, which is also what
                // PlayerPrefs returns for a missing key, empties the weapon, including its
                // magazine size.
                if (PlayerPrefs.GetInt("firstWeaponBulletsCount") > 0)
                {
                    if (PlayerPrefs.GetInt("firstWeaponBulletsCount") > transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon)
                    {
                        transform.GetChild(i).GetComponent<Shooting>().allAmmo = PlayerPrefs.GetInt("firstWeaponBulletsCount") - 
                            transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon;
                        transform.GetChild(i).GetComponent<Shooting>().curAmmo = transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon;
                    }
                    else
                    {
                        transform.GetChild(i).GetComponent<Shooting>().allAmmo = 0;
                        transform.GetChild(i).GetComponent<Shooting>().curAmmo = PlayerPrefs.GetInt("firstWeaponBulletsCount");
                    }
                }
                else
                {
                    transform.GetChild(i).GetComponent<Shooting>().allAmmo = 0;
                    transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon = 0;
                    transform.GetChild(i).GetComponent<Shooting>().curAmmo = 0;
                }

                // The first weapon's icon goes in the prev slot when its index is above a real
                // second weapon, otherwise in the next slot. With no second weapon (0), it fills
                // both slots.
                if (firstWeapon > secondWeapon && secondWeapon != 0)
                {
                    prevWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = transform.GetChild(i).GetComponent<Shooting>().weaponSprite;
                }
                else
                {
                    nextWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = transform.GetChild(i).GetComponent<Shooting>().weaponSpriteNext;

                    if (secondWeapon == 0)
                    {
                        prevWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = transform.GetChild(i).GetComponent<Shooting>().weaponSprite;
                    }
                }
            }

            // Mirrors the first-slot branch using the secondWeapon keys, so each saved slot
            // restores its own round count.
            if (i == secondWeapon && i != 0)
            {
                if (i != 12)
                {
                    weapons.Add(allWeapons[i]);
                }

                if (transform.GetChild(i).name != "FlashPointLauncher")
                {
                    transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon = 
                        Mathf.RoundToInt(transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon * PlayerPrefs.GetFloat("WeaponStore"));
                }

                if (PlayerPrefs.GetInt("secondWeaponBulletsCount") > 0)
                {
                    if (PlayerPrefs.GetInt("secondWeaponBulletsCount") > transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon)
                    {
                        transform.GetChild(i).GetComponent<Shooting>().allAmmo = PlayerPrefs.GetInt("secondWeaponBulletsCount") - 
                            transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon;
                        transform.GetChild(i).GetComponent<Shooting>().curAmmo = transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon;
                    }
                    else
                    {
                        transform.GetChild(i).GetComponent<Shooting>().allAmmo = 0;
                        transform.GetChild(i).GetComponent<Shooting>().curAmmo = PlayerPrefs.GetInt("secondWeaponBulletsCount");
                    }
                }
                else
                {
                    transform.GetChild(i).GetComponent<Shooting>().allAmmo = 0;
                    transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon = 0;
                    transform.GetChild(i).GetComponent<Shooting>().curAmmo = 0;
                }

                // Sprite placement is the reverse of the first-slot branch. With firstWeapon 5 and
                // secondWeapon 3, this weapon goes to next and the first goes to prev; with
                // secondWeapon higher, it goes to prev. When firstWeapon is 0, this weapon fills
                // both slots.
                if (firstWeapon > secondWeapon && secondWeapon != 0)
                {
                    nextWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = transform.GetChild(i).GetComponent<Shooting>().weaponSpriteNext;
                }
                else
                {
                    prevWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = transform.GetChild(i).GetComponent<Shooting>().weaponSprite;

                    if (firstWeapon == 0)
                    {
                        nextWeaponSprite.transform.GetChild(0).GetComponent<Image>().sprite = transform.GetChild(i).GetComponent<Shooting>().weaponSpriteNext;
                    }
                }
            }

            // Runs after the branches above, so in the "Two" case index 12 ends with a fixed
            // 30-round magazine and 970 in reserve. These replace the scaled values set at the top
            // of the loop.
            if (i == 12 && (PlayerPrefs.GetString("firstWeapon") == "Two" || PlayerPrefs.GetString("secondWeapon") == "Two"))
            {
                transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon = 30;
                transform.GetChild(i).GetComponent<Shooting>().allAmmo = 1000 - transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon;
                transform.GetChild(i).GetComponent<Shooting>().curAmmo = transform.GetChild(i).GetComponent<Shooting>().ammoInWeapon;
            }

            // Removes every weapon child that is neither the default at index 0 nor one of the two
            // saved slots.
            if (i != 0 && !(i == firstWeapon) && !(i == secondWeapon))
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// Switches to normal ammo. It cancels firing and any reload on the first active weapon, stops
    /// that weapon's audio, refills the reload indicator and turns the tracer white.
    /// </summary>
    public void SetNormAmmo()
    {
        isWeaponShoot = false;

        for (int i = 0; i < weapons.Count; i++)
        {
            if (weapons[i].activeSelf)
            {
                // Only the first active weapon is touched, and its Shooting is read from the child
                // at the same index it has in weapons.
                animator.SetBool(transform.GetChild(i).GetComponent<Shooting>().animNameProc, false);
                isWeaponShoot = false;
                // Stopping by name only cancels a Reload that was started through the string
                // overload of StartCoroutine.
                transform.GetChild(i).GetComponent<Shooting>().StopCoroutine("Reload");
                transform.GetChild(i).GetComponent<Shooting>().isReload = false;
                transform.GetChild(i).GetComponent<Shooting>().GetComponent<AudioSource>().Stop();
                reloadImageRed.fillAmount = 1f;
                break;
            }
        }
        
        traccer.color = Color.white;
        isNormAmmo = true;
        NormAmmo.SetActive(true);
    }

    /// <summary>
    /// Unloads the first active weapon that is not mid-reload by moving its magazine rounds back
    /// into reserve: curAmmo 12 and allAmmo 40 become 0 and 52. Only that one weapon is changed
    /// because of the break.
    /// </summary>
    public void ReloadWeapon()
    {
        for (int i = 0; i < weapons.Count; i++)
        {
            if (weapons[i].activeSelf && !transform.GetChild(i).GetComponent<Shooting>().isReload)
            {
                transform.GetChild(i).GetComponent<Shooting>().allAmmo += transform.GetChild(i).GetComponent<Shooting>().curAmmo;
                transform.GetChild(i).GetComponent<Shooting>().curAmmo = 0;
                break;
            }
        }
    }    
    
    /// <summary>
    /// Delayed reset after a short press. After 0.8 seconds it stops firing, drops the auto-aim
    /// target and returns the aim to its starting position.
    /// </summary>
    IEnumerator EndShooting()
    {
        yield return new WaitForSeconds(0.8f);

        isWeaponShoot = false;
        target = null;
        autoAim = false;
        SetAim();
        mainAim.transform.localPosition = startAimPosition;
    }

    /// <summary>
    /// Clears the firing flag one second after starting; aim state is left alone.
    /// </summary>
    IEnumerator EndShootingRifle()
    {
        yield return new WaitForSeconds(1f);
        isWeaponShoot = false;
    }

    /// <summary>
    /// Begins firing, or begins the melee attack when the player is a zombie.
    /// </summary>
    public void StartShoot()
    {
        if (!isZombie)
        {
            // A new press while still firing only cancels the pending end coroutines and keeps
            // isWeaponShoot true. The setup block below is then skipped and the weapon keeps
            // firing.
            if (isWeaponShoot)
            {
                StopCoroutine("EndShootAfterUp");
                StopCoroutine("EndShooting");
                isWeaponShoot = true;
            }

            handGunCopy.SetActive(false);

            // Shows the first active weapon's meshes and marks it as firing. M16 and Double get
            // extra child meshes, and child 1 is shown when the Silencer pref is "yes"; a Launcher
            // does not start firing while a cart is carried.
            if (!isWeaponShoot)
            {
                startShoot = true;

                for (int i = 0; i < weapons.Count; i++)
                {
                    if (weapons[i].activeSelf)
                    {
                        weapons[i].GetComponent<MeshRenderer>().enabled = true;

                        if (weapons[i].name == "M16")
                        {
                            weapons[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
                        }

                        if (weapons[i].name == "Double")
                        {
                            for (int j = 0; j < weapons[i].transform.childCount; j++)
                            {
                                if (weapons[i].transform.GetChild(j).GetComponent<MeshRenderer>())
                                {
                                    weapons[i].transform.GetChild(j).GetComponent<MeshRenderer>().enabled = true;
                                }
                            }
                        }

                        if (PlayerPrefs.GetString("Silencer") == "yes")
                        {
                            if (weapons[i].transform.GetChild(1).GetComponent<MeshRenderer>())
                            {
                                weapons[i].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = true;
                            }
                        }

                        if (!isCart || (isCart == true && weapons[i].name != "Launcher"))
                        {
                            isWeaponShoot = true;
                        }

                        break;
                    }
                }

                // While a cart is carried, firing with weapons[0] inactive and an active weapon
                // not named Uzi releases the cart held under aim. This is skipped when aim has no
                // child.
                for (int i = 0; i < weapons.Count; i++)
                {
                    if (weapons[i].activeSelf)
                    {
                        if (isCart == true && !weapons[0].gameObject.activeSelf && weapons[i].name != "Uzi")
                        {
                            if (aim.childCount > 0)
                            {
                                cart = aim.GetChild(0).gameObject;
                                isCart = false;
                                cart.GetComponent<ForCart>().enabled = true;
                                cart.GetComponent<ForCart>().DropCart();
                                rainbowFull.GetComponent<Image>().fillAmount = 0f;
                            }
                        }

                        break;
                    } 
                }
            }
        }
        else
        {
            // Zombie mode ignores the weapons entirely; both attack flags set here are cleared by
            // EndShoot.
            isWeaponShoot = false;
            animator.SetBool("attackAsZombie", true);
            isAttackAsZombie = true;
            isAttackAsZombieByTime = true;
        }
    }

    /// <summary>
    /// Releases the carried cart. It re-shows weapon meshes, plays the takeCart sound, clears the
    /// cart animation and state, hands the cart to its ForCart script and empties the rainbow bar.
    /// </summary>
    public void DropCart()
    {
        for (int i = 0; i < weapons.Count; i++)
        {
            if (weapons[i].activeSelf)
            {
                weapons[i].GetComponent<MeshRenderer>().enabled = true;

                if (weapons[i].name == "M16")
                {
                    weapons[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
                }
            }

            // This silencer check sits outside the activeSelf test, so it runs for every listed
            // weapon, not only the active one.
            if (PlayerPrefs.GetString("Silencer") == "yes")
            {
                if (weapons[i].transform.GetChild(1).GetComponent<MeshRenderer>())
                {
                    weapons[i].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = true;
                }
            }
        }

        handGunCopy.SetActive(false);

        InstMusic(takeCart);

        animator.SetBool("isCart", false);
        // Expects aim to hold the cart as its first child.
        cart = aim.GetChild(0).gameObject;
        isCart = false;
        cart.GetComponent<ForCart>().enabled = true;
        cart.GetComponent<ForCart>().DropCart();
        rainbowFull.GetComponent<Image>().fillAmount = 0f;

        // Turns off the cart's box detector and its sphere collider once the cart is dropped.
        cart.GetComponent<ForCartMass>().forGetOutBoxes.GetComponent<ForDetectBoxes>().enabled = false;
        cart.GetComponent<ForCartMass>().forGetOutBoxes.GetComponent<SphereCollider>().enabled = false;
    }

    /// <summary>
    /// Stops firing. A hold longer than 0.5 seconds resets the aim at once. A shorter tap starts
    /// EndShooting instead; for example, a 0.3-second tap stays aimed until 0.8 seconds after
    /// release.
    /// </summary>
    public void EndShoot()
    {
        if (!isZombie)
        {
            if (isWeaponShoot)
            {
                startShoot = false;

                for (int i = 0; i < weapons.Count; i++)
                {
                    if (weapons[i].activeSelf)
                    {
                        if (timeShooting > 0.5f)
                        {
                            isWeaponShoot = false;
                            target = null;
                            autoAim = false;
                            SetAim();
                            mainAim.transform.localPosition = startAimPosition;
                        }
                        else
                        {
                            StartCoroutine("EndShooting");
                        }

                        // Zeroing timeShooting makes the next press measure its own duration.
                        timeShooting = 0f;

                        break;
                    }
                }
            }
        }
        else
        {
            // On zombie release, the attack animation and both attack flags are cleared and the
            // aim is reset at once, with no delay.
            isWeaponShoot = false;
            animator.SetBool("attackAsZombie", false);
            target = null;
            autoAim = false;
            SetAim();
            mainAim.transform.localPosition = startAimPosition;
            isAttackAsZombie = false;
            isAttackAsZombieByTime = false;
        }
    }

    /// <summary>
    /// Cancels the exit prompt. It plays the click, re-shows every level arrow, closes the exit
    /// panel through CloseiTween and restores the home icon on the menu button.
    /// </summary>
    public void NoExitGame()
    {
        InstMusic(buttonClick);

        foreach(GameObject levelArrow in levelController.arrows)
        {
            levelArrow.SetActive(true);
        }

        CloseiTween(backgroundExit.gameObject);
            
        menuButton.GetComponent<Image>().sprite = home;
    }

    /// <summary>
    /// Plays the click sound and hides the exit prompt that is shown on death.
    /// </summary>
    public void NoExitGameDie()
    {
        InstMusic(buttonClick);
        backgroundExitDie.SetActive(false);
    }
}
