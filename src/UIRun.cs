/*
 * Runs the in-race HUD: coin, speed and time readouts, a pause button, a double indicator and a
 * bonus popup. E_GameStart fades it in. E_GameOver clears the double flag, fades it out and stops
 * four of its events. The coin text is also the running total: each E_UpdateCoin parses it and
 * adds the change.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using SpiritFrame;

/// <summary>
/// This class is the delegate to show the game playing.
/// </summary>
public class UIRun : View
{
    // Editor fields
	[Header("是否启动收集到金币的放大效果")]
	public bool m_isGetCoinScaleUp;
    //-------------------------------------
    public Transform transCoin;

    //新化方面的属性
   public Text  texCoin;
   public Text  texCoin2;
   public Image imgBtnPause;
   public Text  texSpeed;
   public Text  texSpeed2;
   public GameObject m_bonus;
   public GameObject doubleImg;

    public Text TimeNum;
    public Text TimeNum2;

    //-------------------------------------
    [Range(0f, 1f)]
    public float FadeInTime = 1f;

    [Range(0f, 1f)]
    public float FadeOutTime = 0.5f;

    // Properties
    //-------------------------------------
    public override string Name { get { return "V_UIRun";} }

	public bool IsGetCoinScaleUp { get { return this.m_isGetCoinScaleUp; } }

    //-------------------------------------
	public void Show() 
	{
		float time = this.FadeInTime;

        base.gameObject.SetActive(true);

        // The double indicator follows the shared Utilities flag at the moment the race starts.
        if (Singleton<Utilities>.Instance.getDouble()){
            doubleImg.SetActive(true);
        }else{
            doubleImg.SetActive(false);
        }

        // From() tweens alpha from 0 up to its current value over FadeInTime.
        this.texCoin.DOFade(0f, time).From();

        this.texCoin2.DOFade(0f, time).From();

        this.imgBtnPause.DOFade(0f, time).From();

	}

    public void Hide ()
    {
        float time = this.FadeOutTime;

        this.texCoin.DOFade(0, time);
        this.texCoin2.DOFade(0, time);

        // EndHide deactivates the view when the pause button fade ends.
        this.imgBtnPause.DOFade(0, time).OnComplete(EndHide);

        // Stops listening after the race ends.
        UnRegisterEvents("E_GameStart");
		// Only these four are removed; E_Bonus, EV_UpdateSpeed and E_UpdateTime stay registered.
		UnRegisterEvents("EV_UpdateScore");
        UnRegisterEvents("E_UpdateCoin");
        UnRegisterEvents("E_GameOver");
	}

    //收集到金币之后的效果
    private void ShowBonus()
    {
        m_bonus.transform.localScale = Vector3.one;
        m_bonus.SetActive(true);
        m_bonus.GetComponent<Text>().DOFade(1, 0.1f);
        // Pops from zero to the reset scale of one over 0.5 s, fades out over 0.3 s after a 0.5 s
        // delay, then HideBonus hides it.
        m_bonus.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.5f).From().SetEase(Ease.OutBack);
        m_bonus.GetComponent<Text>().DOFade(0, 0.3f).SetDelay(0.5f).OnComplete(HideBonus);
        // Random.Range with ints excludes the maximum, so the offsets are -50..49 and the tilt is
        // -30..29 degrees.
        m_bonus.GetComponent<RectTransform>().localPosition = new Vector2(Random.Range(-50,50), Random.Range(-50,50));
        m_bonus.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, Random.Range(-30, 30));
        Singleton<Sound>.Instance.PlayEffect("Car_Pass");
    }

    private void HideBonus()
    {
        m_bonus.gameObject.SetActive(false);
    }

    //在界面显示上需要
    private void EndHide()
	{
        base.gameObject.SetActive(false);
	}

    private void ScaleUpCoin()
	{
    }

    private void UnRegisterEvents(string eventName)
    {
		AttentionEvents.Remove(eventName);
    }

    void Awake()
    {
       // Seeds both coin texts with 0, which E_UpdateCoin needs because it parses this text as an
       // int.
       texCoin.text = 0  + string.Empty;
       texCoin2.text = 0  + string.Empty;
    }

	public override void RegisterEvents()
	{
        AttentionEvents.Add("E_GameStart");
        AttentionEvents.Add("EV_UpdateScore");
        AttentionEvents.Add("E_UpdateCoin");
        AttentionEvents.Add("E_GameOver");
        AttentionEvents.Add("E_Bonus");
        AttentionEvents.Add("EV_UpdateSpeed");
        AttentionEvents.Add("E_UpdateTime");
    }

	public override void HandleEvent(string eventName, object data)
	{
        switch (eventName)
        {
            case "E_UpdateCoin":
                ScoreArgs args = (ScoreArgs)data;
                // Example: text 12 and CoinChanged 3 give 15.
                texCoin.text = int.Parse(texCoin.text) + args.CoinChanged + string.Empty;
                texCoin2.text = texCoin.text;
                if (IsGetCoinScaleUp != false) 
                    ScaleUpCoin();
                break;

            case "E_UpdateTime":
                // Shows the OnTime of the Player component on the object tagged Player, truncated
                // to an int.
                TimeNum.text = (int)(GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().OnTime)+ string.Empty;
                TimeNum2.text = TimeNum.text;
                break;

            case "EV_UpdateSpeed":
                ScoreArgs speedArgs = (ScoreArgs)data;
                texSpeed.text = speedArgs.Speed.ToString();
                texSpeed2.text = speedArgs.Speed.ToString();
                break;

			case "E_GameStart":
				Show();
				break;

            case "E_GameOver":
				Singleton<Utilities>.Instance.setDouble(false);
				Hide();
				break;

            case "E_Bonus":
                ShowBonus();
                break;

		}
	}

	//Android返回主界面
	public void Update () {
		if (Application.platform == RuntimePlatform.Android){
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// On Android the back key switches the game to Wait and sends E_Pause.
				Singleton<Game>.Instance.ChangeState(GameState.Wait);
                SendEvent ("E_Pause", null);
			}
		}
	}
}
