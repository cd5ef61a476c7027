/*
 * Boots the framework. It registers the GameModel, maps each event name to the command type that
 * handles it, then loads scene 1 with no arguments. The mappings come before LoadScene so that
 * scene-entry events already have handlers.
 */
using UnityEngine;

public class StartUpCommand : Controller
{
    public override void Execute(object data)
    {
        RegisterModel(new GameModel());
        RegisterController("E_EnterScene", typeof(EnterSceneCommand));
        RegisterController("E_ExitScene", typeof(ExitSceneCommand));
        RegisterController("E_GameStart", typeof(StartGameCommand));
        RegisterController("E_Restart", typeof(RestartGameCommand));
        RegisterController("E_GameOver", typeof(GameOverCommand));
        RegisterController("E_UpdateScore", typeof(UpdateScoreCommand));
        RegisterController("E_UpdateCoin", typeof(UpdateCoinCommnad));
        RegisterController("E_Unlock", typeof(UnlockRoleCommand));

        Singleton<Game>.Instance.LoadScene(1, null);
    }
}
