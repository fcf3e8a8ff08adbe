/*
 * Drives one row of a list of items put up for sale: it counts down from the stored purchase date,
 * lets the plus and minus buttons trade waiting time for price, and sells the item when the time
 * runs out. It works against the menu camera's ForMainMenu when the active scene has build index
 * 2, and against the Player's PlayerController otherwise. Each row keeps its state in PlayerPrefs
 * under keys that end in the row's index among its siblings, so the index, the child order and the
 * saved entries must stay in step. The isBuying flag on the menu or the player lets only one row
 * sell at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class ForSaleItems : MonoBehaviour 
{
	public float timer = 10;
	public GameObject timerImage;
	public GameObject progressBar;
	/// <summary>
	/// Fill image of the progress bar; its fillAmount goes from 0 to 1 as the wait runs out.
	/// </summary>
	private Image persent;
	private float allTime;
	private int destroyNumber;
	private GameObject money;
	public int moneyForSale;
	private GameObject minusMoney;

	public GameObject priceItem;

	[HideInInspector]
	public int year, month, day, hour, minute,second;

	/// <summary>
	/// Seconds elapsed since the purchase date, recomputed every frame.
	/// </summary>
	public double timeBetween;
	public int countOfDate;
	bool isSale;

	public GameObject audioForLevel;
	public AudioClip sale;

	public Text buy;
	public Text cell;
	public Text difference;
	public Text dateOfBuy;

	/// <summary>
	/// Full waiting time in seconds; one plus or minus step moves the remaining time by a tenth of
	/// it.
	/// </summary>
	public float timeToSale;

	public Text timerToSale;
	/// <summary>
	/// Index of this row among its parent's children, and the suffix of all its PlayerPrefs keys;
	/// set in Start and looked up again before each price change.
	/// </summary>
	public int childCount;
	private ForMainMenu menu;
	private PlayerController player;
	/// <summary>
	/// Price bounds, read in Start from the texts of children 1 and 8.
	/// </summary>
	private int minSale;
	private int maxSale;

	public Sprite minusGrey;
	public Sprite minusColor;
	public Sprite plusGrey;
	public Sprite plusColor;
	public GameObject plus;
	public GameObject minus;
    public AudioClip click;

	void Start () 
	{
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2) 
		{
			menu = GameObject.Find("Main Camera").gameObject.GetComponent<ForMainMenu>();
		}
		else
		{
			player = GameObject.Find("Player").gameObject.GetComponent<PlayerController>();
		}


		// If no sibling matches, childCount keeps its previous value.
		for(int i = 0;i < transform.parent.childCount;i++)
		{
			if(transform.parent.GetChild(i).gameObject == transform.gameObject)
			{
				childCount = i;
			}
		}

		persent = progressBar.GetComponent<Image>();

		money = GameObject.Find("MoneyStatus").transform.GetChild(0).gameObject;
		minusMoney = GameObject.Find("MoneyMinus").gameObject;

		// The shown price is the stored base price plus the accumulated MoneyOffset, for example
		// 120 + 15 gives "135". The text is parsed back with int.Parse, so the sum must print as a
		// whole number.
		cell.text = (PlayerPrefs.GetInt("Sell"+childCount.ToString())+PlayerPrefs.GetFloat("MoneyOffset"+childCount.ToString())).ToString();
		// Profit over the buying price, for example 135 - 100 = 35.
		difference.text = (int.Parse(cell.text) - int.Parse(buy.text)).ToString();

		// Both texts must parse as integers, or Start throws and the bounds stay 0.
		maxSale = int.Parse(transform.GetChild(8).GetComponent<Text>().text);
		minSale = int.Parse(transform.GetChild(1).GetComponent<Text>().text);
	}

    public void InstMusic(AudioClip music)
    {
        GameObject newAudio = GameObjectPool.Spawn(audioForLevel,transform.position,transform.rotation);
        // The sound is placed at the menu camera in scene 2 and at the player in a level; the
        // one that is set also puts it back in the pool.
        MonoBehaviour owner = menu ? (MonoBehaviour)menu : player;
        newAudio.transform.position = owner.transform.position;
        newAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Volume");
        newAudio.GetComponent<AudioSource>().clip = music;
        newAudio.GetComponent<AudioSource>().Play();
        owner.StartCoroutine("DestroyMusic",newAudio);
    }

	public void PlusSale()
	{
        // Presses are ignored while this component is disabled. Otherwise the click sound plays
        // even when the price is already at its bound.
        if (transform.GetComponent<ForSaleItems>().enabled)
        {
            // With timeToSale 600 and child 8 showing 50, one step is 60 seconds and 5 in price.
            // Lowering TimeOffset by 60 adds 60 to the remaining time, while MoneyOffset rises by
            // 5.
            float timeStep = timeToSale / 10;
            float price = float.Parse(transform.GetChild(8).GetComponent<Text>().text) / 10;
            // The bound is checked before the step, so any price below maxSale still gets a full
            // step.
            if (int.Parse(cell.text) < maxSale)
            {
                // The index is looked up again so that the keys below match the row's current
                // position in the list.
                for (int i = 0; i < transform.parent.childCount; i++)
                {
                    if (transform.parent.GetChild(i).gameObject == transform.gameObject)
                    {
                        childCount = i;
                    }
                }
                PlayerPrefs.SetFloat("TimeOffset" + childCount.ToString(), PlayerPrefs.GetFloat("TimeOffset" + childCount.ToString()) - timeStep);
                PlayerPrefs.SetFloat("MoneyOffset" + childCount.ToString(), PlayerPrefs.GetFloat("MoneyOffset" + childCount.ToString()) + price);
                PlayerPrefs.Save();
                cell.text = (PlayerPrefs.GetInt("Sell" + childCount.ToString()) + PlayerPrefs.GetFloat("MoneyOffset" + childCount.ToString())).ToString();
                difference.text = (int.Parse(cell.text) - int.Parse(buy.text)).ToString();
            }
            InstMusic(click);
        }
	}

    public void MinusSale()
    {
        if (transform.GetComponent<ForSaleItems>().enabled)
        {
            // Mirror of PlusSale: it shortens the wait by one step and lowers the price by a tenth
            // of the child 8 value, for as long as the price is above minSale.
            float timeStep = timeToSale / 10;
            float price = float.Parse(transform.GetChild(8).GetComponent<Text>().text) / 10;
            if (int.Parse(cell.text) > minSale)
            {
                for (int i = 0; i < transform.parent.childCount; i++)
                {
                    if (transform.parent.GetChild(i).gameObject == transform.gameObject)
                    {
                        childCount = i;
                    }
                }
                PlayerPrefs.SetFloat("TimeOffset" + childCount.ToString(), PlayerPrefs.GetFloat("TimeOffset" + childCount.ToString()) + timeStep);
                PlayerPrefs.SetFloat("MoneyOffset" + childCount.ToString(), PlayerPrefs.GetFloat("MoneyOffset" + childCount.ToString()) - price);
                PlayerPrefs.Save();
                cell.text = (PlayerPrefs.GetInt("Sell" + childCount.ToString()) + PlayerPrefs.GetFloat("MoneyOffset" + childCount.ToString())).ToString();
                difference.text = (int.Parse(cell.text) - int.Parse(buy.text)).ToString();
            }

            InstMusic(click);
        }
    }

	void Update () 
	{
		// Greys out plus at or above maxSale and minus at or below minSale. Sprites are only
		// reassigned when they differ, not every frame.
		if(int.Parse(cell.text) >= maxSale)
		{
			if(plus.GetComponent<Image>().sprite != plusGrey)
			{
				plus.GetComponent<Image>().sprite = plusGrey;
			}
		}
		else if(int.Parse(cell.text) < maxSale)
		{
			if(plus.GetComponent<Image>().sprite != plusColor)
			{
				plus.GetComponent<Image>().sprite = plusColor;
			}
		}

		if(int.Parse(cell.text) <= minSale)
		{
			if(minus.GetComponent<Image>().sprite != minusGrey)
			{
				minus.GetComponent<Image>().sprite = minusGrey;
			}
		}
		else if(int.Parse(cell.text) > minSale)
		{
			if(minus.GetComponent<Image>().sprite != minusColor)
			{
				minus.GetComponent<Image>().sprite = minusColor;
			}
		}

		// dateOfBuy must hold a text DateTime can parse, or Update throws every frame.
		timeBetween = (DateTime.Now - DateTime.Parse(dateOfBuy.text)).TotalSeconds;
		// Remaining time is the full time minus the elapsed time minus TimeOffset. For example,
		// after one plus step: 600 - 450 - (-60) = 210 seconds.
		timer = timeToSale - (float)timeBetween - PlayerPrefs.GetFloat("TimeOffset"+childCount.ToString());
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2) 
		{
			if(timer > 0)
			{
				// Minutes are floored and seconds rounded, so 119.7 gives 1 and 60; the 60 is
				// clamped to 59, and the timer shows " 01:59" rather than " 01:60".
				int minute = Mathf.FloorToInt(timer / 60F);
				int seconds = Mathf.RoundToInt(timer - minute * 60);
				if (seconds == 60)
				{
					seconds = 59;
				}
				// Minutes and seconds under 10 get a leading zero, and the text always starts with
				// a space.
				if(minute >= 10)
				{
					if(seconds >= 10)
					{
						timerToSale.GetComponent<Text>().text =" "+minute.ToString()+":"+seconds.ToString();
					}
					else
					{
						timerToSale.GetComponent<Text>().text =" "+minute.ToString()+":0"+seconds.ToString();
					}
				}
				else
				{
					if(seconds >= 10)
					{
						timerToSale.GetComponent<Text>().text =" 0"+minute.ToString()+":"+seconds.ToString();
					}
					else
					{
						timerToSale.GetComponent<Text>().text =" 0"+minute.ToString()+":0"+seconds.ToString();
					}
				}
				// The fill is the part of the wait already spent: 150 left of 600 gives 0.75.
				persent.fillAmount = 1f - (timer / timeToSale);
			}
			// A row that SetItems has just detached for the rebuild still updates this frame; it
			// must not sell, or it would keep isBuying set and stop every later sale.
			else if(timer <= 0 && !menu.isBuying && transform.parent != null)
			{
				// Other rows cannot start a sale while this one shifts the stored entries and the
				// list is rebuilt.
				menu.isBuying = true;
				// The content shrinks by 230 here (300 in the level branch), while each later row
				// moves up by 320.
				transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(0,transform.parent.GetComponent<RectTransform>().sizeDelta.y - 230f);
				for(int i = 0;i < transform.parent.childCount;i++)
				{
					if(transform.parent.GetChild(i).gameObject == transform.gameObject)
					{
						destroyNumber = i;
					}
				}
				for(int i = destroyNumber + 1;i < transform.parent.childCount;i++)
				{
					transform.parent.GetChild(i).GetComponent<RectTransform>().localPosition = new Vector3(transform.parent.GetChild(i).GetComponent<RectTransform>().localPosition.x,transform.parent.GetChild(i).GetComponent<RectTransform>().localPosition.y + 320f,transform.parent.GetChild(i).GetComponent<RectTransform>().localPosition.z);


				}

				minusMoney.GetComponentInChildren<Text>().color = Color.green;
				minusMoney.GetComponentInChildren<Text>().text = "+"+cell.text;
				// The sold price is credited to the stored Money and shown at once.
				PlayerPrefs.SetInt("Money",PlayerPrefs.GetInt("Money")+int.Parse(cell.text));
				PlayerPrefs.Save();
				money.GetComponent<Text>().text = PlayerPrefs.GetInt("Money").ToString();

				// Each saved entry from this row onward takes the values of the next one, which
				// overwrites this row's entry and closes the gap. The loop runs up to the current
				// child count, which still includes this row.
				for(int i = childCount;i < transform.parent.childCount;i++)
				{
					PlayerPrefs.SetString("Name"+i.ToString(),PlayerPrefs.GetString("Name"+(i+1).ToString()));
					PlayerPrefs.SetString("SaleImage"+i.ToString(),PlayerPrefs.GetString("SaleImage"+(i+1).ToString()));
					PlayerPrefs.SetInt("Sell"+i.ToString(),PlayerPrefs.GetInt("Sell"+(i+1).ToString()));
					PlayerPrefs.SetInt("SaleOff"+i.ToString(),PlayerPrefs.GetInt("SaleOff"+(i+1).ToString()));
					PlayerPrefs.SetString("Date"+i.ToString(),PlayerPrefs.GetString("Date"+(i+1).ToString()));
					PlayerPrefs.SetFloat("TimeOffset"+i.ToString(),PlayerPrefs.GetFloat("TimeOffset"+(i+1).ToString()));
					PlayerPrefs.SetFloat("MoneyOffset"+i.ToString(),PlayerPrefs.GetFloat("MoneyOffset"+(i+1).ToString()));
					PlayerPrefs.SetFloat("Timer"+i.ToString(),PlayerPrefs.GetFloat("Timer"+(i+1).ToString()));
				}
				// One fewer item is on sale, and AllCount rises by one for each sale.
				PlayerPrefs.SetInt("CountItems",PlayerPrefs.GetInt("CountItems")-1);
				PlayerPrefs.SetInt("AllCount",PlayerPrefs.GetInt("AllCount")+1);
				PlayerPrefs.Save();
				// SetItems rebuilds the rows from the shifted entries before this object is
				// destroyed. SetMainItem receives this object.
				menu.SetItems();
				InstMusic(sale);
				menu.StartCoroutine("SetMainItem",transform.gameObject);
				menu.isBuying = false;
				Destroy(gameObject);
			}
		}
		else
		{
			if(timer > 0)
			{
				int minute = Mathf.FloorToInt(timer / 60F);
				int seconds = Mathf.RoundToInt(timer - minute * 60);
				if (seconds == 60)
				{
					seconds = 59;
				}
				if(minute >= 10)
				{
					if(seconds >= 10)
					{
						timerToSale.GetComponent<Text>().text =" "+minute.ToString()+":"+seconds.ToString();
					}
					else
					{
						timerToSale.GetComponent<Text>().text =" "+minute.ToString()+":0"+seconds.ToString();
					}
				}
				else
				{
					if(seconds >= 10)
					{
						timerToSale.GetComponent<Text>().text =" 0"+minute.ToString()+":"+seconds.ToString();
					}
					else
					{
						timerToSale.GetComponent<Text>().text =" 0"+minute.ToString()+":0"+seconds.ToString();
					}
				}
				persent.fillAmount = 1f - (timer / timeToSale);
			}
			else if(timer <= 0 && !player.isBuying)
			{
				player.isBuying = true;
				// Level branch of the same sale: same steps, plus the first-sale popup, LevelMoney
				// and StartCount.
				transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(0,transform.parent.GetComponent<RectTransform>().sizeDelta.y - 300f);
				for(int i = 0;i < transform.parent.childCount;i++)
				{
					if(transform.parent.GetChild(i).gameObject == transform.gameObject)
					{
						destroyNumber = i;
					}
				}
				for(int i = destroyNumber + 1;i < transform.parent.childCount;i++)
				{
					transform.parent.GetChild(i).GetComponent<RectTransform>().localPosition = new Vector3(transform.parent.GetChild(i).GetComponent<RectTransform>().localPosition.x,transform.parent.GetChild(i).GetComponent<RectTransform>().localPosition.y + 320f,transform.parent.GetChild(i).GetComponent<RectTransform>().localPosition.z);
					// The later rows move up one place, as their saved entries do below; this list is
					// not rebuilt, so their index is kept in step here.
					transform.parent.GetChild(i).GetComponent<ForSaleItems>().childCount = i - 1;


				}

				// The popup shows only on the first sale; once "no" is stored, later sales skip
				// it.
				if(PlayerPrefs.GetString("FirstBuy") == string.Empty)
				{
					PlayerPrefs.SetString("FirstBuy","no");
					PlayerPrefs.Save();
					player.FirstBuying.SetActive(true);
					player.FirstBuying.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "+ "+cell.text;
				}

				minusMoney.GetComponentInChildren<Text>().color = Color.green;
				minusMoney.GetComponentInChildren<Text>().text = "+"+cell.text;
				PlayerPrefs.SetInt("Money",PlayerPrefs.GetInt("Money")+int.Parse(cell.text));
				// LevelMoney accumulates sales separately from Money.
				PlayerPrefs.SetInt("LevelMoney",PlayerPrefs.GetInt("LevelMoney")+int.Parse(cell.text));
				// At 1000 or more, LevelMoney is reset to 0 and any excess is dropped: 950 + 80 =
				// 1030 becomes 0, then WomanWithBomb is called.
				if(PlayerPrefs.GetInt("LevelMoney") >= 1000)
				{
					PlayerPrefs.SetInt("LevelMoney",0);
					player.WomanWithBomb();
				}
				PlayerPrefs.Save();
				money.GetComponent<Text>().text = PlayerPrefs.GetInt("Money").ToString();

				for(int i = childCount;i < transform.parent.childCount;i++)
				{
					PlayerPrefs.SetString("Name"+i.ToString(),PlayerPrefs.GetString("Name"+(i+1).ToString()));
					PlayerPrefs.SetString("SaleImage"+i.ToString(),PlayerPrefs.GetString("SaleImage"+(i+1).ToString()));
					PlayerPrefs.SetInt("Sell"+i.ToString(),PlayerPrefs.GetInt("Sell"+(i+1).ToString()));
					PlayerPrefs.SetInt("SaleOff"+i.ToString(),PlayerPrefs.GetInt("SaleOff"+(i+1).ToString()));
					PlayerPrefs.SetString("Date"+i.ToString(),PlayerPrefs.GetString("Date"+(i+1).ToString()));
					PlayerPrefs.SetFloat("TimeOffset"+i.ToString(),PlayerPrefs.GetFloat("TimeOffset"+(i+1).ToString()));
					PlayerPrefs.SetFloat("MoneyOffset"+i.ToString(),PlayerPrefs.GetFloat("MoneyOffset"+(i+1).ToString()));
					PlayerPrefs.SetFloat("Timer"+i.ToString(),PlayerPrefs.GetFloat("Timer"+(i+1).ToString()));
				}
				PlayerPrefs.SetInt("CountItems",PlayerPrefs.GetInt("CountItems")-1);
				// StartCount is lowered here as well, along with CountItems.
				PlayerPrefs.SetInt("StartCount",PlayerPrefs.GetInt("StartCount")-1);
				PlayerPrefs.SetInt("AllCount",PlayerPrefs.GetInt("AllCount")+1);
				PlayerPrefs.Save();
				player.InstMusic(sale);
				player.isBuying = false;
				Destroy(gameObject);
			}
		}



	}


}
