/*
 * Ends a run by switching the game to End, then calling the model's EndGame.
 */
using UnityEngine;

public class GameOverCommand : Controller
{
    public override void Execute(object data)
    {
        GameModel model = GetModel<GameModel>();
        //更改状态
        Singleton<Game>.Instance.ChangeState(GameState.End);
        
        //计算数据
        //记录数据
        model.EndGame();
    }
}
