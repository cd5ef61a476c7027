/*
 * Handles a role unlock request. It records the price in the model and stops if the player lacks
 * the coins. Otherwise it sets model.NewRole to the requested role, or to a randomly drawn role
 * the player does not yet own.
 */
using System;
using System.Linq;
using UnityEngine;

public class UnlockRoleCommand : Controller
{

    public override void Execute(object data)
    {
        UnlockArgs args = (UnlockArgs)data;
        GameModel model = GetModel<GameModel>();

        model.CoinNeed = args.Price;
        if (!model.HaveEnoughCoin)
        {
            return;
        }

        if (args.isRandom == true)
        {
            // With every role owned there is nothing to draw.
            if (Singleton<Game>.Instance.StaticData.PlayerInfo.Values.All(p => Saver.GetRoleOwn(p.id, p.name)))
            {
                return;
            }
            int id = GetRandomRoleIndex();
            model.NewRole = id;
        }
        else
        {
            model.NewRole = args.id;
        }
    }

    int GetRandomRoleIndex()
    {
        // Draws a key from 1 to Count inclusive, so PlayerInfo needs an entry for each of those
        // keys.
        int index = UnityEngine.Random.Range(1, Singleton<Game>.Instance.StaticData.PlayerInfo.Count+ 1); 
        PlayerInfo playerInfo = Singleton<Game>.Instance.StaticData.PlayerInfo[index];
        int roleID = playerInfo.id;
        string name = playerInfo.name;
        //如果身上有，重新计算id
        if (Saver.GetRoleOwn(roleID, name) == true)
        {
            // An owned role triggers another draw; the all-owned check in Execute leaves at least
            // one role this can land on.
            return GetRandomRoleIndex();
        }
        return index;
    }
}
