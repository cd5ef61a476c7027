/*
 * A spinning rocket that flies along +x until it meets a TriggerObject or a road. Then it swaps
 * its bullet for a bomb, turns off its collider and, 1.2 s later, sends two destroy events and
 * returns to the pool.
 */
using UnityEngine;
using SpiritFrame;

public class Rocket : Item
{
	public GameObject Bullet;
	public GameObject Bomb;
	public Transform RotationPos;

	private bool isStart;
	private event System.Action<Rocket> GoDead;
	private bool isBomb;

	/// <summary>
	/// Start and end angles of one turn, and the time spent in the current turn.
	/// </summary>
	private float t0, t1, timer;

	/// <summary>
	/// 每圈保持0.5s
	/// </summary>
	float time = 0.5f;

	public void Init(Vector3 shotPos)
	{
		isBomb = false;
		transform.position = shotPos;
		Bullet.SetActive(true);
		Bomb.SetActive(false);

		// t1 is t0 plus 360, so a single lerp covers a full turn.
		t0 = transform.rotation.eulerAngles.y;
		//旋转一圈
		t1 = transform.rotation.eulerAngles.y + 360f;
		gameObject.GetComponent<BoxCollider>().enabled = true;
		GoDead -= ListenDead;
		GoDead += ListenDead;
	}

	private void Reset()
	{
		transform.position = Vector3.zero;
	}

	private void FixedUpdate()
	{
		// While isStart is set, the rocket neither turns nor moves.
		if (isStart)
		{
			return;
		}
		if (isBomb)
		{
			return;
		}
		// The timer wraps at 0.5 s, so each turn starts again from t0.
		if (timer >= time)
			timer = 0;
		timer += Time.deltaTime;

		var angle = Mathf.Lerp(t0, t1, timer / time);
		RotationPos.localEulerAngles = Vector3.up * angle;

		// Player speed 10 gives 40 units per second.
		float npos =
			transform.position.x + (GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().speed * 2 + 20) *
			Time.deltaTime;
		transform.position = new Vector3(npos, transform.position.y, transform.position.z);
	}

	private void ListenDead(Item obj)
	{
		Game.Instance.ObjectPool.Unspawn(gameObject);
	}


	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.name.Contains("TriggerObject")||other.gameObject.tag == "road")
		{
			isBomb = true;
			// Turning off the collider stops further hits from restarting the explosion.
			gameObject.GetComponent<BoxCollider>().enabled = false;
			Bullet.SetActive(false);
			Bomb.SetActive(true);
			Invoke("DeleteThis",1.2f);
		}
	}

	void DeleteThis()
	{
		MVC.SendEvent("E_OnceDestory");
		MVC.SendEvent("E_TotalDestory");
		GoDead(this);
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
