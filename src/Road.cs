/*
 * A pooled road segment that Init places at a given x. When the segment hits DeadEnd, it returns
 * itself to the pool and asks for a new segment with RoadID 1. This keeps the road renewing.
 */
using UnityEngine;

class Road : Item {

	private event System.Action<Road> GoDead;

	public void Init(float posX)
	{
		transform.position = new Vector3(posX, transform.position.y, transform.position.z);
		// Removing first keeps one handler across reuse.
		GoDead -= ListenDead;
		GoDead += ListenDead;
	}

	private void Reset()
	{
		transform.position = Vector3.zero;
	}

	private void ListenDead(Item obj)
	{
		Game.Instance.ObjectPool.Unspawn(gameObject);
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.name == "DeadEnd")
		{
			SpawnItemArgs args = new SpawnItemArgs();
			args.RoadID = 1;
			// Unspawning comes before the spawn request.
			GoDead(this);
			Utilities.Instance.AddGameObject("E_SpawnAddRoad", args);
		}
	}
    public override void OnSpawn()
    {
        base.OnSpawn();
    }

    public override void OnUnspawn()
    {
        base.OnUnspawn();
    }

}
