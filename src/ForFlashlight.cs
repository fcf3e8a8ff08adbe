/*
 * Drives a flashlight made of two lights: the Light on this object and the one on child 0.
 * Flashlight() toggles both with a click sound. While the flashlight is on, Update drains energy
 * by 2 per second and flickers the main light, switching it off when energy runs out. While it is
 * off, energy recharges by 1 per second up to 100. The UI fill always shows energy / 100.
 * UseBattery spends one stored battery from PlayerPrefs to refill to 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForFlashlight : MonoBehaviour
{
    private Light firstLight;
    private Light secondLight;

    private bool isFlashlight;
    private float energy = 100f;

    public GameObject flashlight;
    private GameObject battery;

    private Image flashlightSprite;

    public AudioClip on;
    public AudioClip off;
    private AudioSource audio;

    private GameObject plane;

    void Start()
    {
        plane = GameObject.Find("FlashPlane").gameObject;

        secondLight = transform.GetChild(0).GetComponent<Light>();
        // The child light starts active only when the night vision object reports isDark.
        if(!GameObject.Find("pnv").GetComponent<ForNightVision>().isDark)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }

        battery = GameObject.Find("Battery").gameObject;


        audio = GetComponent<AudioSource>();
        audio.volume = PlayerPrefs.GetFloat("Sound");

        flashlightSprite = flashlight.transform.GetChild(1).GetComponent<Image>();

        firstLight = GetComponent<Light>();
    }

    void Update()
    {
        if(isFlashlight)
        {
            // The second light reaches 20 while on and 10 while off.
            secondLight.range = 20f;
            int rnd = Random.Range(0, 1000);

            // Values 980 to 999 out of 0 to 999 switch the main light off, which happens on about
            // 2 percent of frames, giving a flicker.
            if(rnd >= 980)
            {
                firstLight.enabled = false;
            }
            else
            {
                firstLight.enabled = true;
                secondLight.enabled = true;
            }
            // A full charge lasts 50 seconds of use, while a full recharge from empty takes 100
            // seconds.
            energy -= Time.deltaTime * 2f;
            flashlightSprite.fillAmount = energy / 100;

            if(energy <= 0)
            {
                energy = 0;
                isFlashlight = false;
            }
        }
        else if(!isFlashlight)
        {
            firstLight.enabled = false;
            secondLight.enabled = false;

            secondLight.range = 10f;

            energy += Time.deltaTime;
            flashlightSprite.fillAmount = energy / 100;

            if(energy > 100)
            {
                energy = 100;
            }
        }
    }

    public void Flashlight()
    {
        if (!isFlashlight)
        {
            audio.clip = on;
            audio.Play();
            firstLight.enabled = true;
            secondLight.enabled = true;
            isFlashlight = true;
        }
        else
        {
            audio.clip = off;
            audio.Play();
            firstLight.enabled = false;
            secondLight.enabled = false;
            isFlashlight = false;
        }
    }

    public void UseBattery()
    {
        // Refills only when at least one battery is stored; the new count is saved at once and
        // shown as "x" followed by the count.
        if (PlayerPrefs.GetInt("Battery") > 0)
        {
            energy = 100f;
            PlayerPrefs.SetInt("Battery", PlayerPrefs.GetInt("Battery") - 1);
            PlayerPrefs.Save();
            battery.transform.GetChild(0).GetComponent<Text>().text = "x" + PlayerPrefs.GetInt("Battery").ToString();            
        }
    }
}
