/*
 * Drives the end-of-run screen: an E_End event's ScoreArgs fills the coin and score texts, then
 * Show pops the buttons in and starts listening for coin updates and E_Ready. While the screen is
 * visible it previews the first role the player does not own, with a coin progress bar that
 * becomes clickable once coins reach the price. RegisterEvents must run before setUnlockCar, since
 * it caches the bar sprite and position that setUnlockCar restores. E_Ready or the Android back
 * key sends E_Restart.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using SpiritFrame;

public class UIEnd : View {
	public Transform transCoin;
	public Text texScore;
	public Text texHiScore;
	public Text texScore2;
	public Text texHiScore2;
	public Text texCoin;
	public GameObject imgBtnRestart;
	public GameObject imgBtnCarSelect;
	public Image imgBtnRole;
	public Image prog1;
	public Image prog2;
	public Image prog3;
	public Image prog4;
	public Image bar;
	public Text progText;
	public Image car;
	public Text carPrice;
	public Image mask;
	[Range(0, 1)]public float maskFadeTime = 0.5f;//黑幕显示时间

	private Sprite BarImgButton;
	private Vector3 ProgButtonPos;


	public override string Name{
		get {
			return "V_UIEnd";
		}
	}



	void Reset() {
	}

	/// <summary>
	/// Buttons grow from zero with an OutBack overshoot, the role button after 0.4 s and the other
	/// two after 0.6 s; the interstitial is requested only when the restart button's tween
	/// completes.
	/// </summary>
	public void Show() {
		gameObject.SetActive (true);
		setUnlockCar ();

		float t = 0.5f;

		float d = 0.2f;
		Ease ease = Ease.OutBack;

		imgBtnCarSelect.transform.DOScale (Vector2.zero, t).From().SetEase (ease).SetDelay (d * 3f);
		imgBtnRestart.transform.DOScale (Vector2.zero, t).From().SetEase (ease).SetDelay (d * 3f).OnComplete(showInterstitial);
		imgBtnRole.rectTransform.DOScale (Vector2.zero, t).From().SetEase (ease).SetDelay (d * 2f);

		SendEvent ("E_QuestClose", null);

		// These two are listened to only once the screen has been shown; UnRegisterEvents removes
		// them together with E_End.
		AttentionEvents.Add ("EV_UpdateCoin");
		AttentionEvents.Add ("E_Ready");
	}

	private void showInterstitial(){
        Singleton<AdManager>.Instance.showInterstitial("PAGE_PAUSE");
	}

	public void Hide() {
		gameObject.SetActive (false);
	}


	public void UpdateScore(int score, int hiScore) {
		texScore.text = score.ToString ();
		texScore2.text = score.ToString ();
		texHiScore.text = "Best:"  + hiScore.ToString ();
		texHiScore2.text = "Best:"  + hiScore.ToString ();
	}

	public void UpdateCoin(int c) {
		texCoin.text = c.ToString ();
	}

	private void ScaleUpCoin() {
		// Finishing any running pulse first keeps rapid coin updates from starting a new pulse
		// from an already enlarged scale; two yoyo loops grow to 1.15 and back in 0.24 s.
		transCoin.DOComplete();
		transCoin.DOScale (new Vector2 (1.15f, 1.15f), 0.12f).SetLoops (2, LoopType.Yoyo);
	}

	public void UnRegisterEvents() {
		AttentionEvents.Remove ("EV_UpdateCoin");
		AttentionEvents.Remove ("E_End");
		AttentionEvents.Remove ("E_Ready");
	}

	public override void RegisterEvents() {
		// The bar's design-time position and sprite are kept here so setUnlockCar can put them
		// back once the player can afford the role.
		ProgButtonPos = bar.transform.localPosition;
		BarImgButton = bar.sprite;
		AttentionEvents.Add ("E_End");
	}

	public override void HandleEvent(string eventName, object data) {
		switch (eventName) {
		case "E_End":
			ScoreArgs score = (ScoreArgs)data;
			UpdateCoin (score.TotalCoins);
			UpdateScore (score.Score, score.HiScore);
			Reset ();
			Show ();
			break;
		case "E_Ready":
			if (gameObject.activeSelf) {
				setUnlockCar ();
			}
			SceneArgs e = new SceneArgs () {
				JoinNum = 1
			};
			GameObject.FindGameObjectWithTag ("Player").GetComponent<Player>().OnTime = -1;
			SendEvent ("E_Restart", e);
			break;
		case "EV_UpdateCoin":
			ScoreArgs scoreCoin = (ScoreArgs)data;
			UpdateCoin (scoreCoin.TotalCoins);
			ScaleUpCoin ();
			if (gameObject.activeSelf) {
				setUnlockCar ();
			}
			break;

		}
	}

	/// <summary>
	/// Walks PlayerInfo with keys 1 through Count and previews only the first role Saver reports as
	/// not owned, then breaks; num stays 0 only when every role is owned.
	/// </summary>
	public void setUnlockCar(){
		int num = 0;
		for (int i = 1; i <= Singleton<Game>.Instance.StaticData.PlayerInfo.Count; i++) {
			PlayerInfo info = Singleton<Game>.Instance.StaticData.PlayerInfo[i];
			int id = info.id;
			string name = info.name;
			bool own = Saver.GetRoleOwn (id, name);
			if (own == false) {
				num++;
				car.sprite = Singleton<Game>.Instance.Atlas.UIRolesSprites [name];
				car.color = Color.black;
				car.SetNativeSize ();
				carPrice.text = info.price;
				carPrice.transform.localScale = new Vector3 (id,0,0);
				progText.text = Saver.GetCoin () + "/" + info.price;
				// price is a numeric string, and int.Parse throws on anything else. Example: 300
				// coins against price "500" gives 0.6; Image.fillAmount clamps to 0..1, so the
				// test below turns false only once coins reach the price.
				bar.fillAmount = (float)Saver.GetCoin() / (int.Parse(info.price));
				PlayerInfo playerLock = Singleton<Game>.Instance.StaticData.GetPlayerLock();
    			// Each stat bar is filled relative to the matching stat of the role returned by
    			// GetPlayerLock.
    			prog1.DOFillAmount(info.speed/playerLock.speed, 0.5f);
				prog2.DOFillAmount(info.acceleration/playerLock.acceleration, 0.5f);
				prog3.DOFillAmount(info.handLing/playerLock.handLing, 0.5f);
				prog4.DOFillAmount(info.oil/playerLock.oil, 0.5f);
				if (bar.fillAmount < 1) {
					bar.sprite = bar.gameObject.GetComponent<ButtonClick> ().ButtonDownImg;
					bar.transform.localPosition = Vector3.zero;
					bar.SetNativeSize ();
				} else {
					bar.sprite = BarImgButton;
					bar.transform.localPosition = ProgButtonPos;
					bar.SetNativeSize ();
				}
				// The bar is clickable only when coins cover the price; its ButtonClick handlers
				// are cleared in both cases and re-initialised only here.
				if (Saver.GetCoin () >= int.Parse(info.price)) {
					bar.gameObject.GetComponent<UnityEngine.UI.Button> ().enabled = true;
					bar.gameObject.GetComponent<ButtonClick> ().enabled = true;
					bar.gameObject.GetComponent<ButtonClick> ().ClearEvent ();
					bar.gameObject.GetComponent<ButtonClick> ().Init ();
				} else {
					bar.gameObject.GetComponent<UnityEngine.UI.Button> ().enabled = false;
					bar.gameObject.GetComponent<ButtonClick> ().enabled = false;
					bar.gameObject.GetComponent<ButtonClick> ().ClearEvent ();
				}
				break;
			}
		}
		// With every role owned, the bar stays disabled.
		if (num == 0) {
			bar.gameObject.GetComponent<UnityEngine.UI.Button> ().enabled = false;
			bar.gameObject.GetComponent<ButtonClick> ().enabled = false;
			bar.gameObject.GetComponent<ButtonClick> ().ClearEvent ();
		}
	}

	public void Update(){
		// The back key restarts from this screen whenever this component is updating, after hiding
		// the ad icon.
		if (Application.platform == RuntimePlatform.Android) { 
			if (Input.GetKeyDown (KeyCode.Escape)){
			Singleton<AdManager>.Instance.hideIcon();
			SendEvent("E_Restart", null);
			}
		}
	}
}
