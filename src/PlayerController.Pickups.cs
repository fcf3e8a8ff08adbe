/*
 * Handles what happens when the player's collider enters a trigger. Health packs restore part of
 * max health and ammo boxes add a random, scene-scaled amount to every matching weapon. Money
 * pickups add to two stored counters, and carts, boxes and cash desks show buttons or set fields
 * on this class. Each pickup branch returns the touched object's parent to GameObjectPool and
 * spawns a pooled "+N" label on the canvas just above the player's screen position. Two small
 * methods close panels through CloseiTween.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using Facebook.Unity;

public partial class PlayerController : MonoBehaviour, IRewardedVideoAdListener {
	/// <summary>
	/// Tags are tested in order and only the first match runs. Most branches are skipped while
	/// isZombie, but the Fire and Casses branches are not.
	/// </summary>
	void OnTriggerEnter(Collider other){
		// Health is only taken below full health, so at full health the pack stays in the scene
		// and can be picked up later.
		if(other.tag == "healthUp" && health < allHealth && !isZombie){
			
			// The player's viewport position is read before anything changes, so the label can be
			// placed 0.2 viewport heights above the player.
			float xC = cam.WorldToViewportPoint(transform.position).x;
			float yC = cam.WorldToViewportPoint(transform.position).y;
			// Adds half of max health, then the clamp below caps it. For example, allHealth 100
			// and health 70 gives 120, which becomes 100.
			health += allHealth / 2f;
			for(int j = 0; j < personParts.Count; j++){
				// sharedMaterial is the asset shared by every renderer using it, so resetting its
				// colour to white affects all objects with that material, not just this player.
				personParts[j].gameObject.GetComponent<SkinnedMeshRenderer>().sharedMaterial.color = Color.white;
			}
			if(health > allHealth){
				health = allHealth;
			}
			// The bar's fill is the clamped ratio, always between 0 and 1 here.
			heroHealth.GetComponent<Image>().fillAmount = health / allHealth;
			// The trigger collider is on a child of the pickup, so the whole parent object goes
			// back to the pool.
			GameObjectPool.Unspawn(other.transform.parent.gameObject);
			GameObject healthAndAmmoPlayer = GameObjectPool.Spawn(plusAmmoAndHealth, transform.position, Quaternion.Euler(0, 0, 0));
			healthAndAmmoPlayer.GetComponent<Text>().text = "+50";
			// SetParent keeps the world scale by default, so the local scale is reset to 1 after
			// the label moves under the canvas.
			healthAndAmmoPlayer.transform.SetParent(canvas.transform);
			healthAndAmmoPlayer.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			// The label is positioned in screen pixels converted from the saved viewport point.
			healthAndAmmoPlayer.GetComponent<RectTransform>().position = cam.ViewportToScreenPoint(new Vector3(xC, yC + 0.2f, 0));
			InstMusic(pickUp);
			
			// Picking up health while burning starts DeactiveFireInMoment. It is started by name,
			// which also lets it be stopped by name.
			if(isFire){
				StartCoroutine("DeactiveFireInMoment");
			}
		} else if(other.tag == "healthUpMini" && health < allHealth && !isZombie){
			float xC = cam.WorldToViewportPoint(transform.position).x;
			float yC = cam.WorldToViewportPoint(transform.position).y;
			// The mini pack adds a quarter of max health. For example, allHealth 100 and health 90
			// gives 115, which is clamped to 100.
			health += allHealth / 4f;
			for(int j = 0; j < personParts.Count; j++){
				personParts[j].gameObject.GetComponent<SkinnedMeshRenderer>().sharedMaterial.color = Color.white;
			}
			if(health > allHealth){
				health = allHealth;
			}
			heroHealth.GetComponent<Image>().fillAmount = health / allHealth;
			GameObjectPool.Unspawn(other.transform.parent.gameObject);
			GameObject healthAndAmmoPlayer = GameObjectPool.Spawn(plusAmmoAndHealth, transform.position, Quaternion.Euler(0, 0, 0));
			healthAndAmmoPlayer.GetComponent<Text>().text = "+25";
			healthAndAmmoPlayer.transform.SetParent(canvas.transform);
			healthAndAmmoPlayer.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			healthAndAmmoPlayer.GetComponent<RectTransform>().position = cam.ViewportToScreenPoint(new Vector3(xC, yC + 0.2f, 0));
			InstMusic(pickUp);
			
			if(isFire){
				StartCoroutine("DeactiveFireInMoment");
			}
		} else if(other.tag == "ammoAK" && !isZombie){
			
			float xC = cam.WorldToViewportPoint(transform.position).x;
			float yC = cam.WorldToViewportPoint(transform.position).y;
			// The integer Random.Range excludes its maximum, so this yields 3 to 12.
			int ammoPlus = UnityEngine.Random.Range(3, 13);
			// scene / 2 is integer division done first. Scene 5 with a roll of 7 gives 2 * 7 = 14,
			// while scene 0 or 1 gives 0 ammo.
			ammoPlus = scene / 2 * ammoPlus;
			// The loop starts at 1, so the weapon at index 0 never gets ammo here. Ammo goes to
			// the player's j-th child, so child order must match the weapons list.
			for(int j = 1; j < weapons.Count; j++){
				if(weapons[j].name == "AutoGun"){
					transform.GetChild(j).GetComponent<Shooting>().allAmmo += ammoPlus;
				}
			}
			
			GameObjectPool.Unspawn(other.transform.parent.gameObject);
			GameObject healthAndAmmoPlayer = GameObjectPool.Spawn(plusAmmoAndHealth, transform.position, Quaternion.Euler(0, 0, 0));
			// The icon is loaded from Resources by the pickup sprite's name. If no Sprite of that
			// name exists under a Resources folder, the cast gives null.
			healthAndAmmoPlayer.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(other.transform.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite);
			healthAndAmmoPlayer.GetComponent<Text>().text = "+" + ammoPlus;
			healthAndAmmoPlayer.transform.SetParent(canvas.transform);
			healthAndAmmoPlayer.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			healthAndAmmoPlayer.GetComponent<RectTransform>().position = cam.ViewportToScreenPoint(new Vector3(xC, yC + 0.2f, 0));
			InstMusic(pickUpAmmo);
		} else if(other.tag == "ammoRevolver" && !isZombie){
			
			float xC = cam.WorldToViewportPoint(transform.position).x;
			float yC = cam.WorldToViewportPoint(transform.position).y;
			// Same roll as the other small-arms boxes: 3 to 12, times scene / 2.
			int ammoPlus = UnityEngine.Random.Range(3, 13);
			ammoPlus = scene / 2 * ammoPlus;
			for(int j = 1; j < weapons.Count; j++){
				if(weapons[j].name == "Revolver"){
					transform.GetChild(j).GetComponent<Shooting>().allAmmo += ammoPlus;
				}
			}
			
			GameObjectPool.Unspawn(other.transform.parent.gameObject);
			GameObject healthAndAmmoPlayer = GameObjectPool.Spawn(plusAmmoAndHealth, transform.position, Quaternion.Euler(0, 0, 0));
			healthAndAmmoPlayer.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(other.transform.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite);
			healthAndAmmoPlayer.GetComponent<Text>().text = "+" + ammoPlus;
			healthAndAmmoPlayer.transform.SetParent(canvas.transform);
			healthAndAmmoPlayer.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			healthAndAmmoPlayer.GetComponent<RectTransform>().position = cam.ViewportToScreenPoint(new Vector3(xC, yC + 0.2f, 0));
			InstMusic(pickUpAmmo);
		} else if(other.tag == "ammoRiffle" && !isZombie){
			
			float xC = cam.WorldToViewportPoint(transform.position).x;
			float yC = cam.WorldToViewportPoint(transform.position).y;
			int ammoPlus = UnityEngine.Random.Range(3, 13);
			ammoPlus = scene / 2 * ammoPlus;
			for(int j = 1; j < weapons.Count; j++){
				// One rifle box feeds every weapon named Rifle or Double.
				if(weapons[j].name == "Rifle" || weapons[j].name == "Double"){
					transform.GetChild(j).GetComponent<Shooting>().allAmmo += ammoPlus;
				}
			}
			
			GameObjectPool.Unspawn(other.transform.parent.gameObject);
			GameObject healthAndAmmoPlayer = GameObjectPool.Spawn(plusAmmoAndHealth, transform.position, Quaternion.Euler(0, 0, 0));
			healthAndAmmoPlayer.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(other.transform.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite);
			healthAndAmmoPlayer.GetComponent<Text>().text = "+" + ammoPlus;
			healthAndAmmoPlayer.transform.SetParent(canvas.transform);
			healthAndAmmoPlayer.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			healthAndAmmoPlayer.GetComponent<RectTransform>().position = cam.ViewportToScreenPoint(new Vector3(xC, yC + 0.2f, 0));
			InstMusic(pickUpAmmo);
		} else if(other.tag == "ammoM16" && !isZombie){
			
			float xC = cam.WorldToViewportPoint(transform.position).x;
			float yC = cam.WorldToViewportPoint(transform.position).y;
			int ammoPlus = UnityEngine.Random.Range(3, 13);
			ammoPlus = scene / 2 * ammoPlus;
			for(int j = 1; j < weapons.Count; j++){
				// Every weapon entry named M16 from index 1 on receives the same amount.
				if(weapons[j].name == "M16"){
					transform.GetChild(j).GetComponent<Shooting>().allAmmo += ammoPlus;
				}
			}
			
			GameObjectPool.Unspawn(other.transform.parent.gameObject);
			GameObject healthAndAmmoPlayer = GameObjectPool.Spawn(plusAmmoAndHealth, transform.position, Quaternion.Euler(0, 0, 0));
			healthAndAmmoPlayer.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(other.transform.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite);
			healthAndAmmoPlayer.GetComponent<Text>().text = "+" + ammoPlus;
			healthAndAmmoPlayer.transform.SetParent(canvas.transform);
			healthAndAmmoPlayer.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			healthAndAmmoPlayer.GetComponent<RectTransform>().position = cam.ViewportToScreenPoint(new Vector3(xC, yC + 0.2f, 0));
			InstMusic(pickUpAmmo);
		} else if(other.tag == "ammoDesert" && !isZombie){
			
			float xC = cam.WorldToViewportPoint(transform.position).x;
			float yC = cam.WorldToViewportPoint(transform.position).y;
			int ammoPlus = UnityEngine.Random.Range(3, 13);
			ammoPlus = scene / 2 * ammoPlus;
			for(int j = 1; j < weapons.Count; j++){
				// Same matching by weapon name, here Desert.
				if(weapons[j].name == "Desert"){
					transform.GetChild(j).GetComponent<Shooting>().allAmmo += ammoPlus;
				}
			}
			
			GameObjectPool.Unspawn(other.transform.parent.gameObject);
			GameObject healthAndAmmoPlayer = GameObjectPool.Spawn(plusAmmoAndHealth, transform.position, Quaternion.Euler(0, 0, 0));
			healthAndAmmoPlayer.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(other.transform.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite);
			healthAndAmmoPlayer.GetComponent<Text>().text = "+" + ammoPlus;
			healthAndAmmoPlayer.transform.SetParent(canvas.transform);
			healthAndAmmoPlayer.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			healthAndAmmoPlayer.GetComponent<RectTransform>().position = cam.ViewportToScreenPoint(new Vector3(xC, yC + 0.2f, 0));
			InstMusic(pickUpAmmo);
		} else if(other.tag == "ammoUzi" && !isZombie){
			
			float xC = cam.WorldToViewportPoint(transform.position).x;
			float yC = cam.WorldToViewportPoint(transform.position).y;
			int ammoPlus = UnityEngine.Random.Range(3, 13);
			ammoPlus = scene / 2 * ammoPlus;
			for(int j = 1; j < weapons.Count; j++){
				// Same matching by weapon name, here Uzi.
				if(weapons[j].name == "Uzi"){
					transform.GetChild(j).GetComponent<Shooting>().allAmmo += ammoPlus;
				}
			}
			
			GameObjectPool.Unspawn(other.transform.parent.gameObject);
			GameObject healthAndAmmoPlayer = GameObjectPool.Spawn(plusAmmoAndHealth, transform.position, Quaternion.Euler(0, 0, 0));
			healthAndAmmoPlayer.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(other.transform.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite);
			healthAndAmmoPlayer.GetComponent<Text>().text = "+" + ammoPlus;
			healthAndAmmoPlayer.transform.SetParent(canvas.transform);
			healthAndAmmoPlayer.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			healthAndAmmoPlayer.GetComponent<RectTransform>().position = cam.ViewportToScreenPoint(new Vector3(xC, yC + 0.2f, 0));
			InstMusic(pickUpAmmo);
		}  else if(other.tag == "ammoThompson" && !isZombie){
			
			float xC = cam.WorldToViewportPoint(transform.position).x;
			float yC = cam.WorldToViewportPoint(transform.position).y;
			// Larger roll of 10 to 39. At scene 4 a roll of 20 gives 2 * 20 = 40.
			int ammoPlus = UnityEngine.Random.Range(10, 40);
			ammoPlus = scene / 2 * ammoPlus;
			for(int j = 1; j < weapons.Count; j++){
				if(weapons[j].name == "Thompson"){
					transform.GetChild(j).GetComponent<Shooting>().allAmmo += ammoPlus;
				}
			}
			
			GameObjectPool.Unspawn(other.transform.parent.gameObject);
			GameObject healthAndAmmoPlayer = GameObjectPool.Spawn(plusAmmoAndHealth, transform.position, Quaternion.Euler(0, 0, 0));
			healthAndAmmoPlayer.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(other.transform.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite);
			healthAndAmmoPlayer.GetComponent<Text>().text = "+" + ammoPlus;
			healthAndAmmoPlayer.transform.SetParent(canvas.transform);
			healthAndAmmoPlayer.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			healthAndAmmoPlayer.GetComponent<RectTransform>().position = cam.ViewportToScreenPoint(new Vector3(xC, yC + 0.2f, 0));
			InstMusic(pickUpAmmo);
		} else if(other.tag == "ammoLauncher" && !isZombie){
			
			float xC = cam.WorldToViewportPoint(transform.position).x;
			float yC = cam.WorldToViewportPoint(transform.position).y;
			// A roll of only 1 or 2, so at scene 2 or 3 this gives 1 or 2 rounds.
			int ammoPlus = UnityEngine.Random.Range(1, 3);
			ammoPlus = scene / 2 * ammoPlus;
			for(int j = 1; j < weapons.Count; j++){
				if(weapons[j].name == "Launcher"){
					transform.GetChild(j).GetComponent<Shooting>().allAmmo += ammoPlus;
				}
			}
			
			GameObjectPool.Unspawn(other.transform.parent.gameObject);
			GameObject healthAndAmmoPlayer = GameObjectPool.Spawn(plusAmmoAndHealth, transform.position, Quaternion.Euler(0, 0, 0));
			healthAndAmmoPlayer.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(other.transform.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite);
			healthAndAmmoPlayer.GetComponent<Text>().text = "+" + ammoPlus;
			healthAndAmmoPlayer.transform.SetParent(canvas.transform);
			healthAndAmmoPlayer.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			healthAndAmmoPlayer.GetComponent<RectTransform>().position = cam.ViewportToScreenPoint(new Vector3(xC, yC + 0.2f, 0));
			InstMusic(pickUpAmmo);
		} else if(other.tag == "ammoGattling" && !isZombie){
			
			float xC = cam.WorldToViewportPoint(transform.position).x;
			float yC = cam.WorldToViewportPoint(transform.position).y;
			// Same 10 to 39 range as the Thompson box.
			int ammoPlus = UnityEngine.Random.Range(10, 40);
			ammoPlus = scene / 2 * ammoPlus;
			for(int j = 1; j < weapons.Count; j++){
				if(weapons[j].name == "Gattling"){
					transform.GetChild(j).GetComponent<Shooting>().allAmmo += ammoPlus;
				}
			}
			
			GameObjectPool.Unspawn(other.transform.parent.gameObject);
			GameObject healthAndAmmoPlayer = GameObjectPool.Spawn(plusAmmoAndHealth, transform.position, Quaternion.Euler(0, 0, 0));
			healthAndAmmoPlayer.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(other.transform.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite);
			healthAndAmmoPlayer.GetComponent<Text>().text = "+" + ammoPlus;
			healthAndAmmoPlayer.transform.SetParent(canvas.transform);
			healthAndAmmoPlayer.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			healthAndAmmoPlayer.GetComponent<RectTransform>().position = cam.ViewportToScreenPoint(new Vector3(xC, yC + 0.2f, 0));
			InstMusic(pickUpAmmo);
		} else if(other.tag == "ammoBaks" && !isZombie){
			float xC = cam.WorldToViewportPoint(transform.position).x;
			float yC = cam.WorldToViewportPoint(transform.position).y;
			int money;
			// The money value is read from the collider's own object, not its parent. A stored 0
			// means a random 33 to 65 scaled by scene / 2; any other value is used as is.
			if(other.GetComponent<ForAmmoAndHealth>().money == 0){
				money = UnityEngine.Random.Range(33,66);
				money = scene / 2 * money;
			} else {
				money = other.GetComponent<ForAmmoAndHealth>().money;
			}
			// Both the total and the per-level counter grow by the same amount and are saved at
			// once.
			PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + money);
			PlayerPrefs.SetInt("LevelMoney", PlayerPrefs.GetInt("LevelMoney") + money);
			PlayerPrefs.Save();
			// this.money is the HUD field, not the local money amount above.
			this.money.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Money").ToString();
			GameObjectPool.Unspawn(other.transform.parent.gameObject);
			// The minusMoney display is reused for gains, turned green and given a plus sign.
			minusMoney.GetComponentInChildren<Text>().color = Color.green;
			minusMoney.GetComponentInChildren<Text>().text = "+" + money.ToString();
			// The cash sound plays only when genderMan is true, chosen at random from baks.
			if(genderMan){
				InstMusic(baks[UnityEngine.Random.Range(0,baks.Count)]);
			}
				
			// At 1000 or more the level counter resets to 0 and WomanWithBomb runs. For example,
			// 980 + 40 = 1020 becomes 0, and the extra 20 is not carried over.
			if(PlayerPrefs.GetInt("LevelMoney") >= 1000){
				PlayerPrefs.SetInt("LevelMoney", 0);
				WomanWithBomb();
			}
		} else if(other.tag == "Fire"){
			// Burning starts only if not already burning, and zombies can burn too.
			if(!isFire){
				StartCoroutine("DeactiveFire");
			}
		} else if(other.tag == "Cart" && !isZombie){
			// While holding a cart, touching a different cart with items offers the take-from-cart
			// button and stores it in secondCart. The held cart itself and empty carts are
			// ignored.
			if(isCart){
				if(cart != null && cart.gameObject != other.gameObject && other.gameObject.GetComponent<ForCartMass>().getUpedItems.Count > 0){
					buttonTakeItemsFromCart.SetActive(true);
					secondCart = other.gameObject;
				}
			} else if(!isCart && other.transform.parent == null){
				buttonTake.SetActive(true);
				cart = other.gameObject;
			}
			
		} else if(other.tag == "Box" && !isZombie){
			// item is recorded before the cart check, so it holds the last box touched even
			// without a cart.
			item = other.gameObject;
			if(isCart){
				ForBox forBox = other.GetComponent<ForBox>();
				// The take button shows only if the held cart's maxMass is at least this box's
				// massBox.
				if(cart != null && cart.GetComponent<ForCartMass>().maxMass >= item.GetComponent<ForBox>().massBox){
					buttonTakeItem.SetActive(true);
					// The sale panel is rewritten only when its sprite differs, so touching the
					// same box again leaves it alone.
					if(imageSale.sprite != forBox.imageSaleOff){
						imageSale.sprite = forBox.imageSaleOff;
						saleOld.text = "$" + forBox.sell;
						// The discounted price is sell scaled by the remaining percent, computed
						// in float. For example, sell 200 with saleOff 25 gives 200 / 100 * 75 =
						// 150.
						saleNew.text = "$" + (forBox.sell / 100f * (100f - forBox.saleOff));
					}
				} else {
					
					// Reached when there is no cart or the box is too heavy, and it enables
					// changeSpriteBig on rainbowEmpty.
					rainbowEmpty.GetComponent<changeSpriteBig>().enabled = true;
				}
			} else {
				// Without a cart, any shown take-item button is hidden.
				buttonTakeItem.SetActive(false);
			}
		} else if(other.tag == "Casses"){
			// Standing at a cash desk: what is taken out of the cart there is bought
			// (GetOutBoxes) until OnTriggerExit. In the first game the desk's rule shows.
			OnCasses = true;
			GetComponent<ForRules>().OnCass();
		}
	}
	/// <summary>
	/// Closes the ads panel through CloseiTween on its GameObject.
	/// </summary>
	public void CloseAds(){
		CloseiTween(backgroundShowAds.gameObject);
	}
	/// <summary>
	/// Closes the emergency panel the same way.
	/// </summary>
	public void CloseEmergency(){
		CloseiTween(backgroundShowEmergency.gameObject);
	}
}
