/*
 * Plays the order-result panel: an E_Order event's OrderArgs drives Show, which freezes the player
 * and controls and works out per-physics-step rates for each box type. After the intro tween,
 * showPanel re-enables input and FixedUpdate. FixedUpdate first drains the box counts into the
 * completion coin total, then clearBoxKinds launches flying coins whose arrivals feed a running
 * coin counter. When the counter is done and every coin has landed, E_UpdateCoin is sent, the
 * new-order panel slides in and Hide closes the view; with no boxes the coin flight is skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using SpiritFrame;


public class UIOrder : View {
	public RectTransform visiblePos;
	public RectTransform unVisiblePos;
	public RectTransform unVisiblePos2;
	public RectTransform completePanel;
	public RectTransform completePanel2;
	public RectTransform newOrderPanel;
	public RectTransform newOrderPanel2;
	public QuickEnterOverExist gas;
	public Button rocket;
	public Button nitrogen;
	public QuickEnterOverExist left;
	public QuickEnterOverExist right;
	public GameObject[] boxObj;
	public Text coinText1;
	public Text coinText2;
	public GameObject DisObject;
	public GameObject coinImg;
	public GameObject coinEnd;
	public Text completeCoinNum1;
	public Text completeCoinNum2;
	public Text newDistance1;
	public Text newDistance2;
	public Text newTime1;
	public Text newTime2;

	/// <summary>
	/// Number of coins flown per result; isNext reaching this value signals that the panel may move
	/// on.
	/// </summary>
	private int cut = 10;
	private int completeTarget;
	private float goldenNum;
	private float visibleGolden;
	private int awardsCoin;
	private float getCoinNum;
	private float visibleGetCoin;
	private float getChangeCoin;

	private List<float> getBoxNum;
	private List<float> getBoxReduce;
	private List<float> getBox;
	public Text[] boxText1;
	public Text[] boxText2;
	private List<int> BoxKinds;

	private float realCollectCoin;
	private int initCoinNum;

	/// <summary>
	/// isNext counts landed coins up to cut, while i counts coins spawned by flyCoin.
	/// </summary>
	private int isNext;
	private int i;

	public override string Name{
		get {
			return "V_UIOrder";
		}
	}
		
	public override void RegisterEvents ()
	{
		getBoxReduce = new List <float>();
		BoxKinds = new List<int> ();
		getBoxNum = new List <float >();
		getBox = new List<float> ();
		AttentionEvents.Add ("E_Order");
		AttentionEvents.Add ("E_UpdateCoin");
	}

	public void Show(OrderArgs e) {
		i = 0;
		isNext = 0;
		gameObject.SetActive (true);
		// FixedUpdate stays off until the intro tween ends in showPanel.
		enabled = false;

		newOrderPanel2.localScale = Vector2.one;
		completePanel2.localScale = Vector2.one;

		GameObject.FindGameObjectWithTag ("Player").GetComponent<Player>().enabled = false;
		gas.enabled = false;
		rocket.enabled = false;
		nitrogen.enabled = false;
		left.enabled = false;
		right.enabled = false;
		GameObject.FindGameObjectWithTag ("Player").GetComponent<Player>().GetComponent<Rigidbody>().velocity = new Vector3(0, 0,0);
		if (DisObject.activeSelf) {
			DisObject.transform.localScale = Vector2.one;
			DisObject.transform.DOScale (Vector2.zero, 1f).SetEase (Ease.InBack).OnComplete (()=>{
				DisObject.SetActive (false);
			});
		}

		// The coin label must hold an integer; its value is the base the animated counter starts
		// from.
		visibleGetCoin = int.Parse (coinText1.text);
		initCoinNum = (int)visibleGetCoin;
		BoxKinds.Clear ();
		getBoxReduce.Clear ();
		getBoxNum.Clear ();
		getBox.Clear ();
		int[] box = { e.box1, e.box2, e.box3, e.box4, e.box5 };
		int[] boxCoin = {50, 100, 200, 500, 1000};
		for (int j = 0; j<box.Length; j++) {
			if (box [j] > 0) {
				boxObj [j].SetActive (true);
				BoxKinds.Add (j);
				boxText1[j].text = box [j] + string.Empty;
				getBox.Add (box [j]);
			} else {
				boxObj [j].SetActive (false);
				boxText1[j].text = 0 + string.Empty;
			}
			boxText2[j].text = boxText1[j].text;
		}
		for(int j = 0; j<BoxKinds.Count; j++){
			// Rates per FixedUpdate step, where the j-th listed kind drains over (j + 1) * 0.1 s.
			// Example with fixedDeltaTime 0.02 and 3 boxes worth 100 as the first kind:
			// 3*100*0.02/0.1 = 60 coins and 0.6 boxes per step, so it empties in 5 steps.
			getBoxNum.Add ( box[BoxKinds[j]] *  boxCoin[BoxKinds[j]] * Time.fixedDeltaTime / ((j + 1) * 0.1f));
			getBoxReduce.Add ( box[BoxKinds[j]] * Time.fixedDeltaTime / ((j + 1) * 0.1f) );
		}
		// With no boxes, the first slot is still shown.
		if (BoxKinds.Count == 0) {
			boxObj [0].SetActive (true);
		}

		visibleGolden =  50*e.box1 + 100*e.box2 + 200*e.box3 + 500*e.box4 + 1000*e.box5;
		awardsCoin = (int) visibleGolden;
		// Per-step decrement that takes the displayed total down to zero over about two seconds of
		// physics steps.
		goldenNum = awardsCoin * (Time.fixedDeltaTime / 2f);

		completeTarget = e.completeNum;
		// With no completed order, isNext starts at cut, so FixedUpdate goes straight to the
		// new-order transition.
		if (e.completeNum == 0) {
			isNext = cut;
			completePanel.gameObject.SetActive (false);
			newOrderPanel.gameObject.SetActive (true);
			completePanel.position = new Vector2 (completePanel.position.x, unVisiblePos2.transform.position.y);
			newOrderPanel.position = new Vector2 (newOrderPanel.position.x, visiblePos.transform.position.y);
			newDistance1.text = e.newOrderDis + string.Empty;
			newDistance2.text = newDistance1.text;
			newTime1.text = e.newOrderTime + string.Empty;
			newTime2.text = newTime1.text;
			newOrderPanel2.DOScale (Vector2.zero, 1f).From().SetEase (Ease.OutBack).OnComplete (()=>{
				showPanel(e);
			});
			
		} else {
			completePanel.gameObject.SetActive (true);
			newOrderPanel.gameObject.SetActive (false);
			completePanel.position = visiblePos.position;
			newOrderPanel.position = unVisiblePos.position;
			realCollectCoin = 0;
			newDistance1.text = e.newOrderDis + string.Empty;
			newDistance2.text = newDistance1.text;
			newTime1.text = e.newOrderTime + string.Empty;
			newTime2.text = newTime1.text;
			completePanel2.DOScale (Vector2.zero, 1f).From().SetEase (Ease.OutBack).OnComplete (()=>{
				showPanel(e);
			});
		}
	}

	private void showPanel(OrderArgs e){
		SendEvent ("E_Resume", null);
		enabled = true;
		completePanel.gameObject.SetActive (true);
		newOrderPanel.gameObject.SetActive (true);

		GameObject.FindGameObjectWithTag ("Player").GetComponent<Player>().enabled = true;
		gas.enabled = true;
		rocket.enabled = true;
		nitrogen.enabled = true;
		left.enabled = true;
		right.enabled = true;
	}

	private void changeBoxNum(){
		
	}

	/// <summary>
	/// Brings DisObject back if Show hid it, and deactivates this view after a 1 s delay and a 1 s
	/// shrink of the new-order panel.
	/// </summary>
	public void Hide() {
		if (!DisObject.activeSelf) {
			DisObject.SetActive (true);
			DisObject.transform.localScale = Vector2.zero;
			DisObject.transform.DOScale (Vector2.one, 1f).SetEase (Ease.InBack);
		}
		newOrderPanel2.DOScale (Vector2.zero, 1f).SetEase (Ease.InBack).SetDelay (1f).OnComplete (()=>{
			gameObject.SetActive(false);
		});
	}

	private void clearBoxKinds(){
		enabled = true;
		InvokeRepeating ("flyCoin", 0, 0.2f);
	}

	void FixedUpdate(){
		if (BoxKinds.Count > 0) {
			// Each step subtracts every kind's share and adds its coins to the label; once the
			// collected total reaches awardsCoin, the label snaps to the exact award, the counts
			// are zeroed and the coin flight is scheduled 0.5 s later.
			if (realCollectCoin < awardsCoin) {
				float coin = 0;
				for (int j = 0; j < BoxKinds.Count; j++) {
					if (getBox [j] > 0) {
						getBox [j] -= getBoxReduce [j];
					}else{
						getBox [j] = 0;
					}
					boxText1 [BoxKinds [j]].text = Mathf.Ceil(getBox [j]) + string.Empty;
					boxText2[BoxKinds[j]].text = boxText1[BoxKinds[j]].text;
					realCollectCoin += getBoxNum [j];
					coin += getBoxNum [j];
				}
				completeCoinNum1.text = ((int)coin + int.Parse (completeCoinNum1.text)) + string.Empty;
			} else {
				for (int j = 0; j < BoxKinds.Count; j++) {
					boxText1 [BoxKinds [j]].text = "0";
					boxText2[BoxKinds[j]].text = boxText1[BoxKinds[j]].text;
				}
				completeCoinNum1.text = awardsCoin + string.Empty;
				Invoke ("clearBoxKinds", 0.5f);
				BoxKinds.Clear ();
				enabled = false;
			}
			completeCoinNum2.text = completeCoinNum1.text;
		} else {
			// A completed order without boxes has nothing to fly, so it is marked ready to move
			// on.
			if (completeTarget > 0 && realCollectCoin == 0) {
				isNext = cut;
				completeTarget = 0;
			}

			if (visibleGolden - goldenNum < 0) {
				completeCoinNum1.text = "0";
			} else {
				completeCoinNum1.text = (int)(visibleGolden -= goldenNum) + string.Empty;
			}
			completeCoinNum2.text = completeCoinNum1.text;

			// Advances the coin label by getCoinNum per step, adding only the remainder on the
			// last step so it never passes the amount delivered so far.
			if (getChangeCoin != 0) {
				if (getChangeCoin - getCoinNum < 0) {
					coinText1.text = (int)(visibleGetCoin += getChangeCoin) + string.Empty;
					getChangeCoin = 0;
				} else {
					getChangeCoin -= getCoinNum;
					coinText1.text = (int)(visibleGetCoin += getCoinNum) + string.Empty;
				}
			}
			// After all cut coins have landed and the counter has caught up, the label is set to
			// the exact sum, since each coin's share is rounded down; the complete panel then
			// slides off and close hides the view.
			if (getChangeCoin == 0 && isNext == cut) {
				isNext = 0;
				ScoreArgs e = new ScoreArgs () { CoinChanged = awardsCoin };
				SendEvent ("E_UpdateCoin", e);
				coinText1.text = initCoinNum + awardsCoin + string.Empty;
				newOrderPanel.DOMoveY (visiblePos.transform.position.y, 0.5f);
				completePanel.DOMoveY (unVisiblePos2.transform.position.y, 0.5f).OnComplete (close);
			}
			coinText2.text = coinText1.text;
		}
	}

	private void close(){
		Hide ();
	}

	private void flyCoin(){
		// Called every 0.2 s by clearBoxKinds; each call spawns one copy of coinImg until cut
		// copies exist.
		if (i == cut) {
			CancelInvoke ("flyCoin");
			CancelInvoke ("flyCoin2");
		} else {
			i++;
			GameObject coin = Instantiate (coinImg) as GameObject;
			coin.transform.SetParent (transform);
			coin.transform.localScale = Vector2.one;
			coin.transform.position = coinImg.transform.position;
			coin.transform.DOMove (coinEnd.transform.position, 0.5f).OnComplete (() => {
				flyEnd(coin);
			});
		}
	}
	private void flyEnd(GameObject coin){
        // 及时销毁避免占用
        UnityEngine.Object.Destroy(coin);
		// awardsCoin / cut is integer division: 305 coins give 30 per coin and, with
		// fixedDeltaTime 0.02, a step of 30 * 0.02 * 20 = 12, so each coin's share is counted in
		// about three steps.
		getChangeCoin += (awardsCoin) / cut;
		getCoinNum = ((awardsCoin)/ cut) * (Time.fixedDeltaTime * 20);
		isNext++;
	}


	public override void HandleEvent (string eventName, object data)
	{
		switch (eventName) {
		case "E_Order":
			OrderArgs e = (OrderArgs)data;
			Show (e);
			break;
		}
	}
}
