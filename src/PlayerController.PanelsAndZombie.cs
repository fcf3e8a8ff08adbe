/*
 * Drives the player's pop-up panels and the hero's switch into zombie form. Panels slide in from a
 * random screen edge while their background Image fades up to 0.7 alpha, and slide out while it
 * fades to zero before the panel is deactivated. SetZombie disarms the hero, shows the makeZombie
 * panel, applies a zombie material set chosen by the saved Person value and freezes time.
 * IamZombie or IamNoZombie must then be called, and each sets Time.timeScale back to 1. Short
 * coroutines act as timers that set or clear shared flags such as isFire, regen, isVoice, isChange
 * and isEatOneTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement; //Для того чтобы была доступна работа со сценами
using UnityEngine.AI;
using UnityEngine.UI;

public partial class PlayerController : MonoBehaviour, AppodealAds.Unity.Common.IRewardedVideoAdListener {

	/// <summary>
	/// Animates a panel in: each panel holds two content children, and whichever is active (child 0
	/// first, else child 1) is moved a full screen resolution off one of four edges, then tweened
	/// to the screen centre over 0.5 s.
	/// </summary>
	void SetiTween(GameObject iTweenObject) {
		int i;
		if (iTweenObject.transform.GetChild(0).gameObject.activeSelf) {
			i = 0;
		} else {
			i = 1;
		}
		switch (Random.Range(0, 4)) {
		case 0:
			iTweenObject.transform.GetChild (i).GetComponent<RectTransform> ().localPosition = new Vector3 (0, Screen.currentResolution.height, 0);
			iTweenObject.transform.GetChild (i).GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, Screen.currentResolution.height);
			iTween.MoveTo (iTweenObject.transform.GetChild(i).gameObject, iTween.Hash ("y", Screen.height / 2f, "time", 0.5f));
			break;
		case 1:
			iTweenObject.transform.GetChild (i).GetComponent<RectTransform> ().localPosition = new Vector3 (0, -Screen.currentResolution.height, 0);
			iTweenObject.transform.GetChild (i).GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, -Screen.currentResolution.height);
			iTween.MoveTo (iTweenObject.transform.GetChild(i).gameObject, iTween.Hash ("y", Screen.height / 2f, "time", 0.5f));
			break;
		case 2:
			iTweenObject.transform.GetChild (i).GetComponent<RectTransform> ().localPosition = new Vector3 (Screen.currentResolution.width, 0, 0);
			iTweenObject.transform.GetChild (i).GetComponent<RectTransform> ().anchoredPosition = new Vector3 (Screen.currentResolution.width, 0);
			iTween.MoveTo (iTweenObject.transform.GetChild(i).gameObject, iTween.Hash ("x", Screen.width / 2f, "time", 0.5f));
			break;
		case 3:
			iTweenObject.transform.GetChild (i).GetComponent<RectTransform> ().localPosition = new Vector3 (-Screen.currentResolution.width, 0, 0);
			iTweenObject.transform.GetChild (i).GetComponent<RectTransform> ().anchoredPosition = new Vector3 (-Screen.currentResolution.width, 0);
			iTween.MoveTo (iTweenObject.transform.GetChild(i).gameObject, iTween.Hash ("x", Screen.width / 2f, "time", 0.5f));
			break;
		case 4:
			iTweenObject.transform.GetChild (i).GetComponent<RectTransform> ().localScale = new Vector3 (0, 0, 0);
			iTweenObject.transform.GetChild (i).GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
			iTween.ScaleTo (iTweenObject.transform.GetChild(i).gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f));
			break; 
		default:
			break;
		}
		// The panel is activated after its content has been placed off screen, so it never shows
		// at the centre before sliding in. The fade-in is started by name so SetNoActive can stop
		// it with StopCoroutine.
		iTweenObject.SetActive (true);
		StartCoroutine ("SetAlphaMore", iTweenObject);
	}

	/// <summary>
	/// Reverse of SetiTween: the active content child slides half a screen past a randomly chosen
	/// edge, and SetNoActive then fades the background and hides the panel.
	/// </summary>
	void CloseiTween(GameObject iTweenObject) {
		int i;
		if (iTweenObject.transform.GetChild(0).gameObject.activeSelf) {
			i = 0;
		} else {
			i = 1;
		}
		switch (Random.Range(0, 4)) {
		case 0:
			iTween.MoveTo(iTweenObject.transform.GetChild(i).gameObject, iTween.Hash("x", -Screen.width / 2f, "time", 0.5f));
			break;
		case 1:
			iTween.MoveTo(iTweenObject.transform.GetChild(i).gameObject, iTween.Hash("x", Screen.width * 1.5f, "time", 0.5f));
			break;
		case 2:
			iTween.MoveTo(iTweenObject.transform.GetChild(i).gameObject, iTween.Hash("y", Screen.height * 1.5f, "time", 0.5f));
			break;
		case 3:
			iTween.MoveTo(iTweenObject.transform.GetChild(i).gameObject, iTween.Hash("y", -Screen.height / 2f, "time", 0.5f));
			break;
		case 4:
			iTween.ScaleTo(iTweenObject.transform.GetChild(i).gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 0.5f));
			break;
		}
		StartCoroutine("SetNoActive", iTweenObject);
	}

	IEnumerator SetNoActive(GameObject iTweenObject) {
		// Stops any fade-in still running, otherwise both loops would change the same alpha every
		// frame.
		StopCoroutine("SetAlphaMore");
		int i;
		if (iTweenObject.transform.GetChild(0).gameObject.activeSelf) {
			i = 0;
		} else {
			i = 1;
		}
		// Resets the content scale so the next open starts at full size.
		iTweenObject.transform.GetChild(i).localScale = new Vector3(1, 1, 1);
		// Fades at 1.5 alpha per second; from the 0.7 reached by SetAlphaMore this takes about
		// 0.47 s, close to the 0.5 s slide.
		while (iTweenObject.GetComponent<Image>().color.a > 0) {
			iTweenObject.GetComponent<Image>().color = new Color(iTweenObject.GetComponent<Image>().color.r, iTweenObject.GetComponent<Image>().color.g, iTweenObject.GetComponent<Image>().color.b, iTweenObject.GetComponent<Image>().color.a - Time.deltaTime * 1.5f);
			yield return null;
		}
		iTweenObject.SetActive(false);
	}

	/// <summary>
	/// Raises alpha at 2 per second until it reaches 0.7, e.g. from 0 in about 0.35 s; the last
	/// step can go slightly past 0.7.
	/// </summary>
	IEnumerator SetAlphaMore(GameObject iTweenObject) {
		while (iTweenObject.GetComponent<Image>().color.a < 0.7f) {
			iTweenObject.GetComponent<Image>().color = new Color(iTweenObject.GetComponent<Image>().color.r, iTweenObject.GetComponent<Image>().color.g, iTweenObject.GetComponent<Image>().color.b, iTweenObject.GetComponent<Image>().color.a + Time.deltaTime * 2);
			yield return null;
		}
	}

	/// <summary>
	/// Ends the burning state early: the fire is taken to be the last child, because DeactiveFire
	/// parents it last.
	/// </summary>
	IEnumerator DeactiveFireInMoment() {
		StopCoroutine("DeactiveFire");
		Destroy(this.transform.GetChild(this.transform.childCount - 1).gameObject);
		isFire = false;
		yield return null;
	}

	/// <summary>
	/// Spawns a random fire effect on the hero and keeps isFire set for 15 seconds. After the wait
	/// only the flag is cleared; the fire object stays a child until DeactiveFireInMoment destroys
	/// it.
	/// </summary>
	IEnumerator DeactiveFire() {
		isFire = true;
		GameObject fire = GameObjectPool.Spawn(fireOnPerson[Random.Range(0,fireOnPerson.Count)], this.transform.position, Quaternion.Euler(-90,0,0));
		fire.transform.parent = this.transform;
		fire.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
		fire.transform.localPosition = new Vector3(0,0.05f,0);
		fire.transform.localRotation = Quaternion.Euler(-90,0,0);
		yield return new WaitForSeconds(15);
		isFire = false;
	}
	public void isExitGame() {
		// The activeSelf check stops a second press from restarting the open animation.
		if (!backgroundExit.activeSelf) {
			foreach (GameObject levelArrow in levelController.arrows) {
				levelArrow.SetActive (false);
			}
			// SetParent makes the panel the canvas's last child, so it draws above the other
			// canvas UI.
			backgroundExit.transform.SetParent (canvas.transform);
			// Both joysticks stop acting while the exit panel is shown.
			GetComponent<Sample> ()._JoystickRight.GetComponent<Joystick> ().isAction = false;
			GetComponent<Sample> ()._JoystickLeft.GetComponent<Joystick> ().isAction = false;
			SetiTween (backgroundExit.gameObject);
			menuButton.GetComponent<Image> ().sprite = homeLight;
		}
	}
	public void isExitGameDie() {
		// Unlike isExitGame, this panel is shown at once without a slide or fade.
		if (!backgroundExitDie.activeSelf) {
			GetComponent<Sample> ()._JoystickRight.GetComponent<Joystick> ().isAction = false;
			GetComponent<Sample> ()._JoystickLeft.GetComponent<Joystick> ().isAction = false;
			backgroundExitDie.SetActive (true);
			menuButton.GetComponent<Image> ().sprite = homeLight;
		}
		// The zombie offer panel is hidden even when the exit panel was already open.
		makeZombie.SetActive (false);
	}

	IEnumerator regenerationHealth() {
		regen = false;
		yield return new WaitForSeconds(1);
		// Adds 0.5% of maximum health per call, e.g. 1 point when allHealth is 200; regen is false
		// during the one-second wait so the caller does not start overlapping runs. A hero who died
		// during the wait gets nothing.
		if (!isDie) health += allHealth / 200;
		// The bar is redrawn even when the hero is dead and no health was added.
		heroHealth.GetComponent<Image>().fillAmount = health / allHealth;
		regen = true;
	}

	/// <summary>
	/// Death sequence: input is disabled, a death sound matching the hero's gender plays, and the
	/// death animation is triggered after one yield.
	/// </summary>
	IEnumerator SetZombie() {
		this.GetComponent<Sample>().enabled = false;
		if (genderMan) {
			InstMusic(die[Random.Range(0, die.Count)]);
		} else {
			InstMusic(dieWoman[Random.Range(0, dieWoman.Count)]);
		}
		yield return new WaitForSeconds(0);
		animator.SetTrigger ("Die1");
		// Assumes the first weapons.Count children are the weapon objects, in the same order as
		// the list.
		for (int i = 0; i < weapons.Count; i++) {
			this.transform.GetChild (i).GetComponent<Shooting>().enabled = false;
		}
		for (int i = 0; i < this.transform.childCount; i++) {
			if (this.transform.GetChild (i).GetComponent<MeshCollider> ()) {
				this.transform.GetChild (i).GetComponent<MeshCollider> ().enabled = false;
			}
		}
		for (int i = 0; i < weapons.Count; i++) {
			this.transform.GetChild (i).gameObject.SetActive (false);
		}
		for (int i = 0; i < weapons.Count; i++) {
			weapons [i].gameObject.SetActive (false);
		}
		// This wait runs in scaled time, before time is frozen at the end.
		yield return new WaitForSeconds(2);
		makeZombie.SetActive (true);
		// One random material from the set for the saved Person value (0 to 5) goes on every body
		// part, so all parts match. Any other value leaves the materials unchanged.
		if (PlayerPrefs.GetInt ("Person") == 0) {
			int randomZombTrump = Random.Range(0,zombieTrump.Count);
			for (int i = 0; i < personParts.Count; i++) {
				personParts [i].GetComponent<SkinnedMeshRenderer> ().material = zombieTrump [randomZombTrump];
			}
		} else if (PlayerPrefs.GetInt ("Person") == 2) {
			int randomZombTrump = Random.Range (0, zombieTrump_FatWoman.Count);
			for (int i = 0; i < personParts.Count; i++) {
				personParts [i].GetComponent<SkinnedMeshRenderer> ().material = zombieTrump_FatWoman [randomZombTrump];
			}
		} else if (PlayerPrefs.GetInt ("Person") == 4) {
			int randomZombTrump = Random.Range (0, zombieTrump_FatMan.Count);
			for (int i = 0; i < personParts.Count; i++) {
				personParts [i].GetComponent<SkinnedMeshRenderer> ().material = zombieTrump_FatMan [randomZombTrump];
			}
		} else if (PlayerPrefs.GetInt ("Person") == 1) {
			int randomZombTrump = Random.Range (0, zombieTrumpRambo.Count);
			for (int i = 0; i < personParts.Count; i++) {
				personParts [i].GetComponent<SkinnedMeshRenderer> ().material = zombieTrumpRambo [randomZombTrump];
			}
		} else if (PlayerPrefs.GetInt ("Person") == 3) {
			int randomZombTrump = Random.Range (0, zombieTrump_FatWoman_Cat.Count);
			for (int i = 0; i < personParts.Count; i++) {
				personParts [i].GetComponent<SkinnedMeshRenderer> ().material = zombieTrump_FatWoman_Cat [randomZombTrump];
			}
		} else if (PlayerPrefs.GetInt ("Person") == 5) {
			int randomZombTrump = Random.Range (0, zombieTrump_FatMan_Freddy.Count);
			for (int i = 0; i < personParts.Count; i++) {
				personParts [i].GetComponent<SkinnedMeshRenderer> ().material = zombieTrump_FatMan_Freddy [randomZombTrump];
			}
		}
		// Freezes the game behind the makeZombie panel until IamZombie or IamNoZombie sets the
		// time scale back to 1.
		Time.timeScale = 0;
	}
	/// <summary>
	/// Faces the brain and sets regenFromBrain. Walk and attack are cleared so the eating animation
	/// is the only one playing.
	/// </summary>
	public void EatBrain() {

		this.transform.LookAt(brain.transform);
		regenFromBrain = true;
		animator.SetBool ("isWalk", false);
		animator.SetBool("attackAsZombie", false);
		animator.SetBool ("eating", true);
	}
	public void StopEatBrain() {
		regenFromBrain = false;
		animator.SetBool ("eating", false);
	}
	/// <summary>
	/// Revives the hero as a zombie. Speed grows by a quarter, e.g. 8 becomes 10.
	/// </summary>
	public void IamZombie() {
		aimTexture.GetComponent<Image>().enabled = false;
		speed += speed / 4;
		// Time must run again before CloseiTween, because SetNoActive's fade steps by
		// Time.deltaTime, which is zero while time is frozen.
		Time.timeScale = 1;
		// A child under aim is taken to be a carried cart. It is dropped and the rainbow bar is
		// emptied.
		if (aim.childCount > 0) {
			cart = aim.GetChild (0).gameObject;
			isCart = false;
			cart.GetComponent<ForCart>().enabled = true;
			cart.GetComponent<ForCart> ().DropCart ();
			rainbowFull.GetComponent<Image>().fillAmount = 0;
		}
		allHealth = 100;
		health = 100;
		heroHealth.GetComponent<Image> ().sprite = zombHealth;
		forZombieAttack.GetComponent<Image> ().sprite = zombAttack;
		forZombieMove.GetComponent<Image> ().sprite = zombMove;
		forZombiePlace.GetComponent<Image> ().sprite = zombPlace;
		animator.SetBool("isZombie", true);
		grenadeFire.SetActive(false);
		grenadeFlash.SetActive(false);
		mine.SetActive(false);
		health_little.SetActive(false);
		health_big.SetActive(false);
		task_button.SetActive(false);
		money.SetActive(false);
		moneyProgress.enabled = false;
		change.SetActive(false);
		itemsCount.SetActive(false);
		armor.transform.parent.gameObject.SetActive(false);
		weaponSprite.SetActive(false);
		ammoNormButton.SetActive(false);
		ammo.SetActive (false);
		NormAmmo.SetActive (false);
		moneyStatus.SetActive(false);
		normAmmo.SetActive(false);
		CloseiTween(makeZombie);
		health = allHealth;
		heroHealth.GetComponent<Image>().fillAmount = health / allHealth;
		// Movement moves from the NavMeshAgent to a non-kinematic Rigidbody with gravity, and the
		// BoxCollider stops being a trigger so it collides solidly.
		Rigidbody rigidbody = this.GetComponent<Rigidbody>();
		this.GetComponent<Sample>().enabled = false;
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		this.GetComponent<NavMeshAgent>().enabled = false;
		personParts[0].transform.GetComponent<CapsuleCollider>().enabled = false;
		this.GetComponent<BoxCollider>().isTrigger = false;
		joystick.raycastTarget = false;
		countToZombie = 0;
		StartCoroutine ("WakeUpHero", personParts[0].gameObject);
	}

	/// <summary>
	/// Declines the zombie offer: the panel is hidden at once and time is restored before the death
	/// routine starts.
	/// </summary>
	public void IamNoZombie() {
		makeZombie.SetActive(false);
		Time.timeScale = 1;
		StartCoroutine("DieCharacter");
	}

	IEnumerator SetVoice() {
		// The int Range upper bound is exclusive, so every clip in the list can be picked; the
		// same holds in SetEating.
		InstMusic(zombieVoice[Random.Range(0, zombieVoice.Count)]);
		// isVoice becomes true only after a random whole-second pause of 5 to 14 seconds, which
		// spaces out zombie sounds.
		yield return new WaitForSeconds(Random.Range(5, 15));
		isVoice = true;
	}

	IEnumerator SetEating() {
		InstMusic(zombieEating[Random.Range(0, zombieEating.Count)]);
		yield return new WaitForSeconds(Random.Range(5, 15));
		isVoice = true;
	}

	/// <summary>
	/// Blinks the health image once: hidden for 0.1 s after a 0.4 s delay, then isChange is
	/// cleared.
	/// </summary>
	IEnumerator SetLifeZombie() {
		yield return new WaitForSeconds(0.4f);
		heroHealthImage.enabled = false;
		yield return new WaitForSeconds(0.1f);
		heroHealthImage.enabled = true;
		isChange = false;
	}

	/// <summary>
	/// Hides healthZombie after 0.2 s and clears isEatOneTime 0.2 s later, 0.4 s after the start.
	/// </summary>
	IEnumerator EatOnes() {
		yield return new WaitForSeconds(0.2f);
		healthZombie.SetActive (false);
		yield return new WaitForSeconds(0.2f);
		isEatOneTime = false;
	}
}
