/*
 * Runs a pooled blood puddle that grows to half scale, starts fading after 20 seconds, and is
 * reset and returned to the pool after 30. Entering it marks players, bots and zombies, and may
 * give carts trail effects. Leaving it sets their bloody-footstep flags. Standing within one unit
 * of its centre, after a lucky roll on entry, can make a player or ordinary bot slip, drop any
 * cart, and get up again through the controller's coroutines. The "Blood" PlayerPrefs setting
 * chooses red or green trails, and a white puddle tints red trails white.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class ForBlood : MonoBehaviour {
	public float speedSize = 1f;
	public float speedColor = 0.5f;
	private bool isReady;
	/// <summary>
	/// Set on each player entry: 2 means the 5% slip roll succeeded and OnTriggerStay may trip the
	/// player; it drops back to 1 once the player comes within range.
	/// </summary>
	private int slipOnBloodPlayer;
	private int slipOnBloodBot;
	public GameObject audioForLevel;
	/// <summary>
	/// Cached tint from Start; white changes the trail tint and the footstep flag, and any other
	/// colour gets dark-red trails and the isBloodStepZombie flag.
	/// </summary>
	private Color myColor;

	void Start () {
		myColor = transform.GetComponent<SpriteRenderer> ().color;
	}

	void Update () {
		// Scale grows by speedSize per second until x reaches 0.5; at the default of 1, a puddle
		// starting from zero reaches full size in about half a second.
		if (transform.localScale.x < 0.5f) {
			transform.localScale = new Vector3 (transform.localScale.x + Time.deltaTime * speedSize,
				transform.localScale.y + Time.deltaTime * speedSize, transform.localScale.z + Time.deltaTime * speedSize);
		}

		if (isReady) {
			// At the default speedColor of 0.5, alpha goes from 1 to 0 after 2 of the 10 fading
			// seconds and keeps decreasing until the reset.
			myColor.a -= Time.deltaTime * speedColor;
			transform.GetComponent<SpriteRenderer> ().color = myColor;
		}
	}

	void OnEnable () {
		// Started by name on every enable, so each reuse from the pool gets a fresh 30-second
		// lifetime.
		StartCoroutine ("DeselectBlood");
	}

	IEnumerator DeselectBlood () {
		yield return new WaitForSeconds (20f);
		isReady = true;
		yield return new WaitForSeconds (10f);
		isReady = false;
		// A pooled puddle must come back opaque with its own tint, so its cached colour is opaque
		// again, red blood returns to dark red and the rest to white.
		myColor.a = 1f;
		if (myColor != Color.white) {
			transform.GetComponent<SpriteRenderer> ().color = new Color (0.5f, 0f, 0f, 1f);
		} else
			transform.GetComponent<SpriteRenderer> ().color = Color.white;
		// Zero scale makes the next spawn grow again from nothing in Update.
		transform.localScale = Vector3.zero;
		GameObjectPool.Unspawn(transform.gameObject);
	}
		

	void OnTriggerEnter(Collider person){
		if (person.CompareTag("Player") & person.name != "Player") {
			GameObject player = person.transform.parent.parent.gameObject;
			PlayerController move = player.GetComponent<PlayerController> ();
			
			// A 5-in-100 chance (rolls 0 to 4) arms a slip and a body trail; otherwise the puddle
			// only stains.
			if (Random.Range (0, 100) < 5) {
				slipOnBloodPlayer = 2;
				move.isBloodTrackBody = true;
			} else {
				slipOnBloodPlayer = 1;
			}
			
			if (move) {
				if (move.isCart) {
					ForCartMass cart = move.aim.GetChild (0).GetComponent<ForCartMass> ();
					move.isBloodTrack = true;
					// Trails spawn only while the first wheel anchor has no child, so a cart that
					// already trails gets no second pair.
					if (cart.forWheel1.transform.childCount == 0 & move.isBloodTrack == true) {
						GameObject wheel1 = null, wheel2 = null;
						// With a "Blood" setting other than red or green, the wheels stay null and
						// no trails are laid, as no blood is shown then.
						if (PlayerPrefs.GetString ("Blood") == "red") {
							wheel1 = GameObjectPool.Spawn (move.wheel, cart.forWheel1.transform.position, cart.forWheel1.transform.rotation);
							wheel2 = GameObjectPool.Spawn (move.wheel, cart.forWheel2.transform.position, cart.forWheel2.transform.rotation);
							if (myColor == Color.white) {
								wheel1.GetComponent<TrailRenderer> ().materials [0].SetColor ("_TintColor", Color.white);
								wheel2.GetComponent<TrailRenderer> ().materials [0].SetColor ("_TintColor", Color.white);
							} else {
								wheel1.GetComponent<TrailRenderer> ().materials [0].SetColor ("_TintColor", new Color(0.55f, 0f, 0f, 1f));
								wheel2.GetComponent<TrailRenderer> ().materials [0].SetColor ("_TintColor", new Color(0.55f, 0f, 0f, 1f));
							}
						} else if (PlayerPrefs.GetString ("Blood") == "green") {
							wheel1 = GameObjectPool.Spawn (move.wheel_green, cart.forWheel1.transform.position, cart.forWheel1.transform.rotation);
							wheel2 = GameObjectPool.Spawn (move.wheel_green, cart.forWheel2.transform.position, cart.forWheel2.transform.rotation);
						}
						// wheel1 is null only when no blood colour matched, so this check also
						// guards wheel2.
						if (wheel1) {
							wheel1.transform.parent = cart.forWheel1.transform;
							wheel2.transform.parent = cart.forWheel2.transform;
							wheel1.transform.GetComponent<TrailRenderer> ().Clear ();
							wheel2.transform.GetComponent<TrailRenderer> ().Clear ();
							cart.IsBloodTrack = true;
						}
					}
				}
				// Resets the player's Sample alphaStep to 1 on every entry, whether a cart is
				// pushed or not.
				player.GetComponent<Sample> ().alphaStep = 1f;
			}
		} else if (person.CompareTag ("Enemy")) {
			// Enemies carry this collider on a direct child, unlike players, whose controller is
			// two parents up.
			GameObject personPart = person.transform.parent.gameObject;
			BasePersonController move = personPart.GetComponent<BasePersonController> ();
			
			if (Random.Range (0, 100) < 5) {
				slipOnBloodBot = 2;
				move.isBloodTrackBody = true;
			} else {
				slipOnBloodBot = 1;
			}
			
			if (move) {
				// An enemy counts as pushing a cart when its aim holds a child; the trail steps
				// then mirror the player branch.
				if (move.aim.childCount > 0) {
					ForCartMass cart = move.aim.GetChild (0).GetComponent<ForCartMass> ();
					move.isBloodTrack = true;
					if (cart.forWheel1.transform.childCount == 0 & move.isBloodTrack == true) {
						GameObject wheel1 = null, wheel2 = null;
						if (PlayerPrefs.GetString ("Blood") == "red") {
							wheel1 = GameObjectPool.Spawn (move.wheel, cart.forWheel1.transform.position, cart.forWheel1.transform.rotation);
							wheel2 = GameObjectPool.Spawn (move.wheel, cart.forWheel2.transform.position, cart.forWheel2.transform.rotation);
							
							if (myColor == Color.white) {
								wheel1.GetComponent<TrailRenderer> ().materials [0].SetColor ("_TintColor", Color.white);
								wheel2.GetComponent<TrailRenderer> ().materials [0].SetColor ("_TintColor", Color.white);
							} else {
								wheel1.GetComponent<TrailRenderer> ().materials [0].SetColor ("_TintColor", new Color(0.55f, 0f, 0f, 1f));
								wheel2.GetComponent<TrailRenderer> ().materials [0].SetColor ("_TintColor", new Color(0.55f, 0f, 0f, 1f));
							}
						} else if (PlayerPrefs.GetString ("Blood") == "green") {
							wheel1 = GameObjectPool.Spawn (move.wheel_green, cart.forWheel1.transform.position, cart.forWheel1.transform.rotation);
							wheel2 = GameObjectPool.Spawn (move.wheel_green, cart.forWheel2.transform.position, cart.forWheel2.transform.rotation);
						}
						if (wheel1) {
							wheel1.transform.parent = cart.forWheel1.transform;
							wheel2.transform.parent = cart.forWheel2.transform;
							wheel1.transform.GetComponent<TrailRenderer> ().Clear ();
							wheel2.transform.GetComponent<TrailRenderer> ().Clear ();
							cart.IsBloodTrack = true;
						}
					}
				}
				move.alphaStep = 1f;
			}
		} else if (person.CompareTag("Zombie")) {
			// Zombies get no slip roll or trail, only the alphaStep reset.
			Zombie zombie = person.transform.parent.GetComponent<Zombie> ();
			zombie.alphaStep = 1f;
		}
	}

	/// <summary>
	/// On exit, the puddle colour picks the footstep flag: white sets isBloodStep and any other
	/// colour sets isBloodStepZombie. isWater is cleared so that a later slip can happen again.
	/// </summary>
	void OnTriggerExit (Collider person) {
		if (person.CompareTag ("Enemy")) {
			BasePersonController move = person.transform.parent.GetComponent<BasePersonController> ();
			if (move) {
				if (myColor == Color.white) {
					move.isBloodStep = true;
				} else {
					move.isBloodStepZombie = true;
				}
				move.isWater = false;
			}
		} else if (person.CompareTag ("Player") & person.name != "Player") {
			PlayerController move = person.transform.parent.parent.GetComponent<PlayerController> ();
			if (move) {
				if (myColor == Color.white) {
					move.isBloodStep = true;
				} else {
					move.isBloodStepZombie  = true;
				}
				move.isWater = false;
			}
		} else if (person.CompareTag("Zombie")) {
			Zombie zombie = person.transform.parent.GetComponent<Zombie> ();
			if (zombie) {
				// Zombies that leave while isWalk_down is set get no footstep flag.
				if (!zombie.anim.GetBool ("isWalk_down")) {
					if (myColor == Color.white) {
						zombie.isBloodStep = true;
					} else
						zombie.isBloodStepZombie = true;
				}
			}
		}
	}

	void OnTriggerStay(Collider person){
		if (person.CompareTag("Player") & person.name != "Player") {
			GameObject player = person.transform.parent.parent.gameObject;
			PlayerController move = player.GetComponent<PlayerController> ();
			// Squared distance from the puddle to the player root, so a value of 1 or less means
			// within one unit.
			float sqrDistance = Vector3.SqrMagnitude (transform.position - player.transform.position);
			
			if (sqrDistance <= 1f & slipOnBloodPlayer == 2) {
				// isWater blocks a second slip while one is under way, and dead or exploding
				// players do not slip.
				if (move && !move.isWater & move.health > 0 & !move.isExploid) {
					player.GetComponent<Animator> ().SetBool ("isSlip", true);
					move.isWater = true;
					if (move.forBloodTrack.transform.childCount == 0 & move.isBloodTrackBody == true) {
						GameObject bodyPart = null;
						if (PlayerPrefs.GetString ("Blood") == "red") {
							bodyPart = GameObjectPool.Spawn (move.bloodTrackBody, move.forBloodTrack.transform.position, 
								move.forBloodTrack.transform.rotation);
							if (myColor == Color.white) {
								bodyPart.GetComponent<TrailRenderer> ().materials [0].SetColor ("_TintColor", Color.white);
							} else
								bodyPart.GetComponent<TrailRenderer> ().materials [0].SetColor ("_TintColor", new Color(0.55f, 0f, 0f, 1f));
						} else if (PlayerPrefs.GetString ("Blood") == "green") {
							bodyPart = GameObjectPool.Spawn (move.bloodTrackBody_green, move.forBloodTrack.transform.position, 
								move.forBloodTrack.transform.rotation);
						}
						if (bodyPart)
							bodyPart.transform.parent = move.forBloodTrack.transform;
					}
					// A pooled sound object plays a random fall clip, chosen by gender, at the
					// saved volume, and the controller's DestroyMusic coroutine receives it.
					GameObject sound = GameObjectPool.Spawn (audioForLevel, transform.position, transform.rotation);
					sound.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("Volume");
					if (move.genderMan == true) {
						sound.GetComponent<AudioSource> ().clip = move.hitsDown [Random.Range (0, move.hitsDown.Count)];
					}
					if (move.genderMan == false) {
						sound.GetComponent<AudioSource> ().clip = move.hitsDownWoman [Random.Range (0, move.hitsDownWoman.Count)];
					}
					sound.GetComponent<AudioSource> ().Play ();
					move.StartCoroutine ("DestroyMusic", sound);
					// Joystick input is switched off during the fall; WakeUping and
					// EndShootAfterUp are started by name on the controller, so those names must
					// match its methods.
					move.joystick.raycastTarget = false;
					move.StartCoroutine ("WakeUping", player.gameObject);
					move.StartCoroutine ("EndShootAfterUp");
					// A pushed cart is handed back to its ForCart script and dropped, and the
					// rainbow fill is emptied.
					if (move.isCart && move.aim.childCount > 0) {
						GameObject cart = move.aim.GetChild (0).gameObject;
						move.isCart = false;
						cart.GetComponent<ForCart> ().enabled = true;
						cart.GetComponent<ForCart> ().DropCart ();

						move.isBloodTrack = false;
						player.GetComponent<Animator> ().SetBool ("isCart", false);
						move.rainbowFull.GetComponent<Image> ().fillAmount = 0f;
					}
				}
				// Reset only inside range, so a slip armed on entry waits until the player reaches
				// the centre and then fires at most once.
				slipOnBloodPlayer = 1;
			}
		} else if (person.CompareTag("Enemy") && person.transform.parent.name.Substring(0, 4) != "Wild" &
			person.transform.parent.name.Substring(0, 4) != "Boss") {
			// Bots whose parent name starts with Wild or Boss never slip; Substring(0, 4) needs
			// parent names of at least four characters.
			float sqrDistance = Vector3.SqrMagnitude (transform.position - person.transform.parent.transform.position);
			GameObject personPart = person.transform.parent.gameObject;
			BasePersonController move = personPart.GetComponent<BasePersonController> ();
			
			// A slip needs a living bot within one unit and an armed roll; isWater and onFloar
			// keep a bot that is already down from slipping again.
			if (move.life > 0 & (sqrDistance <= 1f & slipOnBloodBot == 2)) {
				if (move && !move.isWater && !move.isExploid && !move.onFloar) {
					move.personPartBody.GetComponent<CapsuleCollider> ().enabled = false;
					person.transform.parent.GetComponent<Animator> ().SetBool ("isSlip", true);
					move.isWater = true;
					move.onFloar = true;
					if (move.forBloodTrack.transform.childCount == 0 & move.isBloodTrackBody == true) {
						GameObject bodyPart = null;
						if (PlayerPrefs.GetString ("Blood") == "red") {
							bodyPart = GameObjectPool.Spawn (move.bloodTrackBody, move.forBloodTrack.transform.position, 
								move.forBloodTrack.transform.rotation);
							if (myColor == Color.white) {
								bodyPart.GetComponent<TrailRenderer> ().materials [0].SetColor ("_TintColor", Color.white);
							} else
								bodyPart.GetComponent<TrailRenderer> ().materials [0].SetColor ("_TintColor", new Color(0.55f, 0f, 0f, 1f));
						} else if (PlayerPrefs.GetString ("Blood") == "green") {
							bodyPart = GameObjectPool.Spawn (move.bloodTrackBody_green, move.forBloodTrack.transform.position, 
								move.forBloodTrack.transform.rotation);
						}
						if (bodyPart)
							bodyPart.transform.parent = move.forBloodTrack.transform;
					}
					// Only 30% of bot slips play a sound (rolls 70 to 99).
					if (Random.Range (0, 100) >= 70) {
						GameObject sound = GameObjectPool.Spawn (audioForLevel, transform.position, transform.rotation);
						sound.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("Volume");
						sound.GetComponent<AudioSource> ().clip = move.hits [Random.Range (0, move.hits.Count)];
						sound.GetComponent<AudioSource> ().Play ();
						move.StartCoroutine ("DestroyMusic", sound);
					}
					// A cart-pushing bot also loses its cart reference, unlike in the player
					// branch.
					if (move.isCarting && move.aim.childCount > 0) {
						GameObject cart = move.aim.GetChild (0).gameObject;
						move.cart = null;
						move.isCarting = false;
						cart.GetComponent<ForCart> ().enabled = true;
						cart.GetComponent<ForCart> ().DropCart ();
						move.isBloodTrack = false;
						person.transform.parent.GetComponent<Animator> ().SetBool ("isCart", false);
					}

					if (personPart.name.Substring (0, 4) == "Wild" & move.life > 0) {
						for (int id = 0; id < move.levelController.wildPersonsOnLevel.Count; id++) {
							if (move.levelController.wildPersonsOnLevel [id].GetComponent<BasePersonController> ().enabled == true) {
								move.levelController.wildPersonsOnLevel [id].GetComponent<NavMeshAgent> ().enabled = false;
								move.levelController.wildPersonsOnLevel [id].GetComponent<BasePersonController> ().enabled = false;
								move.levelController.wildPersonsOnLevel [id].GetComponent<BasePersonController>().animator.SetBool("isWalk", false);
							}
						}
					}
					// Disabling the controller stops its Update during the fall; Unity still runs
					// coroutines on a disabled component, so WakeUpingBot proceeds.
					move.enabled = false;
					move.StartCoroutine ("WakeUpingBot", person.transform.parent.gameObject);
					// Weapon i must match child i of the bot root: for each active weapon, that
					// child and the weapon's first child are hidden.
					for (int i = 0; i < move.weapons.Count; i++) {
						if (move.weapons [i].activeSelf) {
							person.transform.parent.GetChild (i).gameObject.SetActive (false);
							move.weapons [i].transform.GetChild (0).gameObject.SetActive (false);
						}
					}
				}
				// As for players, the roll is used up only once a living bot comes within range.
				slipOnBloodBot = 1;
			}
		}
	}
}
