using UnityEngine;

public class RestartGameCommand : Controller
{
    public override void Execute(object data)
    {
        #region 无论什么情况，游戏重新开始：
        // Empties the pool first so the reloaded scene spawns from scratch.
        Singleton<ObjectPool>.Instance.UnspawnAll();
        #endregion
        //点击重新开始等于是重新进入场景
        SceneArgs args = (SceneArgs)data;
        // A nonzero JoinNum passes these args into the reload. Zero or no args reloads with null.
        if (args != null && args.JoinNum != 0)
        {
            Singleton<Game>.Instance.LoadScene(1, data);
        }
        else
        {
            Singleton<Game>.Instance.LoadScene(1, null);
        }
    }
}
