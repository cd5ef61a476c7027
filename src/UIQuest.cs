/*
 * Drives one quest slot, picked by questID from 1 to 3. It shows the slot's quest text and
 * progress, counts progress from game events, and runs a cooldown before the reward panel QuestBg
 * can show again. The cooldown start comes from Saver and is compared with Saver's current time,
 * and GiftCountDown ticks RemainSec down once a second. A video button can end the cooldown early.
 * "E_QuestClose" refreshes the text. If the target is met while the game state is End, it advances
 * the quest, clears the stored total and plays a tick-and-coin animation that restarts the
 * cooldown and adds 100 coins.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIQuest :View
{
    /// <summary>
    /// Slot number, matched as 1, 2 or 3 by the switches below; it also suffixes the view name and
    /// the video event this view listens to.
    /// </summary>
    public int questID;
   
    /// <summary>
    /// 是否有福利奖励
    /// </summary>
    private bool m_isGiftAvailable;

    /// <summary>
    /// 福利倒计时
    /// </summary>
    private int m_remainSec;

    public GameObject videoBtn;

    public GameObject QuestBg;

    public Text QuestText;

    public Text QuestTextBG;

    public Text QuestTime;

    public Text QuestTimeBG;

    public Text ReadyText;

    public GameObject QuestOk;

    public GameObject QuestBtn;

    public GameObject coinEnd; 

    /// <summary>
    /// Progress counted in this view; for total quests it holds only this round's count until
    /// "E_QuestClose" adds the stored total.
    /// </summary>
    private int questNum;

    private int questMaxNum;

    /// <summary>
    /// Set by reSetQuestName for E_TotalCollect, E_TotalComplete and E_TotalDestory quests, whose
    /// progress is stored through Saver across rounds.
    /// </summary>
    private bool questTotal;

    /// <summary>
    /// 福利倒计时时间，以一分钟为单位
    /// </summary>
    [Range(0, 60)]
    public int m_giftNeedMin = 60;

    public UIQuest()
    {

    }

    public override string Name
    {
        get
        {
            return "V_UIQuest"+questID;
        }
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_Quest");
        // Only this slot's video event, e.g. "EB_GetVideo2" when questID is 2, so a video reward
        // reaches one slot.
        AttentionEvents.Add("EB_GetVideo"+questID);
    }

    /// <summary>
    /// Runs on "E_Quest". Reading IsGiftAvailable refreshes RemainSec and the time labels. When the
    /// cooldown is over, the slot's quest is selected and its event name is added, so this view
    /// starts counting that quest's events.
    /// </summary>
    public void Show()
    {

        if (IsGiftAvailable)
        {
            Saver.SelectQuest(questID);
            AttentionEvents.Add(reSetQuestName(questID));
         
        }

        AttentionEvents.Add("E_QuestTime");
        AttentionEvents.Add("E_QuestClose");


    }

    /// <summary>
    /// 剩余秒数
    /// </summary>
    public int RemainSec
    {
        get { return m_remainSec; }
        set {
            // Every assignment rewrites all three labels: 125 gives "2min 5s" and 45 gives "45s".
            // Integer division truncates toward zero, so -90 shows "-90s". At zero or below the
            // gift becomes available, which shows QuestBg, and the countdown invoke is cancelled.
            m_remainSec = value;

            string timeStr = string.Empty;

            if (m_remainSec / 60 > 0)
            {
                timeStr = string.Format("{0}min {1}s", m_remainSec / 60, m_remainSec % 60);
            }
            else
            {
                timeStr = m_remainSec.ToString () + "s";
            }

            QuestTime.text = timeStr;

            QuestTimeBG.text = QuestTime.text;

            ReadyText.text = QuestTime.text;


            if (m_remainSec <= 0)
            {
                IsGiftAvailable = true;

                CancelInvoke("GiftCountDown");


            }
        }
    }


    /// <summary>
    /// 领取福利需要的分钟数
    /// </summary>
    public int GiftNeedMin
    {

        get { return m_giftNeedMin; }
        set { m_giftNeedMin = value; }
    }

    /// <summary>
    /// 福利是否解锁，可以领取
    /// </summary>
    public bool IsGiftAvailable
    {
        get {
            // Once the flag is set it stays true without asking Saver. Otherwise the remaining
            // time is the cooldown in seconds minus the time since the stored start. With
            // GiftNeedMin 60 and 3000 elapsed, that is 3600 - 3000 = 600, shown as "10min 0s". The
            // RemainSec assignment has side effects, and at zero or below its setter already sets
            // the flag.
            if (m_isGiftAvailable)
            {
                return true;
            }

            int startGameTimes = Saver.GetTimerQuest(questID);

            int nowGameTimes = Saver.GetNowTime();

            RemainSec = GiftNeedMin * 60 - (nowGameTimes - startGameTimes);

            Debug.Log("Gift Remained Sec:" + RemainSec);

            if (m_remainSec <= 0)
            {
                m_isGiftAvailable = true;
                return true;
            }
            return false;
        }

        set
        {
            // Setting true shows QuestBg; setting false changes nothing on screen, so callers hide
            // QuestBg themselves.
            m_isGiftAvailable = value;

            if (m_isGiftAvailable)
            {
                ShowGift();
            }

        }
    }

    /// <summary>
    /// 显示可以领取的福利
    /// </summary>
    void ShowGift()
    {

        QuestBg.SetActive(true);
    }

    public void GetGfit()
    {
        // Video reward: writes 1 as the slot's stored timer value and marks the gift available. It
        // then sends "E_QuestClose" so quest text refreshes, and listens to the quest's event
        // name.
        videoBtn.SetActive(false);

        Saver.SetTimerQuest(questID,1);
        IsGiftAvailable = true;

        SendEvent("E_QuestClose");

        AttentionEvents.Add(reSetQuestName(questID));


    }


    /// <summary>
    /// 福利倒计时
    /// </summary>
    void GiftCountDown()
    {
        // Called once a second through InvokeRepeating; the RemainSec setter cancels the invoke
        // when it reaches zero.
        if (m_isGiftAvailable)
        {
            return;
        }

        RemainSec--;
    }


    string reSetQuestName(int index)
    {

        // Maps the slot to its stored quest ID and returns that quest's event name. As side
        // effects it sets questMaxNum and flags total quests. The name is used both as an event to
        // listen to and to choose which stored total to update or clear.
        string questName = string.Empty;


        int quest = 0;

        switch (index)
        {
            case 1:
                questName = DataTools.GetQuestName(Saver.GetQuest1ID());
                quest = Saver.GetQuest1ID();
                break;

            case 2:
                questName = DataTools.GetQuestName(Saver.GetQuest2ID());
                quest = Saver.GetQuest2ID();
                break;

            case 3:
                questName = DataTools.GetQuestName(Saver.GetQuest3ID());
                quest = Saver.GetQuest3ID();
                break;

        }

        switch (questName)
        {
            case "E_TotalCollect":
                questMaxNum = DataTools.GetQuestNum(quest);
                questTotal = true;
                break;

            case "E_TotalComplete":
                questMaxNum = DataTools.GetQuestNum(quest);
                questTotal = true;
                break;

            case "E_TotalDestory":
                questMaxNum = DataTools.GetQuestNum(quest);
                questTotal = true;
                break;

            default :
                questMaxNum = DataTools.GetQuestNum(quest);
                break;


        }

        return questName;
    }

    public void Hide()
    {
    }




    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            

            case "E_Quest":
                Show();
                break;

            case "E_QuestTime":

                // Sent by the ready view when its panel closes, so the cooldown pauses during a
                // round; "E_QuestClose" restarts it.
                CancelInvoke("GiftCountDown");
                break;


            case "E_TotalCollect":
            case "E_OnceCollect":

                // Collect events carry a ScoreArgs, and progress grows by the coins changed rather
                // than by one.
                ScoreArgs CoinData = (ScoreArgs)data;

                questNum += CoinData.CoinChanged;

                break;

            case "EB_GetVideo1":
            case "EB_GetVideo2":
            case "EB_GetVideo3":

                GetGfit();


                break;

            case "E_OnceComplete":
            case "E_OnceCross":
            case "E_OnceDestory":
            case "E_OnceTouch":
            case "E_TotalComplete":
       
            case "E_TotalDestory":

                // Each of these events counts as one step of progress.
                questNum ++;

                break;

            case "E_QuestClose":


                // If the cooldown is over the reward panel shows. Otherwise the countdown is
                // cancelled before restarting, so two never run. The video button then pops in
                // only when the ad manager has a video.
                if (IsGiftAvailable)
                {     // 显示福利界面


                    QuestBg.SetActive(true);

                    Saver.SelectQuest(questID);

                }
                else
                {


                    CancelInvoke("GiftCountDown");

                    InvokeRepeating("GiftCountDown", 0.0f, 1.0f);

                    QuestBg.SetActive(false);

                    videoBtn.transform.localScale = Vector2.one;

                    videoBtn.SetActive(Singleton<AdManager>.Instance.hasVideo());

                    videoBtn.transform.DOScale(Vector2.zero, 0.3f).From().SetEase(Ease.OutBack).SetDelay(0.3f);

                }

                // Descriptions wrap the number: total quests show q1 + progress + "/" + target +
                // q2, others q1 + target + q2.
                string q1 = string.Empty;

                string q2 = string.Empty;

                int maxNum = 0;

                switch (questID)
                {
                    case 1:
                        q1 = DataTools.GetQuestDesc1(Saver.GetQuest1ID());
                        q2 = DataTools.GetQuestDesc2(Saver.GetQuest1ID());

                        maxNum = DataTools.GetQuestNum(Saver.GetQuest1ID());


                        break;

                    case 2:
                        q1 = DataTools.GetQuestDesc1(Saver.GetQuest2ID());
                        q2 = DataTools.GetQuestDesc2(Saver.GetQuest2ID());

                        maxNum = DataTools.GetQuestNum(Saver.GetQuest2ID());


                        break;

                    case 3:
                        q1 = DataTools.GetQuestDesc1(Saver.GetQuest3ID());
                        q2 = DataTools.GetQuestDesc2(Saver.GetQuest3ID());

                        maxNum = DataTools.GetQuestNum(Saver.GetQuest3ID());


                        break;

                  

                }

                if (questTotal)
                {

                    // Adds the stored total to this round's count and saves the sum. For example,
                    // stored 7 plus 3 now gives 10, saved and shown as "10/20" for a target of 20.
                    // questNum is cleared at the end of this case so the next round adds only new
                    // events.
                    string completeQuest = reSetQuestName(questID);

                    switch (completeQuest)
                    {
                        case "E_TotalComplete":
                            questNum += Saver.GetComplete();
                            Saver.SetComplete(questNum);
                            break;

                        case "E_TotalDestory":
                            questNum += Saver.GetDestroy();
                            Saver.SetDestroy(questNum);
                            break;


                        case "E_TotalCollect":
                            questNum += Saver.GetCollect();
                            Saver.SetCollect(questNum);
                            break;

                    }

                    QuestText.text = q1 + questNum + "/" + maxNum+ q2;

                }else
                {
                    QuestText.text = q1 + maxNum + q2;
                }


                QuestTextBG.text = QuestText.text;

                ReadyText.text = QuestText.text;

                // A target of zero never completes. Completion is granted only in the End state;
                // otherwise a met target just keeps QuestOk hidden.
                if (questNum >= maxNum && maxNum > 0)
                {

                    if (Singleton<Game>.Instance.state == GameState.End)
                    {

                       
                        switch (questID)
                        {
                            case 1:
                                Saver.SetQuestLv(Saver.GetQuest1ID());


                                break;

                            case 2:
                                Saver.SetQuestLv(Saver.GetQuest2ID());
                                break;

                            case 3:

                                Saver.SetQuestLv(Saver.GetQuest3ID());

                                break;

                        }

                        Saver.SetTimerQuest(questID, 0);

                        QuestOk.transform.localScale = Vector2.one;



                        string resetQuest = reSetQuestName(questID);

                        switch (resetQuest)
                        {
                            case "E_TotalComplete":
                                Saver.SetComplete(0);
                                break;

                            case "E_TotalDestory":
                                Saver.SetDestroy(0);
                                break;


                            case "E_TotalCollect":
                                Saver.SetCollect(0);
                                break;

                        }

                        // Progress is cleared before the tick scales in; when that tween finishes,
                        // flyCoin pays out and restarts the cooldown.
                        questNum = 0;
                        QuestOk.transform.DOScale(Vector2.zero, 0.5f).From().SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(
                            () =>
                            {
                                flyCoin(QuestOk);
                            }
                            );

                    }
                    else
                    {
                        QuestOk.transform.localScale = Vector2.zero;
                    }
                }
                else
                {


                    QuestOk.transform.localScale = Vector2.zero;
                }

                if (questTotal)
                {
                    questNum = 0;
                }

                break;




        }
    }

    void flyCoin(GameObject tick)
    {

        // Restarts the cooldown from the full GiftNeedMin * 60 seconds and stops listening to the
        // finished quest's event. A copy of coinEnd is spawned at the tick's position and moved to
        // coinEnd over 0.5 seconds. If GiftNeedMin is 0, the RemainSec assignment marks the gift
        // available and the next line clears it again.
        RemainSec = GiftNeedMin * 60;
        IsGiftAvailable = false;

        AttentionEvents.Remove(reSetQuestName(questID));

        CancelInvoke("GiftCountDown");
        InvokeRepeating("GiftCountDown", 0.0f, 1.0f);

        QuestBg.SetActive(false);



        GameObject coin = GameObject.Instantiate(coinEnd) as GameObject;

        coin.transform.SetParent(this.transform);

        coin.transform.localScale = coinEnd.transform.localScale;

        coin.transform.position = tick.transform.position;

        tick.transform.parent.parent.gameObject.SetActive(false);

        videoBtn.transform.localScale = Vector2.one;

        videoBtn.SetActive(Singleton<AdManager>.Instance.hasVideo());


        videoBtn.transform.DOScale(Vector2.zero, 0.3f).From().SetEase(Ease.OutBack).SetDelay(0.3f);

        coin.transform.DOMove(coinEnd.transform.position, 0.5f).OnComplete(
           () => {
               flyEnd(coin);

           }
          );

    }

    void flyEnd(GameObject coin)
    {
        // Runs when the coin arrives: destroys the copy, adds 100 saved coins and sends
        // "E_UpdateCoin" with CoinChanged set to the same 100.
        Destroy(coin);

        // 加金幣
        Saver.SetCoin(Saver.GetCoin() + 100);

        ScoreArgs _Data = new ScoreArgs();

        _Data.CoinChanged = 100;

        SendEvent("E_UpdateCoin", _Data);

    }
    }
