/*
 * Makes a trigger zone where the player and ordinary enemies can slip and fall. Entering rolls a
 * 15% chance that arms the zone. While someone stays within 1.5 units of the zone's centre and
 * passes the state checks, OnTriggerStay knocks them down, plays a hit sound, drops any carried
 * cart and starts a chain of timed coroutines that stands them back up. Each character's isWater
 * flag blocks a second slip until OnTriggerExit clears it. The arming state is a single field
 * shared by every collider in the zone.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
public class ForWater : MonoBehaviour
{
	public GameObject audioForLevel;

	/// <summary>
	/// Downtime chosen by WakeUpingBot2, set just before its wait.
	/// </summary>
	private float randomSlip = 0f;

	/// <summary>
	/// 2 means armed and 1 means disarmed; the starting 9 matches neither, so nothing slips before
	/// the first entry.
	/// </summary>
	private int slipOnBlood = 9;

	private void Start()
	{
	}

	private void OnTriggerEnter(Collider person)
	{
		// Random.Range(0, 100) returns 0..99, so values 0..14, 15 of 100, arm the zone. Because
		// the field is shared, the latest entrant's roll decides for everyone inside.
		if (person.tag == "Player" && person.name == "Player")
		{
			if (UnityEngine.Random.Range(0, 100) < 15)
			{
				this.slipOnBlood = 2;
			}
			else
			{
				this.slipOnBlood = 1;
			}
		}
		else if (person.tag == "Enemy")
		{
			if (UnityEngine.Random.Range(0, 100) < 15)
			{
				this.slipOnBlood = 2;
			}
			else
			{
				this.slipOnBlood = 1;
			}
		}
	}

	private void OnTriggerExit(Collider person)
	{
		// In this class isWater is cleared only on exit, so a fallen character can slip again only
		// after leaving and re-entering.
		if (person.tag == "Player" && person.name == "Player" && person.GetComponent<PlayerController>())
		{
			person.GetComponent<PlayerController>().isWater = false;
		}
		if (person.tag == "Enemy")
		{
			// Enemy colliders are children; the controller sits on the parent.
			person.transform.parent.GetComponent<BasePersonController>().isWater = false;
		}
	}

	private void OnTriggerStay(Collider person)
	{
		if (person.tag == "Player" && person.name == "Player")
		{
			float distance = Vector3.Distance(base.transform.position, person.transform.position);
			if (distance <= 1.5f && person.GetComponent<PlayerController>() && !person.GetComponent<PlayerController>().isWater && person.GetComponent<PlayerController>().health > 0f && this.slipOnBlood == 2 && !person.GetComponent<PlayerController>().isExploid && !person.GetComponent<PlayerController>().isBloodTrackBody)
			{
				person.GetComponent<Animator>().SetBool("isSlip", true);
				// Setting isWater stops the following OnTriggerStay frames from repeating the
				// slip.
				person.GetComponent<PlayerController>().isWater = true;
				// The pooled sound object is placed at the zone and later handed to
				// PlayerController's DestroyMusic. Its clip comes from the male or female list
				// according to genderMan.
				GameObject hitSound = GameObjectPool.Spawn(this.audioForLevel, base.transform.position, base.transform.rotation);
				hitSound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Volume");
				if (person.GetComponent<PlayerController>().genderMan)
				{
					hitSound.GetComponent<AudioSource>().clip = person.GetComponent<PlayerController>().hitsDown[UnityEngine.Random.Range(0, person.GetComponent<PlayerController>().hitsDown.Count)];
				}
				if (!person.GetComponent<PlayerController>().genderMan)
				{
					hitSound.GetComponent<AudioSource>().clip = person.GetComponent<PlayerController>().hitsDownWoman[UnityEngine.Random.Range(0, person.GetComponent<PlayerController>().hitsDownWoman.Count)];
				}
				hitSound.GetComponent<AudioSource>().Play();
				person.GetComponent<PlayerController>().StartCoroutine("DestroyMusic", hitSound);
				// Input through the joystick graphic stays off until WakeUping3 restores
				// raycastTarget.
				person.GetComponent<PlayerController>().joystick.raycastTarget = false;
				base.StartCoroutine("WakeUping", person.gameObject);
				person.GetComponent<PlayerController>().StartCoroutine("EndShootAfterUp");
				// A carried cart is the first child of aim. It is handed back to its own ForCart
				// script and dropped, and the rainbow bar is emptied.
				if (person.GetComponent<PlayerController>().isCart && person.GetComponent<PlayerController>().aim.childCount > 0)
				{
					GameObject playerCart = person.GetComponent<PlayerController>().aim.GetChild(0).gameObject;
					person.GetComponent<PlayerController>().isCart = false;
					playerCart.GetComponent<ForCart>().enabled = true;
					playerCart.GetComponent<ForCart>().DropCart();
					person.GetComponent<Animator>().SetBool("isCart", false);
					person.GetComponent<PlayerController>().rainbowFull.GetComponent<Image>().fillAmount = 0f;
				}
			}
		}
		else if (person.tag == "Enemy" && person.transform.parent.name.Substring(0, 4) != "Wild" && person.transform.parent.name.Substring(0, 4) != "Boss")
		{
			float botDistance = Vector3.Distance(base.transform.position, person.transform.parent.transform.position);
			if (botDistance <= 1.5f && person.transform.parent.GetComponent<BasePersonController>() && !person.transform.parent.GetComponent<BasePersonController>().isWater && person.transform.parent.GetComponent<BasePersonController>().life > 0f && this.slipOnBlood == 2 && !person.transform.parent.GetComponent<BasePersonController>().isExploid && !person.transform.parent.GetComponent<BasePersonController>().isBloodTrackBody && !person.transform.parent.GetComponent<BasePersonController>().onFloar && !person.transform.parent.GetComponent<BasePersonController>().isOnBack)
			{
				// The body capsule stays off while the bot is down; WakeUpingBot3 turns it back
				// on.
				person.transform.parent.GetComponent<BasePersonController>().personPartBody.GetComponent<CapsuleCollider>().enabled = false;
				person.transform.parent.GetComponent<Animator>().SetBool("isSlip", true);
				person.transform.parent.GetComponent<BasePersonController>().isWater = true;
				// Values 70..99 are 30 of 100, so about 30% of bot slips make a sound.
				if (UnityEngine.Random.Range(0, 100) >= 70)
				{
					GameObject botHitSound = GameObjectPool.Spawn(this.audioForLevel, base.transform.position, base.transform.rotation);
					botHitSound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Volume");
					botHitSound.GetComponent<AudioSource>().clip = person.transform.parent.GetComponent<BasePersonController>().hits[UnityEngine.Random.Range(0, person.transform.parent.GetComponent<BasePersonController>().hits.Count)];
					botHitSound.GetComponent<AudioSource>().Play();
					person.transform.parent.GetComponent<BasePersonController>().StartCoroutine("DestroyMusic", botHitSound);
				}
				base.StartCoroutine("WakeUpingBot", person.transform.parent.gameObject);
				// Weapon i is paired with the bot's child i. For each active weapon, its first
				// child and that child of the bot are hidden, and WakeUpingBot3 shows the same
				// pairs again.
				for (int i = 0; i < person.transform.parent.GetComponent<BasePersonController>().weapons.Count; i++)
				{
					if (person.transform.parent.GetComponent<BasePersonController>().weapons[i].activeSelf)
					{
						person.transform.parent.GetComponent<BasePersonController>().weapons[i].transform.GetChild(0).gameObject.SetActive(false);
						person.transform.parent.transform.GetChild(i).gameObject.SetActive(false);
					}
				}
				if (person.transform.parent.GetComponent<BasePersonController>().isCarting && person.transform.parent.GetComponent<BasePersonController>().aim.childCount > 0)
				{
					GameObject botCart = person.transform.parent.GetComponent<BasePersonController>().aim.GetChild(0).gameObject;
					person.transform.parent.GetComponent<BasePersonController>().cart = null;
					person.transform.parent.GetComponent<BasePersonController>().isCarting = false;
					botCart.GetComponent<ForCart>().enabled = true;
					botCart.GetComponent<ForCart>().DropCart();
					person.transform.parent.GetComponent<Animator>().SetBool("isCart", false);
				}
				if (person.transform.parent.name.Substring(0, 4) == "Wild" && person.transform.parent.GetComponent<BasePersonController>().life > 0f)
				{
					for (int j = 0; j < person.transform.parent.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel.Count; j++)
					{
						if (person.transform.parent.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel[j].GetComponent<BasePersonController>().enabled)
						{
							person.transform.parent.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel[j].GetComponent<NavMeshAgent>().enabled = false;
							person.transform.parent.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel[j].GetComponent<BasePersonController>().enabled = false;
							person.transform.parent.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel[j].GetComponent<BasePersonController>().animator.SetBool("isWalk", false);
						}
					}
				}
				// Stops the bot's own logic until WakeUpingBot3 re-enables it.
				person.transform.parent.GetComponent<BasePersonController>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Player recovery takes 3 s in all. After 0.8 s Sample is turned off, 0.6 s later the get-up
	/// replaces isSlip, 0.6 s later Sample is back on, and 1 s later walking and the joystick
	/// resume.
	/// </summary>
	private IEnumerator WakeUping(GameObject player)
	{
		yield return new WaitForSeconds(0.8f);
		player.GetComponent<Sample>().enabled = false;
		base.StartCoroutine("WakeUping2", player);
		yield break;
	}

	private IEnumerator WakeUping2(GameObject player)
	{
		yield return new WaitForSeconds(0.6f);
		player.GetComponent<Animator>().SetBool("GetUpFromBack", true);
		player.GetComponent<Animator>().SetBool("isSlip", false);
		base.StartCoroutine("WakeUping3", player);
		yield break;
	}

	private IEnumerator WakeUping3(GameObject player)
	{
		yield return new WaitForSeconds(0.6f);
		player.GetComponent<Sample>().enabled = true;
		yield return new WaitForSeconds(1f);
		player.GetComponent<Animator>().SetBool("GetUpFromBack", false);
		player.GetComponent<Animator>().SetBool("isWalk", true);
		player.GetComponent<PlayerController>().joystick.raycastTarget = true;
		yield break;
	}

	/// <summary>
	/// Bot recovery: after 1 s the agent is turned off, WakeUpingBot2 then waits 1.2 to 2.4 s for
	/// non-Wild names before the get-up, and control returns 1 s later, 3.2 to 4.4 s in all.
	/// </summary>
	private IEnumerator WakeUpingBot(GameObject bot)
	{
		yield return new WaitForSeconds(1f);
		bot.GetComponent<NavMeshAgent>().enabled = false;
		base.StartCoroutine("WakeUpingBot2", bot);
		yield break;
	}

	private IEnumerator WakeUpingBot2(GameObject bot)
	{
		if (bot.name.Substring(0, 4) != "Wild")
		{
			this.randomSlip = UnityEngine.Random.Range(1.2f, 2.4f);
		}
		else
		{
			this.randomSlip = 2f;
		}
		yield return new WaitForSeconds(this.randomSlip);
		// AlwaysAnimate lets the get-up play even when the bot is off-screen; culling goes back to
		// CullCompletely once it stands.
		bot.GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
		bot.GetComponent<Animator>().SetBool("GetUpFromBack", true);
		bot.GetComponent<Animator>().SetBool("isSlip", false);
		base.StartCoroutine("WakeUpingBot3", bot);
		yield break;
	}

	private IEnumerator WakeUpingBot3(GameObject bot)
	{
		yield return new WaitForSeconds(1f);
		bot.GetComponent<BasePersonController>().enabled = true;
		if (bot.name.Substring(0, 4) == "Wild" && bot.GetComponent<BasePersonController>().life > 0f)
		{
			for (int i = 0; i < bot.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel.Count; i++)
			{
				if (!bot.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel[i].GetComponent<BasePersonController>().isWater)
				{
					bot.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel[i].GetComponent<NavMeshAgent>().enabled = true;
					bot.GetComponent<BasePersonController>().levelController.wildPersonsOnLevel[i].GetComponent<BasePersonController>().enabled = true;
				}
			}
		}
		// With the agent, controller and collider back on, the bot resumes with a freshly
		// generated target.
		bot.GetComponent<NavMeshAgent>().enabled = true;
		bot.GetComponent<BasePersonController>().generateRandTarget();
		bot.GetComponent<BasePersonController>().personPartBody.GetComponent<CapsuleCollider>().enabled = true;
		bot.GetComponent<Animator>().SetBool("GetUpFromBack", false);
		bot.GetComponent<Animator>().cullingMode = AnimatorCullingMode.CullCompletely;
		bot.GetComponent<Animator>().SetBool("isWalk", true);
		// weapons[j] itself stayed active during the slip, so activeSelf still marks which pairs
		// to show again.
		for (int j = 0; j < bot.GetComponent<BasePersonController>().weapons.Count; j++)
		{
			if (bot.GetComponent<BasePersonController>().weapons[j].activeSelf)
			{
				bot.transform.GetChild(j).gameObject.SetActive(true);
				bot.GetComponent<BasePersonController>().weapons[j].transform.GetChild(0).gameObject.SetActive(true);
			}
		}
		yield break;
	}
}
