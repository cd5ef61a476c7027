/// <summary>
/// Base for pooled items: on unspawn it removes every Dead handler, so a reused object starts with
/// none.
/// </summary>
public class Item : ReusbleObject, IReusable
{
	public event System.Action<Item> Dead;

    public override void OnSpawn()
    {

    }

    public override void OnUnspawn()
    {
        while (Dead != null)
            Dead -= Dead;
    }
}
