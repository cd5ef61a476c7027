/*
 * Counts down to a timed coin gift and lets the player claim it. Start ticks GiftCountDown once a
 * second; every RemainSec write reformats the text and, at zero or below, marks the gift
 * available, which animates the gift button in. Reading IsGiftAvailable recomputes RemainSec from
 * the time kept by Saver, so the getter has the same side effects. Claiming through EB_Gift adds
 * random coins, saves them, broadcasts E_UpdateCoin and stops the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGift : View
{
	public Text texGift;
	public Image imgBtnGift;

	private bool m_isGiftAvailable = false;
	[Range(0, 30)]public int m_giftNeedMin = 5;
	private int m_remainSec;

	public override string Name {
		get {
			return "V_UIGift";
		}
	}

	public int RemainSec{
		get{
			return m_remainSec;
		}
		set{
			m_remainSec = value;
			string info = string.Empty;
			// Example: 150 shows "2min 30s"; 45 shows "45s".
			if (m_remainSec / 60 > 0) {
				info = string.Format ("{0}min {1}s", m_remainSec / 60, m_remainSec % 60);
			} else {
				info = m_remainSec.ToString () + "s";
			}

			texGift.text = info;

			// 检查礼包是否可领取
			if (m_remainSec <= 0) {
				IsGiftAvailable = true;
			}
		}
	}

	public int GiftNeedMin{
		get{ 
			return m_giftNeedMin;
		}
		set{ 
			m_giftNeedMin = value;
		}
	}

	public bool IsGiftAvailable{
		get{ 
			// 礼包可领取且未领取，返回true

			if (m_isGiftAvailable) {
				return true;
			}

			int day = Saver.GetTimer ("D");
			int hour = Saver.GetTimer ("H");
			int min = Saver.GetTimer ("M");
			int sec = Saver.GetTimer ("S");

			System.DateTime t = System.DateTime.Now;
			int currDay = t.Day;
			int currHour = t.Hour;
			int currMin = t.Minute;
			int currSec = t.Second;

			// Elapsed time is folded unit by unit into seconds. Example: saved 10:05:00, now
			// 10:07:30 the same day gives pastMin 2 and pastSec 150, so with 5 needed minutes
			// RemainSec becomes 300 - 150 = 150.
			int pastDay = currDay - day;
			Debug.Log ("Past Day:" + pastDay);
			int pastHour = currHour + (pastDay * 24) - hour;
			Debug.Log ("Past Hour:" + pastHour);
			int pastMin = currMin + (pastHour * 60) - min;
			Debug.Log ("Past Min:" + pastMin);
			int pastSec = (currSec - sec) + (pastMin * 60);

			RemainSec = (m_giftNeedMin * 60) - pastSec;
			Debug.Log ("Gift Remained Sec:" + RemainSec);

			if (m_remainSec <= 0) {
				m_isGiftAvailable = true;
				return true;
			}
			return false;
		}
		set{
			m_isGiftAvailable = value;
			if (m_isGiftAvailable) {
				ShowGift ();
			}
		}
	}

	/// <summary>
	/// Runs on E_End and then drops that event from the attention list, showing either the gift
	/// button or the countdown text.
	/// </summary>
	void Reset()
	{
		if (IsGiftAvailable) {
			ShowGift ();
			imgBtnGift.rectTransform.localScale = Vector2.zero;
			imgBtnGift.rectTransform.DOScale (Vector2.one, 0.3f).SetEase (Ease.OutBack);
			imgBtnGift.gameObject.SetActive (true);
			texGift.gameObject.SetActive (false);
		}
		else {
			imgBtnGift.gameObject.SetActive (false);
			texGift.rectTransform.localScale = Vector2.zero;
			texGift.rectTransform.DOScale (Vector2.one, 0.3f);
			texGift.gameObject.SetActive (true);
		}
		UnRegisterEvents ("E_End");
	}

	private void ShowGift()
	{
		imgBtnGift.gameObject.SetActive (true);
		texGift.rectTransform.DOScale (Vector2.zero, 0.3f).SetEase (Ease.InBack);
		imgBtnGift.rectTransform.localScale = Vector2.zero;
		imgBtnGift.rectTransform.DOScale (Vector2.one, 0.3f).SetEase (Ease.OutBack).SetDelay (0.3f);
	}

	private void GetGfit()
	{
		UnRegisterEvents ("EB_Gift");
		this.CancelInvoke ("GiftCountDown");

		// Unity's integer Random.Range excludes the upper bound, so the reward is 100 to 149.
		int coin = Random.Range (100, 150);

		ScoreArgs e = new ScoreArgs () { CoinChanged = coin };
		Saver.SetCoin (Saver.GetCoin () + coin);
		SendEvent ("E_UpdateCoin", e);

		IsGiftAvailable = false;
		Saver.SetTimer ();

		ShowReward (coin);
	}

	private void ShowReward(int amount)
	{
		imgBtnGift.gameObject.SetActive (false);
		texGift.rectTransform.localScale = Vector2.zero;
		texGift.rectTransform.DOScale (Vector2.one, 0.3f).SetEase (Ease.OutBack);
		texGift.gameObject.SetActive (true);

		texGift.text = "+" + amount;
	}

	void UnRegisterEvents(string eventName)
	{
		AttentionEvents.Remove (eventName);
	}

	void Start()
	{
		InvokeRepeating ("GiftCountDown", 0, 1);
	}

	void GiftCountDown()
	{
		// Once available the countdown stops changing the text, leaving the button on screen.
		if (m_isGiftAvailable) {
			// 礼包已可领取，停止倒计时
			return;
		}
		RemainSec--;
	}

	public override void RegisterEvents ()
	{
		AttentionEvents.Add ("E_End");
		AttentionEvents.Add ("EB_Gift");
	}


	public override void HandleEvent (string eventName, object data)
	{
		switch (eventName) 
		{
		case "E_End":
			Reset ();
			break;
		case "EB_Gift":
			GetGfit ();
			break;
		}
	}
}
