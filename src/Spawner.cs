using UnityEngine;

/// <summary>
/// Spawns the block asked for by E_SpawnAddBlock; the block returns to the pool by itself.
/// </summary>
public class Spawner : View
{
    public override string Name
    {
        get { return Consts.V_Spawner; }
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_SpawnAddBlock");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_SpawnAddBlock":
                SpawnItemArgs args = (SpawnItemArgs)data;
                GameObject block = Singleton<Game>.Instance.ObjectPool.Spawn("Block" + args.BlockID);
                block.transform.SetParent(transform);
                block.GetComponent<Block>().Init();
                break;
        }
    }
}
