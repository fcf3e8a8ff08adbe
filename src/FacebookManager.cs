/*
 * Connects the main menu to the Facebook SDK. Awake picks a share text by system language and
 * either initializes the SDK or activates it. LogIn displays the user id, and Share posts a store
 * link. A share result that is neither cancelled nor failed, has no post id, but does have a raw
 * result grants the two-Beretta reward: PlayerPrefs flags, a sound played through the main
 * camera's menu component, restyled menu elements and Analytics events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using Facebook.Unity;
using Analytics = UnityEngine.Analytics.Analytics;

public class FacebookManager : MonoBehaviour {
    public Text userIdText;
	private ForMainMenu menu;
	public AudioClip share;
	private string description;
	public GameObject two_berettas;
	public Image berettas;
	public Image ammo;
	public Text head_1;
	public Text head_2;
	public Text ammo_text;
	public RectTransform facebook;

	void Awake() {
		if (Application.systemLanguage == SystemLanguage.Russian) {
			description = "Черная Пятница. Крутая игра, попробуй!";
		} else if (Application.systemLanguage == SystemLanguage.Korean) {
			description = "검은 금요일. 굉장한 게임! 지금 시도해보십시오!";
		} else if (Application.systemLanguage == SystemLanguage.German) {
			description = "Schwarzer Freitag. Gutes Spiel! Probieren Sie es jetzt!";
		} else if (Application.systemLanguage == SystemLanguage.Italian) {
			description = "Venerdì nero. Gioco straordinario! Provalo ora!";
		} else if (Application.systemLanguage == SystemLanguage.French) {
			description = "Vendredi noir. Super jeu! Essayez-le maintenant!";
		} else if (Application.systemLanguage == SystemLanguage.Portuguese) {
			description = "Sexta-feira preta. Jogo incrível! Tente agora!";
		} else if (Application.systemLanguage == SystemLanguage.Arabic) {
			description = "الجمعة السوداء. لعبة رائعة! جربه الآن!";
		} else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			description = "黑色星期五。 真棒遊戲！ 現在就試試！";
		} else if (Application.systemLanguage == SystemLanguage.Japanese) {
			description = "ブラックフライデー。 素晴らしいゲーム！ やってみよう！";
		} else if (Application.systemLanguage == SystemLanguage.Finnish) {
			description = "Musta perjantai. Mahtava peli! Kokeile nyt!";
		} else if (Application.systemLanguage == SystemLanguage.Spanish) {
			description = "Black Friday es un gran juego! Prueba ahora!";
		} else {
			description = "Black Friday. Awesome game! Try it now!";
		}
			
		// The menu component must sit on the main camera, since OnShare uses it to play the reward
		// sound.
		menu = Camera.main.GetComponent<ForMainMenu>();
		// Init gets no completion or hide callbacks, so nothing here waits for it to finish.
		if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init(null, null, null);
		} else {
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}
	}

	public void LogIn() {
		FB.LogInWithReadPermissions (null, OnLogIn);
	}

	/// <summary>
	/// The id is shown only when the SDK reports a logged-in session; a cancelled or failed login
	/// leaves the text unchanged.
	/// </summary>
	void OnLogIn(ILoginResult result) {
		if (FB.IsLoggedIn) {
            userIdText.text = AccessToken.CurrentAccessToken.UserId;
		}
	}

	public void Share(){
		Uri link = new Uri ("https://play.google.com/store/apps/details?id=com.zalvafen.BlackFridayZombieShops");

		// Passes an empty title and no photo, so the post carries only the store link and the
		// localized description.
		FB.ShareLink (link, string.Empty, description, null, OnShare);
	}

	void OnShare(IShareResult result) {
		// A cancel or an error only logs, and a post id only logs, so the reward runs only when
		// neither happened and a raw result came back.
		if (result.Cancelled || !String.IsNullOrEmpty (result.Error)) {
			Debug.Log ("Share error: " + result.Error);
		} else if (!String.IsNullOrEmpty (result.PostId)) {
			Debug.Log (result.PostId);
		} else if (!result.Cancelled & !String.IsNullOrEmpty (result.RawResult)){
			PlayerPrefs.SetString ("Two", "yes");
			PlayerPrefs.SetString ("firstWeapon", "Two");
			PlayerPrefs.SetString ("firstWeaponBullets", "ammo_Ico_2_1_uzi");
			PlayerPrefs.SetString ("Berretas", "yes");
			PlayerPrefs.Save();
			menu.InstMusic (share);
			// Dims the weapon and ammo icons to half alpha, hides their labels, and sets the
			// Facebook button upright at a fixed 100x100 size and position.
			berettas.color = new Color(1,1,1,0.5f);
			ammo.color = new Color(1,1,1,0.5f);
			head_1.enabled = false;
			head_2.enabled = false;
			ammo_text.enabled = false;
			facebook.eulerAngles = new Vector3 (0, 0, 0);
			facebook.sizeDelta = new Vector2 (100, 100);
			facebook.anchoredPosition = new Vector2 (-291f, 104f);
			two_berettas.SetActive (false);
			Analytics.CustomEvent ("TwoBerettas", new Dictionary<string, object> { { "TwoBerettas", "yes" }});
			// This event reports the share count as stored before this share, because the
			// increment comes after it.
			string berettaShare = PlayerPrefs.GetString ("TwoBerettas_2");
			Analytics.CustomEvent ("TwoBerettas_2", new Dictionary<string, object> { { "TwoBerettas_2", berettaShare } });
			// "TwoBerettas_2" is a count kept as a string; the menu's first-run defaults start it at
			// "0".
			PlayerPrefs.SetString ("TwoBerettas_2", (int.Parse(PlayerPrefs.GetString ("TwoBerettas_2"))+1).ToString());
			PlayerPrefs.Save ();
		}
	}
}
