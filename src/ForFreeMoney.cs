/*
 * Each frame, this switches the reward buttons on four panels between a usable white state and a
 * disabled, half-transparent state. The choice depends on network reachability and on whether
 * Appodeal reports a rewarded video loaded. Start caches one button per panel by fixed child
 * indices, and Update works only on those cached transforms. Offline, every active panel's button
 * is greyed and child 8 of the first button's parent is disabled. Online, child 8 is restored, but
 * panel buttons become usable only once an ad is loaded. A panel is touched only while its root is
 * active itself, so a panel opened later gets its state on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;

public class ForFreeMoney : MonoBehaviour {
	Text timer;
	int hour, min, sec;
	string s_hour, s_min, s_sec;
    int totalSec;
    Transform free_money_button;
    Transform free_money_button_nomoney;
    Transform free_money_button_discription_weapons;
    Transform free_money_button_discription_items;
    public GameObject free_money;
    public GameObject free_money_nomoney;
    public GameObject free_money_discription_weapons;
    public GameObject free_money_discription_items;
    void Start () {
		timer=GetComponent<Text>();
		// The paths depend on the scene hierarchy: each button sits two levels under its panel at
		// a fixed index, and GetChild throws when an index is out of range, so reordering the
		// prefab breaks Start.
		free_money_button=free_money.transform.GetChild(0).GetChild(0).GetChild(2);
        free_money_button_nomoney = free_money_nomoney.transform.GetChild(0).GetChild(0).GetChild(5);
        // Takes the last child of the inner container rather than a fixed index; with seven
        // children it picks index 6, so this button must stay last.
        free_money_button_discription_weapons = free_money_discription_weapons.transform.GetChild(0).GetChild(0).GetChild(free_money_discription_weapons.transform.GetChild(0).GetChild(0).childCount- 1);
        free_money_button_discription_items = free_money_discription_items.transform.GetChild(0).GetChild(0).GetChild(13);
    }

	void Update () {
        
        // Checked every frame, so losing or regaining a connection shows on the buttons within one
        // frame.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Children 5, 6 and 8 are siblings of the first panel's button, and this part runs
            // whether or not that panel is active.
            free_money_button.transform.parent.GetChild(5).gameObject.SetActive(true);
            free_money_button.transform.parent.GetChild(6).gameObject.SetActive(false);
            free_money_button.transform.parent.GetChild(8).GetComponent<Button>().interactable = false;
            free_money_button.transform.parent.GetChild(8).GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 0.5f);
            // In the disabled look the Button stops taking clicks, and its label (child 0) and
            // icon (child 1) drop to alpha 0.5, the same treatment child 8 gets above.
            if (free_money.activeSelf)
            {
                free_money_button.GetComponent<Button>().interactable = false;
                free_money_button.GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 0.5f);
                free_money_button.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            }
            if (free_money_nomoney.activeSelf)
            {
                free_money_button_nomoney.GetComponent<Button>().interactable = false;
                free_money_button_nomoney.GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 0.5f);
                free_money_button_nomoney.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            }
            if (free_money_discription_weapons.activeSelf)
            {
                free_money_button_discription_weapons.GetComponent<Button>().interactable = false;
                free_money_button_discription_weapons.GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 0.5f);
                free_money_button_discription_weapons.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            }
            if (free_money_discription_items.activeSelf)
            {
                free_money_button_discription_items.GetComponent<Button>().interactable = false;
                free_money_button_discription_items.GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 0.5f);
                free_money_button_discription_items.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            }
        }

        else
        {
            // Online, this reverses the offline swap of children 5 and 6 and makes child 8
            // interactable with an opaque label, whatever the ad state.
            free_money_button.transform.parent.GetChild(5).gameObject.SetActive(false);
            free_money_button.transform.parent.GetChild(6).gameObject.SetActive(true);
            free_money_button.transform.parent.GetChild(8).GetComponent<Button>().interactable = true;
            free_money_button.transform.parent.GetChild(8).GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 1);

            // If a rewarded video reports loaded, both child 5 and child 6 are hidden. This
            // overrides the line above in the same frame, so child 6 stays visible only while
            // online with no ad loaded.
            if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
            {
                free_money_button.transform.parent.GetChild(5).gameObject.SetActive(false);
                free_money_button.transform.parent.GetChild(6).gameObject.SetActive(false);

                // Color.white is (1, 1, 1, 1), so this undoes the 0.5 alpha set in the offline or
                // no-ad branches.
                if (free_money.activeSelf)
                {
                    free_money_button.GetComponent<Button>().interactable = true;
                    free_money_button.GetChild(0).GetComponent<Text>().color = Color.white;
                    free_money_button.GetChild(1).GetComponent<Image>().color = Color.white;
                }
                if (free_money_nomoney.activeSelf)
                {
                    free_money_button_nomoney.GetComponent<Button>().interactable = true;
                    free_money_button_nomoney.GetChild(0).GetComponent<Text>().color = Color.white;
                    free_money_button_nomoney.GetChild(1).GetComponent<Image>().color = Color.white;
                }
                if (free_money_discription_weapons.activeSelf)
                {
                    free_money_button_discription_weapons.GetComponent<Button>().interactable = true;
                    free_money_button_discription_weapons.GetChild(0).GetComponent<Text>().color = Color.white;
                    free_money_button_discription_weapons.GetChild(1).GetComponent<Image>().color = Color.white;
                }
                if (free_money_discription_items.activeSelf)
                {
                    free_money_button_discription_items.GetComponent<Button>().interactable = true;
                    free_money_button_discription_items.GetChild(0).GetComponent<Text>().color = Color.white;
                    free_money_button_discription_items.GetChild(1).GetComponent<Image>().color = Color.white;
                }
            }
            else
            {
                // Online with no rewarded video loaded, the buttons get the same greying as
                // offline, so they cannot start a reward until an ad is ready; they re-enable on
                // the first frame isLoaded returns true.
                if (free_money.activeSelf)
                {
                    free_money_button.GetComponent<Button>().interactable = false;
                    free_money_button.GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 0.5f);
                    free_money_button.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                }
                if (free_money_nomoney.activeSelf)
                {
                    free_money_button_nomoney.GetComponent<Button>().interactable = false;
                    free_money_button_nomoney.GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 0.5f);
                    free_money_button_nomoney.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                }
                if (free_money_discription_weapons.activeSelf)
                {
                    free_money_button_discription_weapons.GetComponent<Button>().interactable = false;
                    free_money_button_discription_weapons.GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 0.5f);
                    free_money_button_discription_weapons.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                }
                if (free_money_discription_items.activeSelf)
                {
                    free_money_button_discription_items.GetComponent<Button>().interactable = false;
                    free_money_button_discription_items.GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 0.5f);
                    free_money_button_discription_items.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                }
            }
        }

    }
}
