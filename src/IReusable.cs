/// <summary>
/// Two hooks a reusable object implements for being spawned and unspawned.
/// </summary>
public interface IReusable
{    
    void OnSpawn();
    void OnUnspawn();
}
