/*
 * Runs the player's per-frame logic as Unity's Update. It covers zombie health, fire damage, boss
 * and shop unlocks read from PlayerPrefs, cart UI and sounds, the zombie bite, the laser sight,
 * load-screen progress and auto-aim. Blocks share state through the class's fields, so later
 * checks in the same frame see what earlier blocks set. Many actions are one-shot: a bool field is
 * set or cleared before a coroutine is started by name, so the coroutine starts once rather than
 * every frame. Deferred requests such as restart, exit and free money arrive as flags, which are
 * cleared here before their handler runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MoreMountains.NiceVibrations;
using UnityEngine.Purchasing;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public partial class PlayerController : MonoBehaviour, IRewardedVideoAdListener
{
    private void Update()
    {
		if(isZombie)
		{
			// Eating stops when the brain is missing or inactive while the "eating" animator flag
			// is still set. Otherwise an active brain with regenFromBrain set restores health.
			if((brain == null || !brain.activeSelf) && animator.GetBool("eating") == true)
			{
				eating.SetActive(false);
				animator.SetBool("eating", false);
				regenFromBrain = false;
			}
			else if(brain != null && brain.activeSelf == true && regenFromBrain == true)
			{
				// Health rises by 10 per second whatever the frame rate, and the bar shows health
				// / allHealth. For example, 50 of 100 gives a half-filled image.
				health += Time.deltaTime * 10f;
				heroHealth.GetComponent<Image>().fillAmount = health / allHealth;
			}
			// Clearing isVoice before starting SetVoice means each raise of the flag starts the
			// coroutine once.
			if(isVoice)
			{
				isVoice = false;
				StartCoroutine("SetVoice");
			}
			if(regenFromBrain == true && isVoice == true)
			{
				isVoice = false;
				StartCoroutine("SetEating");
			}
        }
		else if (healthZombie.activeSelf == true && !isEatOneTime)
        {
			// A living player starts EatOnes on the first frame healthZombie is active, and
			// isEatOneTime blocks any second start.
			isEatOneTime = true;
			StartCoroutine("EatOnes");
        }
		// Once countToZombie reaches 10, health drains by 10 per second. When it reaches zero or
		// below, isZombie is set and SetZombie starts once.
		if(countToZombie >= 10)
        {
            if (health <= 0)
            {
                if (!isZombie)
                {
                    isZombie = true;
                    StartCoroutine("SetZombie");
                }
            }
            else
            {
                // isChange limits SetLifeZombie to one start while the hero health image is
                // enabled.
                if (heroHealthImage.enabled == true && !isChange)
                {
                    isChange = true;
                    StartCoroutine("SetLifeZombie");
                }
                health -= Time.deltaTime * 10f;
                heroHealth.GetComponent<Image>().fillAmount = health / allHealth;
            }
        }
		// While canvas child 2 is active, its alpha drops by deltaTime/15 each frame, taking it
		// from 1 to 0 over about 15 seconds of active time.
		if (canvas.transform.GetChild(2).gameObject.activeSelf)
        {
			canvas.transform.GetChild(2).GetComponent<Image>().color = new Color(canvas.transform.GetChild(2).GetComponent<Image>().color.r, canvas.transform.GetChild(2).GetComponent<Image>().color.g, canvas.transform.GetChild(2).GetComponent<Image>().color.b, canvas.transform.GetChild(2).GetComponent<Image>().color.a - Time.deltaTime / 15f);
        }
		// Each request flag is cleared before its handler runs, so one raise produces exactly one
		// call.
		if(isRestart)
        {
			isRestart = false;
			RestartFromVideo();
        }
		if(isExit)
        {
			isExit = false;
			ExitToMainMenu();
        }
		if(isFreeMoney)
        {
			isFreeMoney = false;
			MoneyFromVideo();
        }
		if (isFreeEmergency)
        {
			// A free emergency also clears isEmergency before FreeEmergency runs.
			isEmergency = false;
			isFreeEmergency = false;
			FreeEmergency();
        }
		// Unity's async scene load holds progress at 0.9 until activation is allowed. activation
		// is allowed there, and fading stops this from repeating.
		if(AsOp != null && AsOp.progress >= 0.9f && !fading)
        {
			fading = true;
			AsOp.allowSceneActivation = true;
        }
		// An "Untagged" target is dropped when its life is zero or below or its name starts with
		// "Sec". The name needs at least three characters or Substring throws.
		if(target && target.tag == "Untagged")
        {
			if(target.GetComponent<BasePersonController>().life <= 0f || target.name.Substring(0, 3) == "Sec")
            {
				target = null;
            }
        }
		// securityTarget is cleared by the same rule as target.
		if (securityTarget && securityTarget.tag == "Untagged")
        {
			if (securityTarget.GetComponent<BasePersonController>().life <= 0f || securityTarget.name.Substring(0, 3) == "Sec")
			{
				securityTarget = null;
			}
		}
		// Scenes 3 to 7 each map to one boss key, Boss1 to Boss5. While that key is 0 and the
		// saved money threshold is met (4000, 9000, 14000, 19000 or 24000) or the matching ShopN
		// flag is 1, StartBossNew starts with 300, 700, 800, 900 or 1000. The single & evaluates
		// both sides.
		if (scene == 3 & PlayerPrefs.GetInt("Boss1") == 0)
        {
			if (PlayerPrefs.GetInt("Money") >= 4000 || PlayerPrefs.GetInt("Shop1") == 1)
            {
				// The boss task panel, the button sprite change and the new-weapon music appear
				// only while the matching prepareBoss key is 0.
				if (PlayerPrefs.GetInt("prepareBoss1") == 0)
                {
					tasks_boss.SetActive(true);
					task_button.GetComponent<changeSprite>().enabled = true;
					InstMusic(newWeapon_music);
                }
				levelController.StartCoroutine("StartBossNew", 300f);
            }
        }
		else if (scene == 4 & PlayerPrefs.GetInt("Boss2") == 0)
        {
			if (PlayerPrefs.GetInt("Money") >= 9000 || PlayerPrefs.GetInt("Shop2") == 1)
            {
				if (PlayerPrefs.GetInt("prepareBoss2") == 0)
				{
					tasks_boss.SetActive(true);
					task_button.GetComponent<changeSprite>().enabled = true;
					InstMusic(newWeapon_music);
				}
				levelController.StartCoroutine("StartBossNew", 700f);
            }
        }
		else if (scene == 5 & PlayerPrefs.GetInt("Boss3") == 0)
        {
			if (PlayerPrefs.GetInt("Money") >= 14000 || PlayerPrefs.GetInt("Shop3") == 1)
            {
				if (PlayerPrefs.GetInt("prepareBoss3") == 0)
				{
					tasks_boss.SetActive(true);
					task_button.GetComponent<changeSprite>().enabled = true;
					InstMusic(newWeapon_music);
				}
				levelController.StartCoroutine("StartBossNew", 800f);
            }
        }
		else if (scene == 6 & PlayerPrefs.GetInt("Boss4") == 0)
        {
			if (PlayerPrefs.GetInt("Money") >= 19000 || PlayerPrefs.GetInt("Shop4") == 1)
            {
				if (PlayerPrefs.GetInt("prepareBoss4") == 0)
				{
					tasks_boss.SetActive(true);
					task_button.GetComponent<changeSprite>().enabled = true;
					InstMusic(newWeapon_music);
				}
				levelController.StartCoroutine("StartBossNew", 900f);
            }
        }
		else if (scene == 7 & PlayerPrefs.GetInt("Boss5") == 0)
        {
			// Scene 7 has no shop flag, so only money unlocks its boss.
			if (PlayerPrefs.GetInt("Money") >= 24000)
            {
				if (PlayerPrefs.GetInt("prepareBoss5") == 0)
				{
					tasks_boss.SetActive(true);
					task_button.GetComponent<changeSprite>().enabled = true;
					InstMusic(newWeapon_music);
				}
				levelController.StartCoroutine("StartBossNew", 1000f);
			}
        }
		// The fill is saved money divided by moneyForShop, with money cast to float first. For
		// example, 2000 over 4000 gives 0.5.
		moneyProgress.fillAmount = (float)PlayerPrefs.GetInt("Money") / moneyForShop;
		// When the player's AudioSource stops, a random mainTheme clip is picked and played. An
		// empty mainTheme list would throw on indexing.
		if (!transform.GetComponent<AudioSource>().isPlaying)
        {
			transform.GetComponent<AudioSource>().clip = mainTheme[Random.Range(0, mainTheme.Count)];
			transform.GetComponent<AudioSource>().Play();
        }
		// While the right stick is held, the first active weapon with no loaded and no reserve
		// ammo triggers NeedAmmo or AmmoNull, depending on their flags. Weapon i is read from
		// transform child i.
		if (joystick_right.isAction)
		{
			for (int i = 0; i < weapons.Count; i++)
			{
				if (weapons[i].activeSelf == true && transform.GetChild(i).GetComponent<Shooting>().curAmmo <= 0 && transform.GetChild(i).GetComponent<Shooting>().allAmmo <= 0)
				{
					if (isNeedAmmo)
					{
						StartCoroutine("NeedAmmo");
					}
					if (isNeedAmmo2)
					{
						StartCoroutine("AmmoNull");
					}
					break;
				}
			}
		}
		// A new touch closes windows only when it is the one finger not on a stick: one touch with
		// no stick held, or two touches with only the left stick held. It also needs no UI object
		// to be selected. Holding the right stick while itemsShop or showItems is open also closes
		// them.
		if(isCloseFinger)
        {
			int fingerCounter = Input.touchCount;

			for (int i = 0; i < fingerCounter; i++)
			{
				Touch fingerTouch = Input.GetTouch(i);
				if (((joystick_left.isAction == true && !joystick_right.isAction && fingerCounter == 2) || (!joystick_left.isAction && !joystick_right.isAction && fingerCounter == 1)) && fingerTouch.phase == TouchPhase.Began)
                {
					if (!UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject)
					{
						CloseWindows();
					}
                }
				else if (joystick_right.isAction == true && (itemsShop.activeSelf || showItems.activeSelf == true))
				{
					CloseWindows();
				}

			}
		}
		// Until AllWeapons is "yes", CountShops picks which weapon hint can fire. Each hint fires
		// once: its about key is set to 1 and saved, shopLight becomes "yes", and the panel shows
		// one weapon child before SetiTween animates it.
		if (PlayerPrefs.GetString("AllWeapons") != "yes")
        {
			if(PlayerPrefs.GetInt("CountShops") == 1 || PlayerPrefs.GetInt("CountShops") == 0)
            {
				// Money here comes from the displayed text, not PlayerPrefs, so int.Parse throws
				// if that text is not a plain integer. The rifle hint also needs Revolver owned,
				// Riffle not owned and AllCount above 2.
				if (PlayerPrefs.GetInt("aboutRifle") == 0 && int.Parse(money.transform.GetChild(0).GetComponent<Text>().text) >= 1300 && PlayerPrefs.GetString("Revolver") == "yes" && PlayerPrefs.GetString("Riffle") != "yes" && PlayerPrefs.GetInt("AllCount") > 2)
				{
					PlayerPrefs.SetInt("aboutRifle", 1);
					PlayerPrefs.SetString("shopLight", "yes");
					PlayerPrefs.Save();
					// All seven panel children are hidden first so that only the chosen one, index
					// 2 here, is visible.
					for (int i = 0; i < 7; i++)
					{
						backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
					}
					backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(true);
					SetiTween(backgroundShowNewWeapon.gameObject);
				}
				// Reaching 5000 only records aboutShop2 and saves it; nothing is shown.
				if(PlayerPrefs.GetInt("aboutShop2") == 0 && int.Parse(money.transform.GetChild(0).GetComponent<Text>().text) >= 5000)
                {
					PlayerPrefs.SetInt("aboutShop2", 1);
					PlayerPrefs.Save();
                }
			}
			else if(PlayerPrefs.GetInt("CountShops") == 2)
            {
				// In the second shop tier, the Thompson hint fires at 2000 and shows child 3 with
				// music. aboutShop3 is recorded at 10000.
				if (PlayerPrefs.GetInt("aboutThompson") == 0 && int.Parse(money.transform.GetChild(0).GetComponent<Text>().text) >= 2000 && PlayerPrefs.GetString("Thompson") != "yes")
				{
					PlayerPrefs.SetInt("aboutThompson", 1);
					PlayerPrefs.SetString("shopLight", "yes");
					PlayerPrefs.Save();
					for (int i = 0; i < 7; i++)
					{
						backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
					}
					backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(3).gameObject.SetActive(true);
					SetiTween(backgroundShowNewWeapon.gameObject);
					InstMusic(newWeapon_music);
				}
				if (PlayerPrefs.GetInt("aboutShop3") == 0 && int.Parse(money.transform.GetChild(0).GetComponent<Text>().text) >= 10000)
				{
					PlayerPrefs.SetInt("aboutShop3", 1);
					PlayerPrefs.Save();
				}
			}
			else if(PlayerPrefs.GetInt("CountShops") == 3)
            {
				// In the third shop tier, the Autogun hint fires at 4000 with child 4, and
				// aboutShop4 is recorded at 15000.
				if (PlayerPrefs.GetInt("aboutAutogun") == 0 && int.Parse(money.transform.GetChild(0).GetComponent<Text>().text) >= 4000 && PlayerPrefs.GetString("Autogun") != "yes")
				{
					PlayerPrefs.SetInt("aboutAutogun", 1);
					PlayerPrefs.SetString("shopLight", "yes");
					PlayerPrefs.Save();
					for (int i = 0; i < 7; i++)
					{
						backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
					}
					backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(4).gameObject.SetActive(true);
					SetiTween(backgroundShowNewWeapon.gameObject);
					InstMusic(newWeapon_music);
				}
				if (PlayerPrefs.GetInt("aboutShop4") == 0 && int.Parse(money.transform.GetChild(0).GetComponent<Text>().text) >= 15000)
				{
					PlayerPrefs.SetInt("aboutShop4", 1);
					PlayerPrefs.Save();
				}
			}
			else if(PlayerPrefs.GetInt("CountShops") == 4)
            {
				// In the fourth tier, the check uses the Machinegun key at 6000 and shows child 5.
				// aboutShop5 is recorded at 20000.
				if (PlayerPrefs.GetInt("aboutGattling") == 0 && int.Parse(money.transform.GetChild(0).GetComponent<Text>().text) >= 6000 && PlayerPrefs.GetString("Machinegun") != "yes")
				{
					PlayerPrefs.SetInt("aboutGattling", 1);
					PlayerPrefs.SetString("shopLight", "yes");
					PlayerPrefs.Save();
					for (int i = 0; i < 7; i++)
					{
						backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
					}
					backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(5).gameObject.SetActive(true);
					SetiTween(backgroundShowNewWeapon.gameObject);
					InstMusic(newWeapon_music);
				}
				if (PlayerPrefs.GetInt("aboutShop5") == 0 && int.Parse(money.transform.GetChild(0).GetComponent<Text>().text) >= 20000)
				{
					PlayerPrefs.SetInt("aboutShop5", 1);
					PlayerPrefs.Save();
				}
			}
			else if(PlayerPrefs.GetInt("CountShops") == 5)
            {
				// In the fifth tier, only the Launcher hint exists; it fires at 8000 with child 6,
				// and no further shop key follows.
				if (PlayerPrefs.GetInt("aboutLauncher") == 0 && int.Parse(money.transform.GetChild(0).GetComponent<Text>().text) >= 8000 && PlayerPrefs.GetString("Launcher") != "yes")
				{
					PlayerPrefs.SetInt("aboutLauncher", 1);
					PlayerPrefs.SetString("shopLight", "yes");
					PlayerPrefs.Save();
					for (int i = 0; i < 7; i++)
					{
						backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
					}
					backgroundShowNewWeapon.transform.GetChild(0).GetChild(0).GetChild(6).gameObject.SetActive(true);
					SetiTween(backgroundShowNewWeapon.gameObject);
					InstMusic(newWeapon_music);
				}
			}
        }
		// regenerationHealth is started by name on every frame that health is below full, regen is
		// on, the player is not burning and not a zombie.
		if(health < allHealth && regen == true && !isFire && !isZombie)
		{
			StartCoroutine("regenerationHealth");
		}
		// With a cart, a random looping trolleyMove clip starts when walking begins and stops when
		// walking ends.
		if(isCart)
        {
			if (animator.GetBool("isWalk") == true && !cart.GetComponent<AudioSource>().isPlaying)
			{
				cart.GetComponent<AudioSource>().clip = cart.GetComponent<ForCartMass>().trolleyMove[Random.Range(0, cart.GetComponent<ForCartMass>().trolleyMove.Count)];
				cart.GetComponent<AudioSource>().loop = true;
				cart.GetComponent<AudioSource>().Play();
			}
			else if(animator.GetBool("isWalk") == false && cart.GetComponent<AudioSource>().isPlaying == true)
            {
				cart.GetComponent<AudioSource>().Stop();
            }
			if (!dropCart.activeSelf)
			{
				dropCart.SetActive(true);
			}
			// The rainbow gauge is set up when forRainbow is first enabled. The empty fill is 0.67
			// for a cart whose startMass is 6, otherwise 1.
			if (!forRainbow.activeSelf)
			{
				forRainbow.SetActive(true);
				if(cart.GetComponent<ForCartMass>().startMass == 6)
                {
					rainbowEmpty.GetComponent<Image>().fillAmount = 0.67f;
                }
				else
                {
					rainbowEmpty.GetComponent<Image>().fillAmount = 1f;
				}
				rainbowEmpty.SetActive(true);
				rainbowFull.SetActive(true);
			}
			// When aim has exactly one child, that child is pinned to cartPosition and
			// cartRotation, and is written only when it differs.
			if (aim.transform.childCount == 1)
            {
				if (aim.transform.GetChild(0).transform.localPosition != cartPosition)
				{
					aim.transform.GetChild(0).transform.localPosition = cartPosition;
				}
				if (aim.transform.GetChild(0).transform.localEulerAngles != cartRotation)
                {
					aim.transform.GetChild(0).transform.localEulerAngles = cartRotation;
                }
			}
        }
		else
        {
			// Without a cart, each cart-related UI object is hidden, but only if it is currently
			// active.
			if (dropCart.activeSelf)
			{
				dropCart.SetActive(false);
			}
			if (showItems.activeSelf)
			{
				showItems.SetActive(false);
			}
			if (forRainbow.activeSelf)
			{
				forRainbow.SetActive(false);
				rainbowEmpty.SetActive(false);
				rainbowFull.SetActive(false);
			}
			if (buttonTakeItem.activeSelf)
			{
				buttonTakeItem.SetActive(false);
			}
			if (buttonTakeItemsFromCart.activeSelf)
            {
				buttonTakeItemsFromCart.SetActive(false);
            }
		}
		// Burning darkens every body part while the first part's red channel is above 0.4, or
		// above 0.2 once health is zero. At health 30 or below each channel drops by speedFire per
		// frame, above 30 by a tenth of that, and alpha stays 1.
		if(isFire)
		{
			// Reading .material gives each renderer its own material instance, so the tint does
			// not change the shared material.
			if (personParts[0].GetComponent<SkinnedMeshRenderer>().material.color.r > 0.4f || (health <= 0f && personParts[0].GetComponent<SkinnedMeshRenderer>().material.color.r > 0.2f))		
			{
				for (int i = 0; i < personParts.Count; i++)
				{					
					if(health <= 30f)
                    {
						personParts[i].GetComponent<SkinnedMeshRenderer>().material.color = new Color(personParts[i].GetComponent<SkinnedMeshRenderer>().material.color.r - 1f * speedFire, personParts[i].GetComponent<SkinnedMeshRenderer>().material.color.g - 1f * speedFire, personParts[i].GetComponent<SkinnedMeshRenderer>().material.color.b - 1f * speedFire, 1f);
					}
					else
                    {
						personParts[i].GetComponent<SkinnedMeshRenderer>().material.color = new Color(personParts[i].GetComponent<SkinnedMeshRenderer>().material.color.r - 0.1f * speedFire, personParts[i].GetComponent<SkinnedMeshRenderer>().material.color.g - 0.1f * speedFire, personParts[i].GetComponent<SkinnedMeshRenderer>().material.color.b - 0.1f * speedFire, 1f);
					}
				}
			}
			// Fire damage is 0.1 per frame, not scaled by time, so 60 fps loses 6 health per
			// second.
			health -= 0.1f;
			heroHealth.GetComponent<Image>().fillAmount = health / allHealth;
		}
		// A bite needs both flags. Clearing isAttackAsZombieByTime and starting SetAttackTrue
		// afterwards allows one bite per reset of that flag. Values 50 to 99 of 0 to 99 give a 50%
		// sound chance.
		if(isAttackAsZombie == true && isAttackAsZombieByTime == true)
        {
			isAttackAsZombieByTime = false;
			if(Random.Range(0, 100) >= 50)
            {
				// The upper bound is exclusive, so any zombieAttack clip can be picked.
				InstMusic(zombieAttack[Random.Range(0, zombieAttack.Count)]);
            }
			// The bite reaches 1 unit along the flashlight's forward direction, counts only
			// "Enemy" tags, and reads the victim's controller from the hit's parent.
			shootRayZombie.origin = flashlight.transform.position;
			shootRayZombie.direction = flashlight.transform.forward;
			if (Physics.Raycast(shootRayZombie, out shootHitZombie, 1f))
			{
				if (shootHitZombie.collider && shootHitZombie.transform.CompareTag("Enemy"))
				{
					BasePersonController victim = shootHitZombie.transform.parent.GetComponent<BasePersonController>();
					// Victims whose parent names start with "Bomb" or "Boss" always target this
					// object. For others, if this object's name doesn't start with "Boss", a "Sec"
					// victim hit by a non-"Sec", non-"Pla" object turns every securitys entry of
					// its mrPresident on this object; otherwise the victim alone responds.
					if (shootHitZombie.transform.parent.name.Substring(0, 4) == "Bomb")
					{
						victim.setTarget(gameObject);
						victim.isEnemyAttack = true;
					}
					else if (shootHitZombie.transform.parent.name.Substring(0, 4) == "Boss")
					{
						victim.setTarget(gameObject);
						victim.isEnemyAttack = true;
					}
					else if (transform.name.Substring(0, 4) != "Boss")
					{
						if (shootHitZombie.transform.parent.name.Substring(0, 3) == "Sec" && transform.name.Substring(0, 3) != "Sec" && transform.name.Substring(0, 3) != "Pla")
						{
							PlayerController president = victim.mrPresident.GetComponent<PlayerController>();
							for (int i = 0; i < president.securitys.Count; i++)
							{
								president.securitys[i].GetComponent<BasePersonController>().setTarget(gameObject);
								president.securitys[i].GetComponent<BasePersonController>().isEnemyAttack = true;
							}
						}
						else
						{
							victim.setTarget(gameObject);
							victim.isEnemyAttack = true;
						}
					}
					// Half of the bites spawn pooled blood at the hit point, red or green per the
					// Blood setting, each set to destroy itself. Any other setting spawns nothing.
					// The second splash is placed at height 15.6 in scene 6 and 0.1 elsewhere.
					if (scene == 6)
                    {
						if(Random.Range(0, 100) < 50)
                        {
							if (PlayerPrefs.GetString("Blood") == "red")
							{
								GameObject getBlood = GameObjectPool.Spawn(blood, shootHitZombie.point, shootHitZombie.transform.rotation);
								getBlood.GetComponent<DestrouBlood>().StartCoroutine("DestroyThisObject");
								GameObject getBloodOnPerson = GameObjectPool.Spawn(bloodOnPerson, new Vector3(shootHitZombie.point.x, 15.6f, shootHitZombie.point.z), shootHitZombie.transform.rotation);
								getBloodOnPerson.GetComponent<DestrouBlood>().StartCoroutine("DestroyThisObject");
							}
							else if (PlayerPrefs.GetString("Blood") == "green")
							{
								GameObject getBlood = GameObjectPool.Spawn(bloodGreen, shootHitZombie.point, shootHitZombie.transform.rotation);
								getBlood.GetComponent<DestrouBlood>().StartCoroutine("DestroyThisObject");
								GameObject getBloodOnPerson = GameObjectPool.Spawn(bloodOnPersonGreen, new Vector3(shootHitZombie.point.x, 15.6f, shootHitZombie.point.z), shootHitZombie.transform.rotation);
								getBloodOnPerson.GetComponent<DestrouBlood>().StartCoroutine("DestroyThisObject");
							}
						}
                    }
					else
                    {
						if (Random.Range(0, 100) < 50)
						{
							if (PlayerPrefs.GetString("Blood") == "red")
							{
								GameObject getBlood = GameObjectPool.Spawn(blood, shootHitZombie.point, shootHitZombie.transform.rotation);
								getBlood.GetComponent<DestrouBlood>().StartCoroutine("DestroyThisObject");
								GameObject getBloodOnPerson = GameObjectPool.Spawn(bloodOnPerson, new Vector3(shootHitZombie.point.x, 0.1f, shootHitZombie.point.z), shootHitZombie.transform.rotation);
								getBloodOnPerson.GetComponent<DestrouBlood>().StartCoroutine("DestroyThisObject");
							}
							else if (PlayerPrefs.GetString("Blood") == "green")
							{
								GameObject getBlood = GameObjectPool.Spawn(bloodGreen, shootHitZombie.point, shootHitZombie.transform.rotation);
								getBlood.GetComponent<DestrouBlood>().StartCoroutine("DestroyThisObject");
								GameObject getBloodOnPerson = GameObjectPool.Spawn(bloodOnPersonGreen, new Vector3(shootHitZombie.point.x, 0.1f, shootHitZombie.point.z), shootHitZombie.transform.rotation);
								getBloodOnPerson.GetComponent<DestrouBlood>().StartCoroutine("DestroyThisObject");
							}
						}
                    }
					// Each bite heals 10. A victim above half life loses zombieDamage; at half or
					// below it is marked isEatingByZombie instead. Parents starting with Boss,
					// Bomb or Wild keep taking damage, so life 40 of 100 on a plain enemy gives
					// 0.4 and marks it eaten.
					health += 10f;
					heroHealth.GetComponent<Image>().fillAmount = health / allHealth;
					if (victim.life / victim.allLife > 0.5f)
					{
						victim.life -= zombieDamage;
					}
					else if (shootHitZombie.transform.parent.name.Substring(0, 4) != "Boss" && shootHitZombie.transform.parent.name.Substring(0, 4) != "Bomb" && shootHitZombie.transform.parent.name.Substring(0, 4) != "Wild")
					{
						victim.isEatingByZombie = true;
					}
					else
					{
						victim.life -= zombieDamage;
					}
				}
			}
			StartCoroutine("SetAttackTrue");
		}
		// The laser's point object is instantiated once, guarded by isLaser. The beam starts at
		// the active weapon's startLaserPositin, or at handGunCopy's first child when that copy is
		// shown; FlashPointLauncher without the copy uses (0, 0, 1).
		if (PlayerPrefs.GetString("Laser") == "yes")
		{
			if (!isLaser)
			{
				pointLaser = Instantiate(laserPoint, transform.position, transform.rotation);
				isLaser = true;
			}
			// If no weapon is active, activeWeapon stays 0, so child 0's name is used in the
			// checks below.
			int activeWeapon = 0;
			for (int i = 0; i < weapons.Count; i++)
			{
				if (weapons[i].activeSelf)
				{
					activeWeapon = i;
					if(transform.GetChild(activeWeapon).name != "FlashPointLauncher" || handGunCopy.activeSelf == true)
                    {
						if (handGunCopy.activeSelf == false)
						{
							laser.SetPosition(0, transform.GetChild(i).GetComponent<Shooting>().startLaserPositin.transform.position);
						}
						else
                        {
							laser.SetPosition(0, handGunCopy.transform.GetChild(0).transform.position);
						}
					}
					else
                    {
						laser.SetPosition(0, new Vector3(0f, 0f, 1f));
					}
					break;
				}
			}
			// The Gattling, Rifle, Revolver and Double parents aim along their local up axis, and
			// every other parent aims along forward.
			if (handGunCopy.activeSelf == false)
			{
				shootRay.origin = laserStart.transform.position;
				if (laserStart.transform.parent.name == "Gattling")
				{
					shootRay.direction = laserStart.transform.up;
				}
				else if (laserStart.transform.parent.name == "Rifle")
				{
					shootRay.direction = laserStart.transform.up;
				}
				else if (laserStart.transform.parent.name == "Revolver")
				{
					shootRay.direction = laserStart.transform.up;
				}
				else if (laserStart.transform.parent.name == "Double")
				{
					shootRay.direction = laserStart.transform.up;
				}
				else
				{
					shootRay.direction = laserStart.transform.forward;
				}
			}
			else
			{
				shootRay.origin = handGunCopy.transform.GetChild(0).transform.position;
				shootRay.direction = handGunCopy.transform.GetChild(0).transform.up;
			}
			// The end point is raycast only for a non-launcher weapon, outside the cart and
			// without the copy; the single & evaluates all three checks. In every other case the
			// point object moves to the world origin.
			if (transform.GetChild(activeWeapon).name != "FlashPointLauncher" & handGunCopy.activeSelf == false & isCart == false)
			{
				if (Physics.Raycast(shootRay, out shootHit, 500f))
				{
					laser.SetPosition(1, shootHit.point);
					pointLaser.transform.position = shootHit.point;
					pointLaser.transform.rotation = shootHit.transform.rotation;
				}
				else
				{
					// On a miss, the end point is 500 units along the ray from its origin.
					laser.SetPosition(1, shootRay.origin + shootRay.direction * 500f);
				}
			}
			else
            {
				pointLaser.transform.position = Vector3.zero;
			}
		}
		// Load progress is time-based rather than read from AsOp.progress, rising 5 per second.
		// After 20.3 s the value 101.5 rounds to 102 and the label shows 99%. The fills use the
		// uncapped value, which Image clamps to 1.
		if (AsOp != null)
		{
			loadingProgress += Time.deltaTime * 5f;
			roundLoad = Mathf.RoundToInt(loadingProgress);
			if (roundLoad > 100)
			{
				roundLoad = 99;
			}
			float percentage = loadingProgress / 100f;
			persent.GetComponent<Text>().text = roundLoad.ToString() + "%";
			persentImage.GetComponent<Image>().fillAmount = percentage;
			saleImage.GetComponent<Image>().fillAmount = percentage;
		}
		// timeShooting accumulates seconds only while startShoot is set.
		if (startShoot)
        {
			timeShooting += Time.deltaTime;
		}
		// noCart is shown while an item is held without a cart.
		if (item && !isCart)
		{
			noCart.SetActive(true);
		}
		else if (noCart.activeSelf == true)
		{
			noCart.SetActive(false);
		}
		// Death applies only before conversion, while countToZombie is under 10. EndLevel starts
		// once behind isDie, and the object is destroyed 10 seconds later.
		if (health <= 0f & !isDie && countToZombie < 10)
		{
			StartCoroutine("EndLevel");
			isDie = true;
			Destroy(gameObject, 10f);
		}
		// Below 20% health, for example 19 of 100, a big health item is used if any are stocked,
		// otherwise a little one. Zombies and players who are converting never auto-heal.
		if (!isZombie && countToZombie < 10 && health / allHealth < 0.2f && health > 0f)
        {
			if (PlayerPrefs.GetInt("Health_big") > 0)
			{
				UseHealthBig();
			}
			else if (PlayerPrefs.GetInt("Health_little") > 0)
			{
				UseHealthLittle();
			}
		}
		// The aim marker goes to the target's child 7, or to the target itself when it is tagged
		// GasBallon. The body faces the target with its yaw reduced by a quarter of the flat angle
		// between the first active weapon's offset and forward; as a zombie, child 0 is used.
		if (PlayerPrefs.GetString("AutoAim") == "yes")
		{
			if (autoAim && target)
			{
				if (!target.transform.CompareTag("GasBallon"))
				{
					mainAim.transform.position = target.transform.GetChild(7).transform.position;
				}
				else
				{
					mainAim.transform.position = target.transform.position;
				}
				endPositionRightJoystick = joystick_right.JoystickInput;
				endPositionLeftJoystick = joystick_left.JoystickInput;
				Vector3 pos = new Vector3(0f, 0f, 0f);
				if (isWeaponShoot || isZombie)
				{
					for (int i = 0; i < weapons.Count; i++)
					{
						if (weapons[i].activeSelf || isZombie)
						{
							pos = transform.GetChild(i).transform.position - transform.position;
							pos = new Vector3(pos.x, 0f, pos.z);
							float angle = Vector3.Angle(pos, transform.forward);
							Vector3 dir = target.transform.position - transform.position;
							Quaternion lookRotation = Quaternion.LookRotation(dir);
							lookRotation.eulerAngles = new Vector3(lookRotation.eulerAngles.x, lookRotation.eulerAngles.y - angle / 4, lookRotation.eulerAngles.z);
							playerRigidbody.rotation = lookRotation;
							break;
						}
					}
				}
				// angleJoy is the angle in degrees, at 57.29578 per radian, between the right
				// stick's start and current directions. At 35 degrees or more, except exactly 90,
				// the lock is dropped, the marker resets and SetUnsetAutoAim starts.
				float angleJoy = Mathf.Acos(Mathf.Clamp(Vector2.Dot(startPositionRightJoystick.normalized, endPositionRightJoystick.normalized), -1f, 1f)) * 57.29578f;
				if (angleJoy >= 35f && angleJoy != 90f)
				{
					target = null;
					autoAim = false;
					SetAim();
					mainAim.transform.localPosition = startAimPosition;
					StartCoroutine("SetUnsetAutoAim");
				}
			}
			// The lock is released when the target dies or deactivates, judged per tag: Health for
			// GasBallon, Zombie for ZombieFull, BasePersonController life or eaten state
			// otherwise. Toggling newAutoAim off and on runs its OnDisable and then OnEnable.
			if(target)
            {
				if (!target.transform.CompareTag("GasBallon") & !target.transform.CompareTag("ZombieFull"))
				{
					if (target.GetComponent<BasePersonController>().life <= 0f || target.GetComponent<BasePersonController>().isEatingByZombie || !target.activeSelf)
					{
						autoAim = false;
						SetAim();
						target = null;
						mainAim.transform.localPosition = startAimPosition;
						newAutoAim.SetActive(false);
						newAutoAim.SetActive(true);
					}
				}
                else if(target.transform.CompareTag("GasBallon"))
                {
					if (target.GetComponent<Health>().health <= 0 || !target.activeSelf)
					{
						autoAim = false;
						SetAim();
						target = null;
						mainAim.transform.localPosition = startAimPosition;
						newAutoAim.SetActive(false);
						newAutoAim.SetActive(true);
					}
				}
                else if(target.transform.CompareTag("ZombieFull"))
                {
					if (target.GetComponent<Zombie>().health <= 0 || !target.activeSelf)
					{
						autoAim = false;
						SetAim();
						target = null;
						mainAim.transform.localPosition = startAimPosition;
						newAutoAim.SetActive(false);
						newAutoAim.SetActive(true);
					}
				}
			}
		}
	}
}
