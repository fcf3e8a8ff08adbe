/*
 * Handles the player's trigger contacts with fire, carts, boxes, brains and checkout areas. Each
 * contact shows or hides a UI button and stores the touched object in a field (cart, secondCart,
 * item, brain), which OnTriggerExit clears again. Consumables are counted in PlayerPrefs: small
 * and big health kits, mines, frag grenades and flash grenades. Each use clears a readiness flag
 * and fills a cooldown overlay; SetFillAmountLess drains the overlay and sets the flag again.
 * ShowItems builds a receipt of the held cart's boxes with discounted prices and a total, and
 * CloseWindows and ShowUnshowItems switch the panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using System;
using System.Collections.Generic;

public partial class PlayerController : MonoBehaviour, IRewardedVideoAdListener
{
	/// <summary>
	/// Hides the shop, item list and task panels and puts the counter and rainbow button sprites
	/// back to their idle look; ShowUnshowItems calls this before opening the list, so only that
	/// panel ends up open.
	/// </summary>
	public void CloseWindows()
	{
		itemsShop.SetActive(false);
		itemsCount.GetComponent<Image>().sprite = itemsCount_sprite;
		showItems.SetActive(false);
		forRainbow.GetComponent<Image>().sprite = active;
		allTasks.SetActive(false);
	}

	/// <summary>
	/// Runs on every physics step while a trigger overlaps the player. The collider's tag picks
	/// exactly one branch.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if (other.tag == "Fire" && other.name != "ForAutoAim") {
			// Squared distance avoids a square root: a value below 1 means the fire is within 1
			// unit. The coroutine is started only while isFire is false.
			if (Vector3.SqrMagnitude (other.transform.position - transform.position) < 1 && !isFire) {
				StartCoroutine ("DeactiveFire");
			}
		}
		else if (other.tag == "Cart" && !isZombie) {
			// Without a cart a free one may be taken; with one, another cart that holds items
			// offers its goods.
			if (!isCart) {
				// A cart with no parent counts as free. Storing it in cart lets the take button
				// act on this specific object.
				if (other.transform.parent == null) {
					buttonTake.SetActive (true); 
					cart = other.gameObject;
				}
			}
			else if (isCart && cart != null) {
				// Only a second cart, not the one being held, that holds at least one picked-up
				// item offers its contents.
				if (cart.gameObject != other.gameObject && other.gameObject.GetComponent<ForCartMass> ().getUpedItems.Count > 0) {
					buttonTakeItemsFromCart.SetActive (true); 
					secondCart = other.gameObject;
				}
			}
		}
		else if (other.tag == "Box" && !isZombie) {
			// The box is remembered even without a cart, so OnTriggerExit always has a matching
			// item to clear.
			item = other.gameObject;
			if (isCart) {
				ForBox forBox = other.GetComponent<ForBox> (); // скидка коробчонки
				// The box fits only if the cart's maxMass is at least the box's massBox. Otherwise
				// the rainbowEmpty indicator's changeSpriteBig is enabled, and OnTriggerExit
				// disables it again.
				if (cart != null & cart.GetComponent<ForCartMass> ().maxMass >= item.GetComponent<ForBox> ().massBox) {
					if (!buttonTakeItem.activeSelf) {
						buttonTakeItem.SetActive (true);
					}
					// The price texts are reassigned only when one of them differs from the box's
					// values. Example: sell 200 with saleOff 25 gives 200 / 100 * 75 = 150, shown
					// as "$150" next to "$200".
					if (imageSale.sprite != forBox.imageSaleOff || saleOld.text != "$" + forBox.sell.ToString () || saleNew.text != "$" + (forBox.sell / 100f * (100f - forBox.saleOff)).ToString ()) {
						imageSale.sprite = forBox.imageSaleOff;
						saleOld.text = "$" + forBox.sell.ToString ();
						saleNew.text = "$" + (forBox.sell / 100f * (100f - forBox.saleOff)).ToString ();
					}

				} else {
					rainbowEmpty.GetComponent<changeSpriteBig> ().enabled = true;
				}
			} else {
				// Without a cart, boxes cannot be taken, so the button stays hidden.
				buttonTakeItem.SetActive (false);
			}
		} else if (other.tag == "ForBrain" && isZombie == true) {
			brain = other.gameObject;
			// A threshold of 0.25 on the squared distance means the brain must be within 0.5 units
			// before eating is offered.
			if (Vector3.SqrMagnitude (other.transform.position - transform.position) <= 0.25f) {
				eating.SetActive (true);
			} else {
				eating.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Spawns a pooled audio object at the player and plays the clip at the saved "Volume" level.
	/// DestroyMusic returns the object to the pool five seconds later, whatever the clip's length.
	/// </summary>
	public void InstMusic(AudioClip music) {
		GameObject newAudio = GameObjectPool.Spawn (audioForLevel, transform.position, transform.rotation);
		newAudio.transform.position = transform.position;
		newAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Volume");
		newAudio.GetComponent<AudioSource> ().clip = music;
		newAudio.GetComponent<AudioSource> ().Play ();
		StartCoroutine("DestroyMusic", newAudio);
	}

	IEnumerator DestroyMusic(GameObject newAudio) {
		yield return new WaitForSeconds (5);
		GameObjectPool.Unspawn (newAudio);
	}

	/// <summary>
	/// Undoes OnTriggerStay for each tag. For carts, the branch depends on isCart at the moment of
	/// exit, not at entry.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Cart" && !isZombie) {
			if (!isCart) {
				buttonTake.SetActive (false);
				cart = null;
			}
			else if (isCart) {
				buttonTakeItemsFromCart.SetActive (false);
				secondCart = null;
			}
		}
		if (other.tag == "Box" && !isZombie) {			
			item = null;
			buttonTakeItem.SetActive (false);
			noCart.SetActive (false);
			rainbowEmpty.GetComponent<changeSpriteBig>().enabled = false;
			// Restores the indicator's starting sprite, which changeSpriteBig keeps in sprStart.
			rainbowEmpty.GetComponent<Image> ().sprite = rainbowEmpty.GetComponent<changeSpriteBig> ().sprStart;
		}
		else if (other.tag == "ForBrain") {
			brain = null;
			eating.SetActive (false);
		}
		else if (other.tag == "Casses") {
			OnCasses = false;
		}
	}

	/// <summary>
	/// Lowers the overlay's fill by half of deltaTime each frame, so a full overlay empties in
	/// about two seconds. The readiness flag is then chosen by the overlay object's name, so a
	/// renamed overlay would leave its item unusable.
	/// </summary>
	IEnumerator SetFillAmountLess(GameObject black) // плавно выключить аптечку и все
	{
		while (black.GetComponent<Image> ().fillAmount > 0) {
			black.GetComponent<Image> ().fillAmount -= Time.deltaTime / 2;
			yield return null;
		}
		if (black.name == "health_little1") {
			isHealthLittle = true;
		}
		if (black.name == "health_big1") {
			isHealthBig = true;
		}
		if (black.name == "GrenadeFire1") {
			isGrenadeFire = true;
		}
		if (black.name == "GrenadeFlash1") {
			isGrenadeFlash = true;
		}
		if (black.name == "Mine1") {
			isMine = true;
		}
	}

	public void UseHealthLittle() // использовать маленькую аптечку
	{
		// Needs stock above zero and a finished cooldown. The kit heals a quarter of allHealth,
		// clamped to allHealth. Example: with allHealth 100 and health 90, health becomes 115 and
		// is clamped to 100, so the bar fills to 1.
		if (PlayerPrefs.GetInt ("Health_little") > 0 & isHealthLittle == true) {
			health += allHealth / 4;
			isHealthLittle = false;
			// Child 1 of the button is the cooldown overlay and child 0 is the "xN" count text.
			health_little.transform.GetChild(1).gameObject.GetComponent<Image>().fillAmount = 1;
			StartCoroutine ("SetFillAmountLess", health_little.transform.GetChild(1).gameObject);
			//кровь
			for (int i = 0; i < personParts.Count; i++) {
				// Sets the colour on sharedMaterial, which changes every renderer that uses that
				// material.
				personParts [i].GetComponent<SkinnedMeshRenderer> ().sharedMaterial.color = Color.white;
			}
			if (health > allHealth) {
				health = allHealth;
			}
			heroHealth.GetComponent<Image>().fillAmount = health / allHealth;
			// The stock is saved at once, so it persists between sessions. At zero the button is
			// hidden.
			PlayerPrefs.SetInt("Health_little", PlayerPrefs.GetInt("Health_little") - 1);
			PlayerPrefs.Save ();
			health_little.transform.GetChild(0).GetComponent<Text>().text = "x" + PlayerPrefs.GetInt("Health_little").ToString();
			//звуки

			InstMusic (healthUse);

			// Healing while burning also starts the coroutine that stops the fire.
			if (isFire) {
				StartCoroutine ("DeactiveFireInMoment");
			}
			if (PlayerPrefs.GetInt ("Health_little") == 0) {
				health_little.SetActive (false);
			}
		}
			
	}

	public void UseHealthBig() // использовать большую аптечку
	{
		// Same flow as the small kit, but it heals half of allHealth.
		if (PlayerPrefs.GetInt ("Health_big") > 0 & isHealthBig == true) {
			health += allHealth/2;
			isHealthBig = false;
			health_big.transform.GetChild(1).gameObject.GetComponent<Image> ().fillAmount = 1;
			StartCoroutine ("SetFillAmountLess", health_big.transform.GetChild(1).gameObject);
			//кровь
			for (int i = 0; i < personParts.Count; i++) {
				personParts [i].GetComponent<SkinnedMeshRenderer> ().sharedMaterial.color = Color.white;
			}
			if (health > allHealth) {
				health = allHealth;
			}
			heroHealth.GetComponent<Image>().fillAmount = health / allHealth;
			PlayerPrefs.SetInt("Health_big", PlayerPrefs.GetInt("Health_big") - 1);
			PlayerPrefs.Save ();
			health_big.transform.GetChild(0).GetComponent<Text>().text = "x" + PlayerPrefs.GetInt("Health_big").ToString();
			//звуки
			InstMusic (healthUse);
			if (isFire) {
				StartCoroutine ("DeactiveFireInMoment");
			}
			if (PlayerPrefs.GetInt ("Health_big") == 0) {
				health_big.SetActive (false);
			}
		}

	}

	public void UseMine() // использовать мину
	{
		if (PlayerPrefs.GetInt ("Mine") > 0 & isMine == true) {
			// убавление всего
			isMine = false;
			mine.transform.GetChild(1).gameObject.GetComponent<Image> ().fillAmount = 1;
			StartCoroutine ("SetFillAmountLess", mine.transform.GetChild(1).gameObject);
			// установка одной мины
			GameObject newMine;
			// The mine is placed at the player's x and z. Its height is 15.6 in scene 6 and 0.1 in
			// every other scene.
			if (scene == 6) {
				newMine = GameObjectPool.Spawn (prefMine, new Vector3(transform.position.x, 15.6f, transform.position.z), transform.rotation);
			} else {
				newMine = GameObjectPool.Spawn (prefMine, new Vector3(transform.position.x, 0.1f, transform.position.z), transform.rotation);
			}
			//звуки
			InstMusic (minePlant);
			// Gives the mine a reference back to this player object.
			newMine.GetComponent<ForMine>().player = gameObject;

			// убавление мин в кармане
			PlayerPrefs.SetInt("Mine", PlayerPrefs.GetInt("Mine") - 1);
			PlayerPrefs.Save ();
			mine.transform.GetChild(0).GetComponent<Text>().text = "x" + PlayerPrefs.GetInt("Mine").ToString();
			if (PlayerPrefs.GetInt ("Mine") == 0) {
				mine.SetActive (false);
			}
		}
	}

	public void UseGrenadeFire() // использовать осколочную гранату
	{
		// Throws from grenadeStart with an impulse of 6 along its forward axis. The ForGrenade
		// component is given this player.
		if (PlayerPrefs.GetInt ("GrenadeFire") > 0 && isGrenadeFire) {
			isGrenadeFire = false;
			grenadeFire.transform.GetChild(1).gameObject.GetComponent<Image> ().fillAmount = 1;
			StartCoroutine ("SetFillAmountLess", grenadeFire.transform.GetChild(1).gameObject);
			//звуки
			InstMusic (throwGrenade);
			if (genderMan) {
				// Random.Range with integer bounds excludes the upper bound, so the index is
				// always below fireInTheHole.Count.
				InstMusic (fireInTheHole [UnityEngine.Random.Range (0, fireInTheHole.Count)]);
			}
			// эффекты
			GameObject newGrenadeFire = GameObjectPool.Spawn (prefGrenadeFire, grenadeStart.transform.position, transform.rotation);
			newGrenadeFire.GetComponent<Rigidbody>().AddForce(grenadeStart.transform.forward * 6f, ForceMode.Impulse);
			newGrenadeFire.GetComponent<ForGrenade> ().player = gameObject;
			// убавление гранат в кармане
			PlayerPrefs.SetInt("GrenadeFire", PlayerPrefs.GetInt("GrenadeFire") - 1);
			PlayerPrefs.Save ();
			grenadeFire.transform.GetChild(0).GetComponent<Text>().text = "x" + PlayerPrefs.GetInt("GrenadeFire").ToString();
			if (PlayerPrefs.GetInt ("GrenadeFire") == 0) {
				grenadeFire.SetActive (false);
			}
		}
	}

	public void UseGrenadeFlash() // использовать ослепляющую гранату
	{
		// Same as the frag grenade, but there is no voice line and no player reference is set on
		// the grenade.
		if (PlayerPrefs.GetInt ("GrenadeFlash") > 0 & isGrenadeFlash == true) {
			isGrenadeFlash = false;
			grenadeFlash.transform.GetChild(1).gameObject.GetComponent<Image> ().fillAmount = 1;
			StartCoroutine ("SetFillAmountLess", grenadeFlash.transform.GetChild(1).gameObject);
			//звуки
			InstMusic (throwGrenade);
			// эффекты
			GameObject newGrenadeFlash = GameObjectPool.Spawn (prefGrenadeFlash, grenadeStart.transform.position, transform.rotation);
			newGrenadeFlash.GetComponent<Rigidbody>().AddForce(grenadeStart.transform.forward * 6f, ForceMode.Impulse);
			// убавление гранат в кармане
			PlayerPrefs.SetInt("GrenadeFlash", PlayerPrefs.GetInt("GrenadeFlash") - 1);
			PlayerPrefs.Save ();
			grenadeFlash.transform.GetChild(0).GetComponent<Text>().text = "x" + PlayerPrefs.GetInt("GrenadeFlash").ToString();
			if (PlayerPrefs.GetInt ("GrenadeFlash") == 0) {
				grenadeFlash.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Waits 20 seconds and then returns the object to the pool.
	/// </summary>
	IEnumerator deleteSmoke(GameObject obj) // удаляем смокинг
	{
		yield return new WaitForSeconds (20);
		GameObjectPool.Unspawn (obj);
	}

	public void ShowItems() {
		// Runs only while a cart is held. All slots are hidden first, so slots left over from a
		// fuller cart do not stay visible.
		if (isCart) {
			int total = 0;
			for (int i = 0; i < showItems.transform.childCount; i++) {
				showItems.transform.GetChild (i).gameObject.SetActive (false);
			}
			ForCartMass cartMass = cart.GetComponent<ForCartMass> ();
			// Sizes the panel from the item count: 0–1 items give 430x240, and each extra row adds
			// 200 height up to three items. Four to six items use two columns at 830 width, and
			// seven to nine use three columns at 1225. Any other count keeps the previous size.
			if (cartMass.getUpedItems.Count == 0 || cartMass.getUpedItems.Count == 1) {
				showItems.GetComponent<RectTransform> ().sizeDelta = new Vector2 (430, 240);
			} else if (cartMass.getUpedItems.Count == 2) {
				showItems.GetComponent<RectTransform> ().sizeDelta = new Vector2 (430, 440);
			} else if (cartMass.getUpedItems.Count == 3) {
				showItems.GetComponent<RectTransform> ().sizeDelta = new Vector2 (430, 640);
			} else if (cartMass.getUpedItems.Count == 4 || cartMass.getUpedItems.Count == 5 || cartMass.getUpedItems.Count == 6) {
				showItems.GetComponent<RectTransform> ().sizeDelta = new Vector2 (830, 640);
			} else if (cartMass.getUpedItems.Count == 7 || cartMass.getUpedItems.Count == 8 || cartMass.getUpedItems.Count == 9) {
				showItems.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1225, 640);
			}
			// Fills one slot per item, using children 0–8 as item slots. Each slot's mass bar
			// shows massBox / 6, so a mass of 3 fills half of it.
			for (int i = 0; i < cartMass.getUpedItems.Count; i++) {
				showItems.transform.GetChild (i).GetComponent<ForGetSetItems> ().item = cartMass.getUpedItems [i].gameObject;
				showItems.transform.GetChild (i).gameObject.SetActive (true);
				// заполняем элемент 1
				showItems.transform.GetChild (i).GetChild (0).GetComponent<Image> ().sprite = cartMass.getUpedItems [i].GetComponent<ForBox> ().boxImage;
				// заполняем элемент 3 - скидка
				showItems.transform.GetChild (i).GetChild (2).GetComponent<Image> ().sprite = cartMass.getUpedItems [i].GetComponent<ForBox> ().imageSaleOff;
				showItems.transform.GetChild (i).GetChild (3).GetComponent<Text> ().text = "$" + cartMass.getUpedItems [i].GetComponent<ForBox> ().sell.ToString ();
				// Each discounted price is rounded before it is added to the total, while the slot
				// shows the unrounded value. Example: sell 99 with saleOff 50 displays "$49.5" but
				// adds 50 to the total.
				total += Mathf.RoundToInt(cartMass.getUpedItems [i].GetComponent<ForBox> ().sell / 100f * (100f - cartMass.getUpedItems [i].GetComponent<ForBox> ().saleOff));
				showItems.transform.GetChild (i).GetChild (4).GetComponent<Text> ().text = "$" + (cartMass.getUpedItems [i].GetComponent<ForBox> ().sell / 100f * (100f - cartMass.getUpedItems [i].GetComponent<ForBox> ().saleOff)).ToString ();
				// заполняем элемент 6
				showItems.transform.GetChild (i).GetChild (5).GetComponent<Image> ().fillAmount = cartMass.getUpedItems [i].GetComponent<ForBox> ().massBox / 6f;
			}
			// Child 9 is the total label.
			showItems.transform.GetChild (9).gameObject.SetActive (true);
			// Compares the language enum's name, so every language other than Russian gets the
			// English label.
			if (Application.systemLanguage.ToString () != "Russian") {
				showItems.transform.GetChild (9).GetComponent<Text> ().text = "Total: $ " + Mathf.RoundToInt(total);
			}
			else if (Application.systemLanguage.ToString () == "Russian") {
				showItems.transform.GetChild (9).GetComponent<Text> ().text = "Всего: $ " + Mathf.RoundToInt(total);
			}
			// The total is saved as "MoneyInCart". The label turns red when it exceeds the saved
			// "Money".
			PlayerPrefs.SetInt ("MoneyInCart", Mathf.RoundToInt (total));
			PlayerPrefs.Save ();
			if (PlayerPrefs.GetInt ("MoneyInCart") > PlayerPrefs.GetInt ("Money")) {
				showItems.transform.GetChild (9).GetComponent<Text> ().color = Color.red;
			} else {
				showItems.transform.GetChild (9).GetComponent<Text> ().color = Color.white;
			}
		}
	}

	public void ShowUnshowItems() {
		// Toggles the list. Opening it rebuilds the contents through ShowItems every time, and the
		// rainbow button shows notActive while the list is open.
		if (showItems.activeSelf) {
			showItems.SetActive (false);
			forRainbow.GetComponent<Image> ().sprite = active;
		} else {
			CloseWindows ();
			showItems.SetActive (true);
			if (itemsShop.activeSelf) {
				SetItems ();
			}
			forRainbow.GetComponent<Image> ().sprite = notActive;
			ShowItems ();
		}
	}

}
