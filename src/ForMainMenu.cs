/*
 * Drives part of a Unity main menu: panels open and close with iTween slides and backdrop fades, a
 * scroll of sale items is rebuilt from PlayerPrefs, and labels, weapon slots and hero models are
 * filled from saved keys. SetItems creates one scroll child per saved item, so child index i lines
 * up with keys such as Date{i}, Sell{i} and Timer{i}. SellingAll then stamps missing dates, and
 * both it and SetMainItem pick the child with least sale time left into the mission widget,
 * sharing lenghTimer and mainItem. Panels opened with SetiTween start a fade coroutine named
 * SetAlphaMore, which CloseiTween stops by that name before FadeOut deactivates the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AppodealAds.Unity.Common;

public partial class ForMainMenu : MonoBehaviour, IRewardedVideoAdListener
{
	/// <summary>
	/// Panel roots of the menu. Any root passed to SetiTween or CloseiTween needs its sliding panel
	/// as child 0 (or child 1 when child 0 is inactive) and an Image on the root itself as the
	/// fading backdrop.
	/// </summary>
	private GameObject backgroundStartShop;
	private GameObject backgroundOptions;
	private GameObject backgroundGoldShop;
	private GameObject backgroundWeaponShop;
	private GameObject backgroundBuyNewShop;
	private GameObject backgroundBuyNewWeapon;
	private GameObject backgroundNoMoney;
	private GameObject backgroundExit;
	private GameObject backgroundItemsShop;
	private GameObject backgroundWeaponDiscription;
	private GameObject backgroundItemsDiscription;
	private GameObject backgroundNewSecurity_1;
	private GameObject backgroundNewSecurity_2;
	private GameObject backgroundNewSecurity_3;
	private GameObject backgroundNewSecurity_4;
	private GameObject backgroundNewSecurity_5;
	private GameObject backgroundSelectHero;
	private GameObject backgroundFreeMoney;
	private GameObject backgroundLoadLevel;
	private GameObject startShop;
	private GameObject startShopName;
	private GameObject sound;
	private GameObject autoAim;
	private GameObject realAutoAim;
	private GameObject bloodColor;
	private AsyncOperation AsOp;
	private bool fading;
	private float loadingProgress;
	private int roundLoad;
	private GameObject persent;
	private GameObject persentImage;
	private GameObject saleImage;
	private GameObject weaponOne;
	private GameObject weaponTwo;
	private int currentWeaponNumber;
	public GameObject money;
	private GameObject levelThings;
	private GameObject moneyForLevel;
	public GameObject audioForMenu;
	public AudioClip buyingWeapon;
	public AudioClip buyingBullets;
	public AudioClip buyingShop;
	public AudioClip buyingMoney;
	public AudioClip noMoney;
	private GameObject newShop;
	private GameObject newWeapon;
	public GameObject minusMoney;
	private GameObject canvas;
	/// <summary>
	/// Content whose children are the sale items; child i is built from, and dated under,
	/// PlayerPrefs keys ending in i.
	/// </summary>
	public GameObject scroll;
	public GameObject itemForSale;
	private GameObject noItemsForSale;
	private GameObject total;
	public GameObject firstGun;
	public GameObject firstBullets;
	public GameObject firstPlay;
	public bool isBuying;
	/// <summary>
	/// Widget whose ForSellMainItem mirrors mainItem. Its child 5/0 shows the item count, and its
	/// child 1's fill is emptied when there are no items.
	/// </summary>
	private GameObject mission;
	/// <summary>
	/// Scroll child with the least sale time left, chosen by the scans in SetMainItem and
	/// SellingAll.
	/// </summary>
	private GameObject mainItem;
	public GameObject button_sellAll;
	public GameObject button_quickStartShop;
	private GameObject task;
	private GameObject shop;
	private GameObject backgroundShowNewWeapon;
	private GameObject backgroundShowNewWeapon_2;
	private GameObject backgroundShowNewShop;
	public AudioClip newWeapon_music;
	public AudioClip newShop_music;
	public GameObject minus1;
	public GameObject minus2;
	public GameObject plus1;
	public GameObject plus2;
	private Button free_money_button;
	private GameObject prise;
	private GameObject button_weaponShop_from_Boobay;
	private int moneyForShop;
	private Image moneyProgress;
	private GameObject shopInBoobay;
	private int scene;
	private GameObject backgroundShare;
	public Image shop2;
	public Image shop3;
	public Image shop4;
	public Image shop5;
	public Text shopTime1;
	public Text shopTime2;
	public Text shopTime3;
	public Text shopTime4;
	public Text shopTime5;
	public Text heroMoney;
	public Text kills;
	public Text headShots;
	public Image weapon2;
	public Image weapon3;
	public Image weapon4;
	public Image weapon5;
	public Image weapon6;
	public Image weapon7;
	public Image weapon8;
	public Image weapon9;
	public Image weapon10;
	public Image weapon11;
	public Image weapon12;
	public Image laser;
	public Image silencer;
	public Image armor;
	public Image speed;
	public GameObject result;
	public Material defaultMaterial;
	public AudioClip healing;
	public GameObject allSecurity;
	public GameObject money_button;
	private int numb;
	private RaycastHit hit;
	private Ray raycast;
	private Camera cam;
	public GameObject securityPosition_1;
	public GameObject securityPosition_2;
	public GameObject securityPosition_3;
	private bool free_money;
	private int all_Bullets;
	private string name_Bullets;
	private Text cur_Bullets;
	private GameObject cur_Items;
	private GameObject backgroundDifficulty;
	private GameObject difficulty;
	private GameObject backgroundBuyKitsDescription;
	public GameObject two_berettas;
	public Image berettas;
	public Image ammo;
	public Text head_1;
	public Text head_2;
	public Text ammo_text;
	public RectTransform facebook;
	public List<GameObject> shops = new List<GameObject>();
	public List<GameObject> locks = new List<GameObject>();
	private int numberShop = 9;
	public List<GameObject> listInShop = new List<GameObject>();
	public List<GameObject> changeWeapons = new List<GameObject>();
	public List<GameObject> toByingWeapons = new List<GameObject>();
	public List<GameObject> toByingBullets = new List<GameObject>();
	public List<GameObject> toByingItems = new List<GameObject>();
	public List<GameObject> bullets = new List<GameObject>();
	public List<GameObject> weapons = new List<GameObject>();
	public List<GameObject> weaponsChange = new List<GameObject>();
	public List<GameObject> items = new List<GameObject>();
	private int selectWeaponOne = 99;
	private int selectWeaponTwo = 99;
	public List<Sprite> allWeapons = new List<Sprite>();
	public List<Sprite> allWeaponsBad = new List<Sprite>();
	public List<Sprite> allBullets = new List<Sprite>();
	public List<GameObject> weaponDiscription = new List<GameObject>();
	public List<GameObject> rash = new List<GameObject>();
	public List<GameObject> itemsDiscription = new List<GameObject>();
	public List<GameObject> bullets_set = new List<GameObject>();
	/// <summary>
	/// Running minimum of remaining sale seconds during a scan; 9999 is the start value that any
	/// nearer item undercuts.
	/// </summary>
	private float lenghTimer = 9999f;
	public List<GameObject> securitys = new List<GameObject>();
	public List<GameObject> allTasks = new List<GameObject>();
	public List<GameObject> task_boss = new List<GameObject>();
	public List<GameObject> task_wild = new List<GameObject>();
	public List<GameObject> heroes_1 = new List<GameObject>();
	public List<GameObject> heroes_2 = new List<GameObject>();
	public List<GameObject> weaponsHero_1 = new List<GameObject>();
	public List<GameObject> diff = new List<GameObject>();
	public List<GameObject> kits = new List<GameObject>();
	public List<GameObject> securitys_1 = new List<GameObject>();
	public List<GameObject> securitys_2 = new List<GameObject>();
	public List<GameObject> securitys_3 = new List<GameObject>();

	/// <summary>
	/// Steps the shown kit one place forward: the first active entry is hidden and the next one is
	/// shown. The break stops the loop from reaching the kit it has just activated and moving on
	/// again. With no active kit nothing changes.
	/// </summary>
	public void MoreKit(){
		for(int i = 0;i<kits.Count;i++){
			if(kits[i].activeSelf){
				kits[i].SetActive(false);
				kits[i+1].SetActive(true);
				break;
			}
		}
	}
	/// <summary>
	/// Steps the shown kit one place back in the same way. Only the first active entry found is
	/// moved.
	/// </summary>
	public void LessKit() {
		for(int i = 0;i<kits.Count;i++){
			if(kits[i].activeSelf){
				kits[i].SetActive(false);
				kits[i-1].SetActive(true);
				break;
			}
		}
	}
	/// <summary>
	/// Shows only the kit at index number and hides the rest. A number outside the list hides every
	/// kit, yet the panel still opens.
	/// </summary>
	public void OpenDiscriptionKit(int number) {
		for (int i = 0; i < kits.Count; i++) {
			if (i == number) {
				kits [i].SetActive (true);
			}
			else {
				kits [i].SetActive (false);
			}
		}
		SetiTween (backgroundBuyKitsDescription);
	}
	/// <summary>
	/// Slides the kit panel out and fades its backdrop through the SetNoActive path.
	/// </summary>
	public void CloseDiscriptionKit(){
		CloseiTween(backgroundBuyKitsDescription);
	}
	
	IEnumerator SetMainItem(GameObject item){
		// The scan runs at least 0.1 s after the coroutine starts, so it sees the scroll as it is
		// by then.
		yield return new WaitForSeconds(0.1f);
		// Reset before the scan so a stale minimum or item from an earlier call cannot hide a
		// child with more time left.
		lenghTimer = 9999f;
		mainItem = null;
		for(int i = 0;i<scroll.transform.childCount;i++){
			if(scroll.transform.GetChild(i).GetComponent<ForSaleItems>().dateOfBuy.text != string.Empty){
				// Remaining seconds = timeToSale − seconds since dateOfBuy − the saved TimeOffset
				// for this item's childCount. For example, 600 − 100 − 50 = 450. The smallest
				// value wins, undated children are skipped, and the child passed in as item is
				// never chosen.
				if((scroll.transform.GetChild(i).GetComponent<ForSaleItems>().timeToSale-(float)(System.DateTime.Now-System.DateTime.Parse(scroll.transform.GetChild(i).GetComponent<ForSaleItems>().dateOfBuy.text)).TotalSeconds -PlayerPrefs.GetFloat("TimeOffset"+ scroll.transform.GetChild(i).GetComponent<ForSaleItems>().childCount.ToString()) < lenghTimer) & item!= scroll.transform.GetChild(i).gameObject){
					lenghTimer = (scroll.transform.GetChild(i).GetComponent<ForSaleItems>().timeToSale-(float)(System.DateTime.Now-System.DateTime.Parse(scroll.transform.GetChild(i).GetComponent<ForSaleItems>().dateOfBuy.text)).TotalSeconds -PlayerPrefs.GetFloat("TimeOffset"+ scroll.transform.GetChild(i).GetComponent<ForSaleItems>().childCount.ToString()));
					mainItem = scroll.transform.GetChild(i).gameObject;
				}
			}
		}
		// If no child qualified, mission keeps its earlier values and enabled state.
		if (scroll.transform.childCount > 0 & mainItem != null){
			mission.GetComponent<ForSellMainItem>().timer = mainItem.GetComponent<ForSaleItems>().timer;
			mission.GetComponent<ForSellMainItem>().timeToSale = mainItem.GetComponent<ForSaleItems>().timeToSale;
			mission.GetComponent<ForSellMainItem>().timeBetween = mainItem.GetComponent<ForSaleItems>().timeBetween;
			mission.GetComponent<ForSellMainItem>().dateOfBuy = mainItem.GetComponent<ForSaleItems>().dateOfBuy.text;
			mission.GetComponent<ForSellMainItem>().childCount = mainItem.GetComponent<ForSaleItems>().childCount;
			mission.GetComponent<ForSellMainItem>().item = mainItem;
			mission.GetComponent<ForSellMainItem>().enabled = true;
		}
	}
	public void CloseName(Text name) {
		// Only the first active hero card, checked in the order 0, 1, 2, is renamed. Each card has
		// its own key (Name_1 to Name_3). When no card is active, only the Save below runs.
		if (heroes_1 [0].activeSelf) {
			PlayerPrefs.SetString("Name_1",name.text);
			// The last child of a heroes_1 card holds the name Text and its Translater.
			heroes_1[0].transform.GetChild(heroes_1[0].transform.childCount-1).GetComponent<Text>().text = name.text;
			heroes_1[0].transform.GetChild(heroes_1[0].transform.childCount-1).GetComponent<Translater>().eng = name.text;
			heroes_1[0].transform.GetChild(heroes_1[0].transform.childCount-1).GetComponent<Translater>().rus = name.text;
			// The name label is child 4 of the second-to-last child. On both labels both language
			// strings are overwritten so the Translater does not bring back a default name.
			heroes_2[0].transform.GetChild(heroes_2[0].transform.childCount-2).GetChild(4).GetComponent<Text>().text = name.text;
			heroes_2[0].transform.GetChild(heroes_2[0].transform.childCount-2).GetChild(4).GetComponent<Translater>().eng = name.text;
			heroes_2[0].transform.GetChild(heroes_2[0].transform.childCount-2).GetChild(4).GetComponent<Translater>().rus = name.text;
		}
		else if (heroes_1 [1].activeSelf) {
			PlayerPrefs.SetString("Name_2",name.text);
			heroes_1[1].transform.GetChild(heroes_1[1].transform.childCount-1).GetComponent<Text>().text = name.text;
			heroes_1[1].transform.GetChild(heroes_1[1].transform.childCount-1).GetComponent<Translater>().eng = name.text;
			heroes_1[1].transform.GetChild(heroes_1[1].transform.childCount-1).GetComponent<Translater>().rus = name.text;
			heroes_2[1].transform.GetChild(heroes_2[1].transform.childCount-2).GetChild(4).GetComponent<Text>().text = name.text;
			heroes_2[1].transform.GetChild(heroes_2[1].transform.childCount-2).GetChild(4).GetComponent<Translater>().eng = name.text;
			heroes_2[1].transform.GetChild(heroes_2[1].transform.childCount-2).GetChild(4).GetComponent<Translater>().rus = name.text;
		}
		else if (heroes_1 [2].activeSelf) {
			PlayerPrefs.SetString("Name_3",name.text);
			heroes_1[2].transform.GetChild(heroes_1[2].transform.childCount-1).GetComponent<Text>().text = name.text;
			heroes_1[2].transform.GetChild(heroes_1[2].transform.childCount-1).GetComponent<Translater>().eng = name.text;
			heroes_1[2].transform.GetChild(heroes_1[2].transform.childCount-1).GetComponent<Translater>().rus = name.text;
			heroes_2[2].transform.GetChild(heroes_2[2].transform.childCount-2).GetChild(4).GetComponent<Text>().text = name.text;
			heroes_2[2].transform.GetChild(heroes_2[2].transform.childCount-2).GetChild(4).GetComponent<Translater>().eng = name.text;
			heroes_2[2].transform.GetChild(heroes_2[2].transform.childCount-2).GetChild(4).GetComponent<Translater>().rus = name.text;
		}
		// Saves once after whichever branch ran, so the new name is written to storage.
		PlayerPrefs.Save ();
		
	}
	public void CloseNameWithoutSave() {
		
	}
	public void OpenName() {
		
	}

	
	public void SellingAll() {
		// The first-run flag is cleared and saved before the tutorial marker (child 4 of the
		// shop's first child) is shown, so the marker appears on one call only.
		if (PlayerPrefs.GetString ("FirstGameBooBay") == "yes") {
			PlayerPrefs.SetString("FirstGameBooBay",string.Empty);
			PlayerPrefs.Save ();
			backgroundItemsShop.transform.GetChild(0).GetChild(4).gameObject.SetActive(true);
			backgroundItemsShop.transform.GetChild(0).GetChild(4).GetComponent<changeSprite>().enabled = true;
		}
		for(int i = 0;i<scroll.transform.childCount;i++){
			// Only undated items get a date. An item that already has one keeps its start time, so
			// calling this again does not restart its countdown.
			if(PlayerPrefs.GetString("Date" + i.ToString()) == string.Empty){
				// The date is written with DateTime.Now.ToString and read back elsewhere with
				// DateTime.Parse, both in the current culture.
				PlayerPrefs.SetString("Date" + i.ToString(),System.DateTime.Now.ToString());
				scroll.transform.GetChild(i).GetComponent<ForSaleItems>().dateOfBuy.text = System.DateTime.Now.ToString();
			}
			// Every item is enabled here, whether it was dated before this call or just now.
			scroll.transform.GetChild(i).GetComponent<ForSaleItems>().enabled = true;
		}
		PlayerPrefs.Save ();
		mission.GetComponent<ForSellMainItem>().enabled = true;
		// Reset as in SetMainItem, so a minimum left by an earlier scan cannot hide every child.
		lenghTimer = 9999f;
		for(int i = 0;i<scroll.transform.childCount;i++){
			// Unlike SetMainItem, this scan skips no item and relies on every date having just
			// been filled above, so Parse always gets a value.
			if((scroll.transform.GetChild(i).GetComponent<ForSaleItems>().timeToSale-(float)(System.DateTime.Now-System.DateTime.Parse(scroll.transform.GetChild(i).GetComponent<ForSaleItems>().dateOfBuy.text)).TotalSeconds -PlayerPrefs.GetFloat("TimeOffset"+ scroll.transform.GetChild(i).GetComponent<ForSaleItems>().childCount.ToString()) < lenghTimer)){
				lenghTimer = (scroll.transform.GetChild(i).GetComponent<ForSaleItems>().timeToSale-(float)(System.DateTime.Now-System.DateTime.Parse(scroll.transform.GetChild(i).GetComponent<ForSaleItems>().dateOfBuy.text)).TotalSeconds -PlayerPrefs.GetFloat("TimeOffset"+ scroll.transform.GetChild(i).GetComponent<ForSaleItems>().childCount.ToString()));
				mainItem = scroll.transform.GetChild(i).gameObject;
			}
		}
		// With at least one child, mission takes the soonest item's fields. Its component was
		// already enabled above, so enabled is not set again here.
		if (scroll.transform.childCount > 0) {
			mission.GetComponent<ForSellMainItem>().timer = mainItem.GetComponent<ForSaleItems>().timer;
			mission.GetComponent<ForSellMainItem>().timeToSale = mainItem.GetComponent<ForSaleItems>().timeToSale;
			mission.GetComponent<ForSellMainItem>().timeBetween = mainItem.GetComponent<ForSaleItems>().timeBetween;
			mission.GetComponent<ForSellMainItem>().dateOfBuy = mainItem.GetComponent<ForSaleItems>().dateOfBuy.text;
			mission.GetComponent<ForSellMainItem>().childCount = mainItem.GetComponent<ForSaleItems>().childCount;
			mission.GetComponent<ForSellMainItem>().item = mainItem;
		}
		else{
			// With no items, the mission's progress fill is emptied.
			mission.transform.GetChild(1).GetComponent<Image>().fillAmount = 0;
		}
		// Started by name with the menu's own object as the item to skip. This repeats the scan
		// after 0.1 s with the undated-item filter of SetMainItem.
		StartCoroutine("SetMainItem", this.gameObject);
		// Selling is started once per menu visit, so the button is hidden.
		button_sellAll.SetActive (false);
	}

	public void SetItems(){
		for(int i = scroll.transform.childCount-1; i>=0; i--){
			GameObject child = scroll.transform.GetChild(i).gameObject;
			// Destroy takes effect only at the end of the frame. Detaching first drops the child
			// from childCount at once, so the rebuild below counts only new items.
			child.transform.parent = null;
			Destroy(child);
		}
		scroll.GetComponent<RectTransform>().sizeDelta = new Vector2(0,240);
		// Builds CountItems items. Item i reads every value from keys ending in i, in the same
		// order as the scroll's child indices.
		for (int i = 0; i < PlayerPrefs.GetInt("CountItems"); i++) {
			GameObject item = Instantiate(itemForSale, transform.position, Quaternion.Euler(0, 0, 90));
			item.transform.parent = scroll.transform;
			// y is the new child's 1-based position, read after parenting.
			int y = scroll.transform.childCount;
			if(y == 1){
				item.GetComponent<RectTransform>().localPosition = new Vector3(820, -120 * y, 0);
			}
			else{
				// The first item sits at −120 and each later one 225 lower. For example, y = 3
				// gives −120 − 450 = −570.
				item.GetComponent<RectTransform>().localPosition = new Vector3(820, -120 - 225 * (y-1), 0);
			}
			
			// Assigning transform.parent keeps the world transform, which can alter local scale,
			// so scale is set back to one.
			item.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			//data for money module
			item.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load(PlayerPrefs.GetString("Name" + i.ToString()), typeof(Sprite)) as Sprite;
			item.transform.GetChild(2).GetComponent<Text>().text = PlayerPrefs.GetInt("Sell" + i.ToString()).ToString();
			// Discounted price = Sell × (100 - SaleOff) / 100, rounded to the whole money paid at the
			// till. For example, Sell 200 with SaleOff 25 gives 150.
			item.transform.GetChild(1).GetComponent<Text>().text = Mathf.RoundToInt(PlayerPrefs.GetInt("Sell" + i.ToString())/100f*(100f - PlayerPrefs.GetInt("SaleOff" + i.ToString()))).ToString();
			item.transform.GetChild(3).GetComponent<Image>().sprite = Resources.Load(PlayerPrefs.GetString("SaleImage" + i.ToString()), typeof(Sprite)) as Sprite;
			//data for sale
			item.transform.GetChild(6).GetComponent<Text>().text = PlayerPrefs.GetString("Date" + i.ToString());
			item.transform.GetChild(8).GetComponent<Text>().text = PlayerPrefs.GetInt("Sell" + i.ToString()).ToString();
			// Difference = cell − buy, both parsed from the item's own Text fields as whole
			// numbers.
			item.GetComponent<ForSaleItems>().difference.text = (int.Parse(item.GetComponent<ForSaleItems>().cell.text)-int.Parse (item.GetComponent<ForSaleItems>().buy.text)).ToString();
			// Saved timer in seconds, used as timeToSale by the remaining-time scans.
			item.GetComponent<ForSaleItems>().timeToSale = PlayerPrefs.GetFloat("Timer" + i.ToString());
			// Undated items stay disabled until SellingAll dates and enables them.
			if(PlayerPrefs.GetString("Date" + i.ToString()) != string.Empty){
				item.GetComponent<ForSaleItems>().enabled= true;
			}
		}
		mission.transform.GetChild (5).GetChild(0).GetComponent<Text> ().text = scroll.transform.childCount.ToString();
		// Content height is 240 per item; for example, three items give 720.
		scroll.GetComponent<RectTransform>().sizeDelta = new Vector2(0,240 * scroll.transform.childCount);
	}

	/// <summary>
	/// Splits a count of seconds and shows it as zero-padded hours and minutes. For example, 3725
	/// gives hours 1, minutes 2, seconds 5 and the text "01:02". Hours above 99 show more digits.
	/// </summary>
	public void TimeInShop(int allSec,Text shopTime){
		string H, M, S;
		int hours = (int)Mathf.Floor (allSec / 3600f);
		int minutes = (int)Mathf.Floor ((allSec - hours * 3600) / 60f);
		int seconds = allSec - (hours * 3600 + minutes * 60);
		if (hours <= 9) {
			H = "0" + hours;
		} else {
			H = hours.ToString ();
		}
		if (minutes <= 9) {
			M = "0" + minutes;
		} else {
			M = minutes.ToString ();
		}
		if (seconds <= 9) {
			S = "0" + seconds;
		} else {
			S = seconds.ToString ();
		}
		// Only hours and minutes reach the label.
		shopTime.text = H + ":" + M;
	}

	public void CloseShare(){
		backgroundShare.SetActive(false);
	}
	public void OpenShare(){
		// Turns off the changeSprite effect on the result object before the panel shows.
		result.GetComponent<changeSprite>().enabled = false;
		heroMoney.text = PlayerPrefs.GetInt ("Money").ToString();
		kills.text = PlayerPrefs.GetInt ("Kills").ToString ();
		// Each owned item or weapon, stored as "yes", turns its icon on. This method never turns
		// an icon off, so an icon shown once stays on while the object lives.
		if(PlayerPrefs.GetString("Laserbuy") == "yes"){
			laser.enabled = true;
		}
		if(PlayerPrefs.GetString("Silencerbuy") == "yes"){
			silencer.enabled = true;
		}
		if(PlayerPrefs.GetString("Armor_lightbuy") == "yes"){
			armor.enabled = true;
		}
		if(PlayerPrefs.GetString("Speedbuy") == "yes"){
			speed.enabled = true;
		}
		if(PlayerPrefs.GetString("Revolver") == "yes"){
			weapon2.enabled = true;
		}
		if(PlayerPrefs.GetString("Riffle") == "yes"){
			weapon3.enabled = true;
		}
		if(PlayerPrefs.GetString("Thompson") == "yes"){
			weapon4.enabled = true;
		}
		if(PlayerPrefs.GetString("Autogun") == "yes"){
			weapon5.enabled = true;
		}
		if(PlayerPrefs.GetString("Machinegun") == "yes"){
			weapon6.enabled = true;
		}
		if(PlayerPrefs.GetString("Launcher") == "yes"){
			weapon7.enabled = true;
		}
		if(PlayerPrefs.GetString("M16") == "yes"){
			weapon8.enabled = true;
		}
		if(PlayerPrefs.GetString("Gold_AK") == "yes"){
			weapon9.enabled = true;
		}
		if(PlayerPrefs.GetString("Desert") == "yes"){
			weapon10.enabled = true;
		}
		if(PlayerPrefs.GetString("Double") == "yes"){
			weapon11.enabled = true;
		}
		if(PlayerPrefs.GetString("Uzi") == "yes"){
			weapon12.enabled = true;
		}
		// Shop one shows its time only when TimeEnd1 has been set.
		if(PlayerPrefs.GetString("TimeEnd1") != string.Empty){
			TimeInShop(PlayerPrefs.GetInt("AllTime1"),shopTime1);
		}

		// Keys are offset by one: Shop1 == 1 unlocks the second shop's icon and time (AllTime2,
		// shop2). The same pattern runs up to Shop4 → shop5.
		if(PlayerPrefs.GetInt("Shop1") == 1){
			TimeInShop(PlayerPrefs.GetInt("AllTime2"),shopTime2);
			shop2.enabled= true;
		}
		if(PlayerPrefs.GetInt("Shop2") == 1){
			TimeInShop(PlayerPrefs.GetInt("AllTime3"),shopTime3);
			shop3.enabled = true;
		}
		if(PlayerPrefs.GetInt("Shop3") == 1){
			TimeInShop(PlayerPrefs.GetInt("AllTime4"),shopTime4);
			shop4.enabled= true;
		}
		if(PlayerPrefs.GetInt("Shop4") == 1){
			TimeInShop(PlayerPrefs.GetInt("AllTime5"),shopTime5);
			shop5.enabled= true;
		}
		
		backgroundShare.SetActive (true);
	}

	/// <summary>
	/// Opens a panel: its shown child (child 0 when active, else child 1) slides in from a random
	/// side to the screen centre while SetAlphaMore fades the backdrop up.
	/// </summary>
	void SetiTween(GameObject iTweenObject) {
		RectTransform panel = ShownPanel(iTweenObject).GetComponent<RectTransform>();
		// Random.Range with ints excludes the upper bound, so side is 0 to 3. Sides 0 and 1 start
		// a full screen above or below and tween y; sides 2 and 3 start a full screen right or
		// left and tween x.
		int side = UnityEngine.Random.Range(0, 4);
		Vector3 start = side == 0 ? new Vector3(0, Screen.currentResolution.height, 0) : side == 1 ? new Vector3(0, -Screen.currentResolution.height, 0)
			: side == 2 ? new Vector3(Screen.currentResolution.width, 0, 0) : new Vector3(-Screen.currentResolution.width, 0, 0);
		// Both localPosition and anchoredPosition are set to the start point, so the panel begins
		// off screen whatever its anchors.
		panel.localPosition = start;
		panel.anchoredPosition = start;
		iTween.MoveTo(panel.gameObject, side < 2 ? iTween.Hash("y", Screen.height / 2f, "time", 0.5f) : iTween.Hash("x", Screen.width / 2f, "time", 0.5f));
		iTweenObject.SetActive(true);
		// Started by string name so that SetNoActive can stop it with
		// StopCoroutine("SetAlphaMore"); stopping by name works only for coroutines started by
		// name.
		StartCoroutine("SetAlphaMore", iTweenObject);
	}

	/// <summary>
	/// Closes a panel: its shown child slides out to a random side, then SetNoActive fades the
	/// backdrop and deactivates it.
	/// </summary>
	void CloseiTween(GameObject iTweenObject) {
		SlideOut(iTweenObject);
		StartCoroutine("SetNoActive", iTweenObject);
	}

	/// <summary>
	/// Closes a panel as CloseiTween does, but its fade stops only SetAlphaMore2, so the fade-in of
	/// a panel that the same handler has just opened with SetiTween goes on.
	/// </summary>
	void CloseiTween2(GameObject iTweenObject) {
		SlideOut(iTweenObject);
		StartCoroutine("SetNoActive2", iTweenObject);
	}

	/// <summary>
	/// Open, slide-out and fade all use this choice, so they act on the same child of a panel.
	/// </summary>
	Transform ShownPanel(GameObject iTweenObject) {
		return iTweenObject.transform.GetChild(iTweenObject.transform.GetChild(0).gameObject.activeSelf ? 0 : 1);
	}

	void SlideOut(GameObject iTweenObject) {
		GameObject panel = ShownPanel(iTweenObject).gameObject;
		// Targets lie half a screen past an edge. For example, with width 1080 the panel goes to x
		// −540 or 1620.
		switch (UnityEngine.Random.Range(0, 4)) {
		case 0:
			iTween.MoveTo(panel, iTween.Hash("x", -Screen.width / 2f, "time", 0.5f));
			break;
		case 1:
			iTween.MoveTo(panel, iTween.Hash("x", Screen.width * 1.5f, "time", 0.5f));
			break;
		case 2:
			iTween.MoveTo(panel, iTween.Hash("y", Screen.height * 1.5f, "time", 0.5f));
			break;
		default:
			iTween.MoveTo(panel, iTween.Hash("y", -Screen.height / 2f, "time", 0.5f));
			break;
		}
	}

	IEnumerator SetNoActive(GameObject iTweenObject) {
		// This method has no yield, so this line runs as soon as StartCoroutine calls it. It stops
		// every SetAlphaMore started by name on this behaviour, for any panel, and then the
		// returned FadeOut iterator runs.
		StopCoroutine("SetAlphaMore");
		return FadeOut(iTweenObject);
	}

	IEnumerator SetNoActive2(GameObject iTweenObject) {
		// Stops only SetAlphaMore2, so a SetAlphaMore fade-in started for another panel keeps
		// running.
		StopCoroutine("SetAlphaMore2");
		return FadeOut(iTweenObject);
	}

	/// <summary>
	/// The backdrop's alpha falls by 1.5 per second; at 0 the panel is deactivated, its shown child
	/// back at full scale for the next opening.
	/// </summary>
	IEnumerator FadeOut(GameObject iTweenObject) {
		ShownPanel(iTweenObject).localScale = new Vector3(1, 1, 1);
		Image backdrop = iTweenObject.GetComponent<Image>();
		// The loop ends once alpha is at or below 0; a full backdrop at 1 fades in about 0.67 s,
		// longer than the 0.5 s slide.
		while (backdrop.color.a > 0) {
			backdrop.color = new Color(backdrop.color.r, backdrop.color.g, backdrop.color.b, backdrop.color.a - Time.deltaTime * 1.5f);
			yield return null;
		}
		iTweenObject.SetActive(false);
	}

	/// <summary>
	/// Every weapon holder on the hero models (children in allWeapons order) shows only the weapon
	/// taken in first, saved in PP firstWeapon under its plain or locked sprite name.
	/// </summary>
	void SetWeaponsOnSkinsHero() {
		for (int h = 0; h < weaponsHero_1.Count; h++) {
			for (int i = 0; i < weaponsHero_1[h].transform.childCount; i++) {
				// Child i of each holder matches allWeapons[i] and allWeaponsBad[i]. For example,
				// if firstWeapon equals allWeapons[3].name, only child 3 of every holder is
				// active.
				weaponsHero_1[h].transform.GetChild(i).gameObject.SetActive(PlayerPrefs.GetString("firstWeapon") == allWeapons[i].name || PlayerPrefs.GetString("firstWeapon") == allWeaponsBad[i].name);
			}
		}
	}

	/// <summary>
	/// Puts the weapon just bought (its index in allWeapons) into a slot as the Change*Weapons
	/// helpers do: the second slot when the purchase was recorded as secondBuyingWeapon, else the
	/// first.
	/// </summary>
	void SetBuyingWeapon(int number) {
		bool second = PlayerPrefs.GetString("secondBuyingWeapon") == allWeapons[number].name;
		GameObject weapon = second ? weaponTwo : weaponOne;
		weapon.GetComponent<Image>().sprite = allWeapons[number];
		// Bullet sprites share the weapon index, and the shown count is read from the key named
		// after the bullet sprite.
		weapon.transform.GetChild(1).GetComponent<Image>().sprite = allBullets[number];
		weapon.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(allBullets[number].name).ToString();
		PlayerPrefs.SetString(second ? "secondWeapon" : "firstWeapon", allWeapons[number].name);
		PlayerPrefs.SetString(second ? "secondWeaponBullets" : "firstWeaponBullets", allBullets[number].name);
		PlayerPrefs.Save();
		// The slot's parent swaps children: child 1 is shown for the gold rifle sprite, and child
		// 0 for every other weapon.
		bool gold = allWeapons[number].name == "Gold_Ak-47_1";
		weapon.transform.parent.GetChild(1).gameObject.SetActive(gold);
		weapon.transform.parent.GetChild(0).gameObject.SetActive(!gold);
	}

	// An entry of the weapon-change list can be picked only while its button is interactable.
	void SetChangeWeapon(int number) {
		weaponsChange[number].GetComponent<Button>().interactable = false;
	}

	/// <summary>
	/// Makes the entry pickable again, undoing SetChangeWeapon.
	/// </summary>
	void SetChangeWeaponTrue(int number) {
		weaponsChange[number].GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Called without a pointer id, IsPointerOverGameObject checks the mouse pointer.
	/// </summary>
	bool IsPointerOverUIObject() {
		return EventSystem.current.IsPointerOverGameObject();
	}

	/// <summary>
	/// Shows on a recruit card's model (content child 9) the weapon saved under weaponKey and the
	/// skin under matKey, matched by name as SetSecuritys does, and marks with child 1 each weapon
	/// choice of the card (content child 2, child 4) that is owned under ownedPrefix + its name.
	/// </summary>
	void InstallWeapon(GameObject reqruit, string weaponKey, string matKey, string ownedPrefix) {
		Transform content = reqruit.transform.GetChild(0).GetChild(0);
		SelectWeaponSecurity model = content.GetChild(9).GetComponent<SelectWeaponSecurity>();
		for (int i = 0; i < model.weapons.Count; i++) {
			model.weapons[i].SetActive(model.weapons[i].name == PlayerPrefs.GetString(weaponKey));
		}
		for (int i = 0; i < model.skin.Count; i++) {
			// A skin matches when its main texture name equals the saved name. The head takes
			// skinHead[i], and every other body part is switched on and given skin[i]. With no
			// match the model keeps its current materials.
			if (PlayerPrefs.GetString(matKey) == model.skin[i].mainTexture.name) {
				model.bodyParts[0].GetComponent<SkinnedMeshRenderer>().material = model.skinHead[i];
				for (int k = 1; k < model.bodyParts.Count; k++) {
					model.bodyParts[k].SetActive(true);
					model.bodyParts[k].GetComponent<SkinnedMeshRenderer>().material = model.skin[i];
				}
				break;
			}
		}
		Transform choices = content.GetChild(2).GetChild(4);
		for (int i = 0; i < choices.childCount; i++) {
			// Each weapon choice's child 1 is shown only when its owned flag is "yes", and hidden
			// otherwise.
			choices.GetChild(i).GetChild(1).gameObject.SetActive(PlayerPrefs.GetString(ownedPrefix + choices.GetChild(i).name) == "yes");
		}
	}

	// The first start opens the difficulty panel on the difficulty saved so far.
	public void OpenDifficulty() {
		SetDifficulty();
		SetiTween(backgroundDifficulty);
	}

	// Opens the weapon shop on its weapons tab; OpenSelectSecurity switches to the guards' tab after.
	public void OpenWeaponShop() {
		// Child 0 of the tab container is shown and child 3 hidden before the slide, so the shop
		// opens on the same tab whatever was left showing.
		backgroundWeaponShop.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(true);
		backgroundWeaponShop.transform.GetChild(0).GetChild(0).GetChild(3).gameObject.SetActive(false);
		SetiTween(backgroundWeaponShop);
	}
}
