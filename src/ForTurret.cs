/*
 * Runs a turret that plays an idle animation when it has no target, and otherwise sounds an alarm,
 * turns toward the target and fires hitscan shots. Each frame Update first redraws an aiming laser
 * from a raycast, then takes either the idle path or the attack path. Coroutines supply the
 * two-second alarm delay and hide each tracer soon after it is drawn. Damage goes straight to the
 * target's health component, while the raycast hit only decides where blood appears.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class ForTurret : MonoBehaviour
{
	public GameObject laserStart;

	/// <summary>
	/// Slerp factor per second: each frame the turret closes deltaTime times this share of the
	/// remaining angle to the target.
	/// </summary>
	public float speedRotateTarget = 3f;

	public float damage = 15f;

	/// <summary>
	/// Countdown to the next allowed shot. The first shot waits 0.1 s after firing begins, and
	/// StopShoot resets the countdown to 0.01 for later shots.
	/// </summary>
	private float timeBetweenBullets = 0.1f;

	private float rangeBullets = 1f;

	public GameObject target;

	public GameObject flash;

	public GameObject blood;

	public GameObject bloodGreen;

	private GameObject bloodPart;

	private AudioSource sound;

	public AudioClip shoot;

	public AudioClip stopShoot;

	public AudioClip alarm;

	private bool isShoot;

	private Animator anim;

	private LineRenderer traccer;

	private LineRenderer laser;

	private Ray shootRay;

	private RaycastHit shootHit;

	private float rndX;

	private float rndY;

	private float rndZ;

	/// <summary>
	/// True when a new shot may be drawn. Each shot clears it and StopShoot restores it, so a new
	/// shot waits until the previous tracer is cleared.
	/// </summary>
	private bool isFlash = true;

	/// <summary>
	/// Set to 1 when the looping fire sound starts, so that after the target is lost the stop sound
	/// plays once and the flag returns to 0.
	/// </summary>
	private int stop;

	private void Start()
	{
		// The tracer renderer is on the first child. Its own child 0 is the muzzle point, and its
		// child 1 is shown only while a shot is drawn.
		this.traccer = base.transform.GetChild(0).gameObject.GetComponent<LineRenderer>();
		this.anim = base.GetComponent<Animator>();
		this.sound = base.transform.GetComponent<AudioSource>();
		this.laser = this.laserStart.GetComponent<LineRenderer>();
	}

	private IEnumerator Deactivate(GameObject blood)
	{
		yield return new WaitForSeconds(2f);
		GameObjectPool.Unspawn(blood);
		yield break;
	}

	private IEnumerator DeactivateHeadParts(GameObject blood)
	{
		yield return new WaitForSeconds(2f);
		GameObjectPool.Unspawn(blood);
		yield break;
	}

	private IEnumerator ForShooting()
	{
		yield return new WaitForSeconds(2f);
		this.isShoot = true;
		yield break;
	}

	/// <summary>
	/// Hides the tracer by collapsing both line points onto the muzzle and disabling child 1, then
	/// arms the next shot. The gap between shots comes mostly from these two short waits plus the
	/// 0.01 reset.
	/// </summary>
	private IEnumerator StopShoot()
	{
		yield return new WaitForSeconds(0.01f);
		this.traccer.SetPosition(0, this.traccer.transform.GetChild(0).transform.position);
		this.traccer.SetPosition(1, this.traccer.transform.GetChild(0).transform.position);
		this.traccer.transform.GetChild(1).gameObject.SetActive(false);
		yield return new WaitForSeconds(0.01f);
		this.timeBetweenBullets = 0.01f;
		this.isFlash = true;
		yield break;
	}

	private void Update()
	{
		// The turret is turned so its forward axis points away from the target, so -forward aims
		// the laser at it.
		this.shootRay.origin = this.laserStart.transform.position;
		this.shootRay.direction = -this.laserStart.transform.forward;
		this.laser.SetPosition(0, this.shootRay.origin);
		if (Physics.Raycast(this.shootRay, out this.shootHit, 200f))
		{
			this.laser.SetPosition(1, this.shootHit.point);
		}
		else
		{
			this.laser.SetPosition(1, this.shootRay.origin + this.shootRay.direction * 10000f);
		}
		if (this.target == null)
		{
			// localEulerAngles.y lies in 0..360, so values above 180 rise toward 360 and values
			// below fall toward 0, at 50 degrees per second. For example, 350 wraps to 0 in about
			// 0.2 s. Inside the 3-degree band the idle animation resumes.
			if (Mathf.Abs(base.transform.localEulerAngles.y) > 3f)
			{
				if (base.transform.localEulerAngles.y > 180f)
				{
					base.transform.localEulerAngles += new Vector3(0f, Time.deltaTime * 50f, 0f);
				}
				else if (base.transform.localEulerAngles.y < 180f)
				{
					base.transform.localEulerAngles -= new Vector3(0f, Time.deltaTime * 50f, 0f);
				}
			}
			else if (!this.anim.enabled)
			{
				this.anim.enabled = true;
				this.anim.Play("ForTurret");
			}
			// Stopping ForShooting by name cancels a pending alarm delay, so a target lost within
			// two seconds never starts the firing.
			if (this.sound.clip != this.stopShoot)
			{
				this.sound.clip = this.stopShoot;
				base.StopCoroutine("ForShooting");
				this.isShoot = false;
			}
			if (!this.sound.isPlaying && this.stop == 1)
			{
				this.sound.loop = false;
				this.sound.Play();
				this.stop = 0;
			}
			if (this.flash.activeSelf)
			{
				this.flash.SetActive(false);
			}
		}
		else
		{
			if (this.sound.clip != this.alarm && this.sound.clip != this.shoot)
			{
				this.sound.clip = this.alarm;
				this.sound.Play();
				base.StartCoroutine("ForShooting");
			}
			if (this.isShoot)
			{
				this.timeBetweenBullets -= Time.deltaTime;
				if (this.anim.enabled)
				{
					this.anim.enabled = false;
				}
				Vector3 to = base.transform.parent.position - this.target.transform.position;
				Quaternion rotation = Quaternion.LookRotation(to);
				base.transform.rotation = Quaternion.Slerp(base.transform.rotation, rotation, Time.deltaTime * this.speedRotateTarget);
				this.flash.SetActive(true);
				if (this.sound.clip != this.shoot)
				{
					this.sound.clip = this.shoot;
				}
				if (!this.sound.isPlaying)
				{
					this.sound.loop = true;
					this.sound.Play();
					this.stop = 1;
				}
				// Player targets are matched by name and damaged through PlayerController. Other
				// targets are damaged only when tagged Untagged, so targets with any other tag are
				// tracked but never hit.
				if (this.target.name == "Player")
				{
					if (this.timeBetweenBullets <= 0f && this.isFlash == true)
					{
						PlayerController player = this.target.GetComponent<PlayerController>();
						// Blood appears only if the laser ray struck the player and the Blood
						// preference is "red" or "green". The damage below is applied whether or
						// not the ray hit.
						if (PlayerPrefs.GetString("Blood") == "red" && this.shootHit.transform != null && this.shootHit.transform.name == "Player")
						{
							this.bloodPart = GameObjectPool.Spawn(this.blood, this.shootHit.point, base.transform.rotation);
							base.StartCoroutine("Deactivate", this.bloodPart);
						}
						else if (PlayerPrefs.GetString("Blood") == "green" && this.shootHit.transform != null && this.shootHit.transform.name == "Player")
						{
							this.bloodPart = GameObjectPool.Spawn(this.bloodGreen, this.shootHit.point, base.transform.rotation);
							base.StartCoroutine("Deactivate", this.bloodPart);
						}
						// For example, a 100 allHealth bar falls to 0.85 after one 15-damage shot.
						// Clearing the target at zero health returns the turret to idle on the
						// next frame.
						player.health -= this.damage;
						player.heroHealth.GetComponent<Image>().fillAmount = player.health / player.allHealth;
						if (player.health <= 0f)
						{
							this.target = null;
						}
						this.rndX = UnityEngine.Random.Range(-0.1f, 0.1f);
						this.rndY = UnityEngine.Random.Range(-0.1f, 0.1f);
						this.rndZ = UnityEngine.Random.Range(-0.1f, 0.1f);
						// Forward plus up to ±0.1 on each axis. For example, (0,0,1) with offsets
						// (0.05,-0.02,0.1) ends (25,-10,550) past the muzzle after scaling by 500.
						Vector3 spread = new Vector3(this.traccer.transform.forward.x + this.rangeBullets * this.rndX, this.traccer.transform.forward.y + this.rangeBullets * this.rndY, this.traccer.transform.forward.z + this.rangeBullets * this.rndZ);
						this.traccer.SetPosition(0, this.traccer.transform.GetChild(0).transform.position);
						this.traccer.SetPosition(1, this.traccer.transform.GetChild(0).transform.position + spread * 500f);
						this.traccer.transform.GetChild(1).gameObject.SetActive(true);
						this.isFlash = false;
						base.StartCoroutine("StopShoot");
					}
				}
				else if (this.target.CompareTag("Untagged") && this.timeBetweenBullets <= 0f && this.isFlash == true)
				{
					BasePersonController person = this.target.GetComponent<BasePersonController>();
					if (PlayerPrefs.GetString("Blood") == "red" && this.shootHit.transform != null && this.shootHit.transform.CompareTag("Enemy"))
					{
						this.bloodPart = GameObjectPool.Spawn(this.blood, this.shootHit.point, base.transform.rotation);
						base.StartCoroutine("Deactivate", this.bloodPart);
					}
					else if (PlayerPrefs.GetString("Blood") == "green" && this.shootHit.transform != null && this.shootHit.transform.CompareTag("Enemy"))
					{
						this.bloodPart = GameObjectPool.Spawn(this.bloodGreen, this.shootHit.point, base.transform.rotation);
						base.StartCoroutine("Deactivate", this.bloodPart);
					}
					person.life -= this.damage;
					if (person.life <= 0f)
					{
						this.target = null;
					}
					this.rndX = UnityEngine.Random.Range(-0.1f, 0.1f);
					this.rndY = UnityEngine.Random.Range(-0.1f, 0.1f);
					this.rndZ = UnityEngine.Random.Range(-0.1f, 0.1f);
					Vector3 spread = new Vector3(this.traccer.transform.forward.x + this.rangeBullets * this.rndX, this.traccer.transform.forward.y + this.rangeBullets * this.rndY, this.traccer.transform.forward.z + this.rangeBullets * this.rndZ);
					this.traccer.SetPosition(0, this.traccer.transform.GetChild(0).transform.position);
					this.traccer.SetPosition(1, this.traccer.transform.GetChild(0).transform.position + spread * 500f);
					this.traccer.transform.GetChild(1).gameObject.SetActive(true);
					this.isFlash = false;
					base.StartCoroutine("StopShoot");
				}
			}
		}
		// While the animator is off, the Slerp toward the target can tilt the turret; zeroing x
		// and z keeps only the yaw.
		if (!this.anim.enabled)
		{
			base.transform.localEulerAngles = new Vector3(0f, base.transform.localEulerAngles.y, 0f);
		}
	}
}
