using DG.Tweening;
using UnityEngine;

class oil:Item
{
	private event System.Action<oil> GoDead;

	private float MoveY=2;

	/// <summary>
	/// 初始化油桶
	/// </summary>
	/// <param name="posX">左或右 为正 灵随机为负</param>
	/// <param name="roadNum">如果是随机给值为-1 其他给值车道(0-3)</param>
	public void Init(float posX,int roadNum)
	{
		//直行道的Y
		float Roady = 0;
		GoDead -= ListenDead;
		GoDead += ListenDead;
		switch (roadNum)
		{
			case -1:
				Roady = 0;
				// The first tween moves down 2 over 1 s. MoveY is flipped before it ends, so the
				// next tween moves up.
				MoveY = 2;
				transform.DOMoveY(transform.position.y - MoveY, 1).OnComplete(moveComplete);
				MoveY = -2;
				break;
			case 0:
				Roady = 3.8f;
				break;
			case 1:
				Roady = 1.2f;
				break;
			case 2:
				Roady = -1.2f;
				break;
			case 3:
				Roady = -3.8f;
				break;
		}
		
		transform.position = new Vector3(posX, transform.position.y, Roady);
	}

	void Update()
	{
		// Turns 100 degrees a second, whatever the frame rate.
		transform.localEulerAngles += new Vector3(0, Time.deltaTime * 100, 0);
	}

	void moveComplete()
	{
		// The next tween uses MoveY before it is flipped, so the barrel alternates down and up by
		// 2.
		transform.DOMoveY(transform.position.y - MoveY, 1).OnComplete(moveComplete);
		if (MoveY == 2)
		{
			MoveY = -2;
		}
		else
		{
			MoveY = 2;
		}
	}

	public void DeleteThis()
	{
		GoDead(this);
	}

	private void Reset()
	{
		transform.position = Vector3.zero;
	}

	private void ListenDead(Item obj)
	{
		Game.Instance.ObjectPool.Unspawn(gameObject);
	}

	void OnTriggerEnter(Collider other)
	{
			// Oil listens for trigger contact, so a trigger collider must be on one side of the
			// contact with DeadEnd.
			if (other.gameObject.name == "DeadEnd")
			{
				GoDead(this);
			}
	}

    public override void OnSpawn()
    {
        base.OnSpawn();
    }

    public override void OnUnspawn()
    {
        base.OnUnspawn();
        // Stops the bobbing, which would otherwise go on in the pool and run twice on reuse.
        transform.DOKill();
    }
}
