/*
 * Adds the collected coins to the model, then sends the same args as a single-pickup event and a
 * running-total event.
 */
using UnityEngine;

public class UpdateCoinCommnad : Controller
{
    public override void Execute(object data)
    {
        GameModel model = GetModel<GameModel>();
        ScoreArgs args = (ScoreArgs)data;
        model.Coin += args.CoinChanged;
        MVC.SendEvent("E_OnceCollect", args);
        MVC.SendEvent("E_TotalCollect", args);
    }
}
