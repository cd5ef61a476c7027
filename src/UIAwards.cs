/*
 * Shows a coin reward panel when "E_Awards" arrives, and on "EB_GetCoin" hides it, adds the shown
 * amount to the saved coins and sends "E_UpdateCoin". The amount is kept in a field between the
 * two events.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class UIAwards : View
{
    public override string Name
    {
        get
        {
            return "V_UIAwards";
        }
    }

    public Text awardsNum;
    public Text awardsNum2;

    private int awardsPrice;

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_Awards");
        AttentionEvents.Add("EB_GetCoin");
    }

    public void Show()
    {
        gameObject.SetActive(true);
        //金币数量 给个随机数
        awardsPrice = UnityEngine.Random.Range(1000, 1500);
        // The integer Random.Range excludes its maximum, so the amount is 1000 to 1499; for
        // example, 1200 shows "X1200" on both labels.
        awardsNum.text = "X" + awardsPrice.ToString();
        awardsNum2.text = awardsNum.text;

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_Awards":
                Show();
                break;
            case "EB_GetCoin":
                Hide();
                ScoreArgs args = new ScoreArgs();
                args.CoinChanged = awardsPrice;
                // The total is saved before the event goes out, so the stored coins already
                // include the award when "E_UpdateCoin" is sent.
                Saver.SetCoin(Saver.GetCoin() + awardsPrice);
                SendEvent("E_UpdateCoin", args);
                break;

        }
    }
}
