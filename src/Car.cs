/*
 * Runs one pooled traffic car. Init jitters its x, puts it in one of four lanes and sets a speed a
 * few units below the player's. Each fixed step the car moves along +x only while ahead of the
 * player, and gains speed during a window opened by TouchSpeed or ChangeSpeed. Scripts on child
 * objects call the speed methods or DeleteThis, and DeleteThis raises GoDead, whose handler
 * returns the object to the pool.
 */
using UnityEngine;
using SpiritFrame;

public class Car : Item
{
	/// <summary>
	/// Has no handler until Init subscribes, so Init has to run before the car can be removed.
	/// </summary>
	private event System.Action<Car> GoDead;

	/// <summary>
	/// 是否开始遇阿吉
	/// </summary>
	/// <value>set</value>
	public bool IsStart {
		set { isStart = value; }
	}

	/// <summary>
	/// 遇阿吉到车的速度
	/// </summary>
	private float speed;

	/// <summary>
	/// Base speed that the car settles back to once a boost window has ended.
	/// </summary>
	private float CurrSpeed; //当前速度
	private float AddTime; //每次加速的增加时间
	private float AddSpeed; //每次加速的速度

	private bool isStart;
	private bool hasAcross; //已经过去

	/// <summary>
	/// 初始化放到便利店的位置
	/// </summary>
	/// <param name="posX">位置X</param>
	/// <param name="s">是否开始遇阿吉运行状态</param>
	/// <param name="roadNum">车跑的线路</param>
	public void Init(float posX, bool s, int roadNum)
	{
		IsStart = s;
		AddSpeed = 0;
		AddTime = 0;
		posX += Random.Range(-0.5f, 0.2f);
		// Integer Random.Range leaves out its maximum, so 3 to 5 is subtracted: player speed 10
		// gives 5 to 7, and a negative result such as 4 - 5 = -1 becomes 2 or 3.
		float n = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().speed - Random.Range(3, 6);
		if (n < 0)
		{
			n = Random.Range(2, 4);
		}
		speed = n;
		CurrSpeed = speed;

		//选择跑的路线
		float Roady = 0f;
		// Lanes 1 to 4 set z to 3.8, 1.2, -1.2 or -3.8; any other number leaves z at 0.
		switch (roadNum)
		{
			case 1:
				Roady = 3.8f;
				break;
			case 2:
				Roady = 1.2f;
				break;
			case 3:
				Roady = -1.2f;
				break;
			case 4:
				Roady = -3.8f;
				break;
		}
		transform.position = new Vector3(posX, 0, Roady);

		// Removing before adding keeps a single subscription when a pooled car is initialised
		// again.
		GoDead -= ListenDead;
		GoDead += ListenDead;
		hasAcross = false;
	}


	private void FixedUpdate()
	{
		if (isStart)
		{
			// During a boost window, speed rises 0.2 each fixed step up to 3 in all, and AddSpeed
			// keeps the total added.
			if (AddTime > 0)
			{
				if (AddSpeed < 3)
				{
					speed += 0.2f;
					AddSpeed += 0.2f;
				}
				// The window lasts addTime seconds: 0.5 s at a 0.02 s step is 25 steps, enough to
				// reach the 3-unit cap.
				AddTime -= Time.fixedDeltaTime;
			}
			else
			{
				if (speed > CurrSpeed)
				{
					if (CurrSpeed - AddSpeed > speed)
					{
						speed -= AddSpeed;
						AddSpeed -= 0.01f;
					}
					else
					{
						speed = CurrSpeed;
					}
				}
			}
			
			//车要大于遇阿吉的pos
			if (transform.position.x - GameObject.FindGameObjectWithTag("Player").transform.position.x > 0)
			{
				// Speed 6 at a 0.02 s step moves the car 0.12 along x.
				float npos = transform.position.x + speed * Time.deltaTime;
				transform.position = new Vector3(npos, transform.position.y, transform.position.z);
			}
			// A car that has dropped to y -2 or lower is sent back to the pool.
			if (transform.position.y <= -2)
			{
				GoDead(this);
			}
		}
	}

	private void Reset()
	{
		transform.position = Vector3.zero;
	}

	private void ListenDead(Item obj)
	{
		Game.Instance.ObjectPool.Unspawn(gameObject);
	}

	private void Across()
	{
		// Init clears hasAcross, so the bonus is paid at most once per spawn.
		if (!hasAcross)
		{
			hasAcross = true;
			Utilities.Instance.Bonus();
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

	/// <summary>
	/// 销毁汽车
	/// </summary>
	void DeleteThis()
	{
		GoDead(this);
	}


	#region 供子碰撞停调用的方法

	/// <summary>
	/// 车的速度设为遇阿吉的速度
	/// </summary>
	/// <param name="sp">遇阿吉速度</param>
	public void StopCar(float sp)
	{
		// Matches the car ahead and ends any boost window.
		speed = sp;
		AddTime = 0;
	}

	/// <summary>
	/// 越过时的速度
	/// </summary>
	/// <param name="sp">设置的速度</param>
	/// <param name="addTime">修整的时间</param>
	public void TouchSpeed(float sp, float addTime)
	{
		speed = sp;
		AddTime = addTime;
		AddSpeed = 0;
	}	

	/// <summary>
	/// 如果当前速度大于越过车子的速度时，慢慢越过车子
	/// </summary>
	/// <param name="sp">大于的速度</param>
	/// <param name="addTime">修整的时间</param>
	public void ChangeSpeed(float sp, float addTime)
	{
		// Restarts the boost window with nothing added yet.
		AddTime = addTime;
		AddSpeed = 0;
	}

	//获取速度
	public float getSpeed()
	{
		return speed;
	}

	public void setCurrSpeed(float sp)
	{
		CurrSpeed = sp;
	}

	#endregion

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.name=="DeadEnd")
		{
			DeleteThis();
		}
	}
}

public class CarCollision : MonoBehaviour
{
	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.name == "DeadEnd")
		{
			// DeleteThis is private, so the child reaches it by message.
			transform.parent.GetComponent<Car>().SendMessage("DeleteThis");
		}
	}
}
