/*
 * Runs the pre-round ready countdown on "E_Ready". If the player's OnTime is not negative, it
 * sends "E_Quest" when targetedNum is 0 and then shows the panel; "E_GameStart" is sent either
 * way. Showing scales ReadyPanel in and sends "E_QuestClose" so quest views refresh. Update counts
 * Num down by frame time and, after about three seconds, scales the panel out. Hide then sends
 * "E_Order" with the player's targetReal and OnTime, sends "E_QuestTime", and deactivates.
 */
using UnityEngine;
using DG.Tweening;
using SpiritFrame;

public class UIReady :View
{
    private float Num = 3;

    public Transform ReadyPanel;

    public GameObject DisObject;


    public UIReady()
    {
        
    }

    public override string Name
    {
        get
        {
            return "V_UIReady";
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        DisObject.SetActive(false);
        

        Ease easeType = Ease.OutBack;



         
        transform.localScale = Vector2.one;

        ReadyPanel.DOScale(Vector2.zero, 1f).From().SetEase(easeType);

        SendEvent("E_QuestClose");
    }

    private void Update()
    {


        if (Num > 0)
        {
            Num -= Time.deltaTime;

        }
        else
        {
            // Disabling stops Update, so the closing tween starts only once.
            this.enabled = false;
            ReadyPanel.DOScale(Vector2.zero, 1f).SetEase(Ease.InBack).OnComplete(Hide);
        }

    }

    public void Hide()
    {

        OrderArgs orderData = new OrderArgs();

        orderData.newOrderDis = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().targetReal;

        orderData.newOrderTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().OnTime;

        SendEvent("E_Order",orderData);

        SendEvent("E_QuestTime");

        gameObject.SetActive(false);
    }

    public override void RegisterEvents()
    {
        this.AttentionEvents.Add("E_Ready");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {

            case "E_Ready":

               

        if (GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().OnTime >= 0f  )
                {
                    if (GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().targetedNum == 0)
                    {
                        // Sent before Show so quest views listen to "E_QuestClose" before Show
                        // sends it.
                        SendEvent("E_Quest");
                    }

                    Show();
                }

                SendEvent("E_GameStart");



                break;

        }
    }
    }
