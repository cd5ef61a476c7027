using UnityEngine;

public class Sign : Item
{
	/// <summary>
	/// To delete a sign gameobject
	/// </summary>
	private event System.Action<Sign> GoDead;
	/// <summary>
	/// Sign move or stop (move status)
	/// </summary>
	/// <value>set</value>
	public bool IsStart {
		set { isStart = value; }
	}

	private bool isStart;
	private bool hasAcross;
	/// <summary>
	/// Init The sign's position .
	/// </summary>
	/// <param name="posX">Position left or right.</param>
	public void Init(float posX,bool s)
	{
		IsStart = s;
		// Jitter of -0.5 to 0.2 on x, so signs do not line up exactly.
		posX += Random.Range(-0.5f, 0.2f);

		// Signs always sit at y 0 and z 0. Only x varies.
		transform.position = new Vector3(posX, 0, 0);

		// GoDead is only subscribed here, so Init must run before the sign reaches DeadEnd.
		GoDead -= ListenDead;
		GoDead += ListenDead;
		hasAcross = false;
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
		// Reaching DeadEnd returns the sign to the pool.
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
    }
}
