/*
 * Switches the game into the Run state and ignores data.
 */
using UnityEngine;

public class StartGameCommand : Controller
{
    public override void Execute(object data)
    {
        Singleton<Game>.Instance.ChangeState(GameState.Run);
    }
}
