/*
 * Lets a car react to traffic ahead of it along +x. Each frame it casts a ray on the NearObject
 * layer, and a slower car in front is given a 0.5 s boost through ChangeSpeed. When this trigger
 * touches another car's near collider level with or ahead of it, the own car takes that car's
 * speed through StopCar.
 */
using UnityEngine;

/// <summary>
/// 汽车碰撞器
/// </summary>
public class CarNear : MonoBehaviour {
	public Transform shotVec;	//射击的位置 用作方向
	LayerMask mask;				//射线碰撞的对象

	private float SizeX;
	private float SizeY;
	private float SizeZ;

	// Use this for initialization
	RaycastHit hit;
	void Start () {
		SizeX = transform.parent.gameObject.transform.localScale.x * gameObject.GetComponent<BoxCollider>().size.x / 2 - 0.1f;
		SizeY = transform.parent.gameObject.transform.localScale.y * gameObject.GetComponent<BoxCollider>().size.y / 2;
		// Half the world depth of the box: parent z scale 2 with box depth 1 gives 1, so the ray
		// reaches 15 units.
		SizeZ = transform.parent.gameObject.transform.localScale.z * gameObject.GetComponent<BoxCollider>().size.z / 2;
		mask = LayerMask.GetMask("NearObject");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Physics.Raycast(shotVec.position, Vector3.right,out hit, SizeZ * 15, mask))
		{
			if (hit.collider.name.Contains("NearObject") && hit.collider.transform.position.x > transform.position.x && transform.parent.GetComponent<Car>().getSpeed() > hit.collider.transform.parent.GetComponent<Car>().getSpeed())
			{
				//手机检测变大算加速
				hit.collider.transform.parent.GetComponent<Car>().ChangeSpeed(transform.parent.GetComponent<Car>().getSpeed(), 0.5f);
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.name.Contains("NearObject"))
		{
			// A car level with this one also counts as ahead.
			if (other.transform.position.x >= transform.position.x)
			{
				transform.parent.GetComponent<Car>().StopCar(other.transform.parent.GetComponent<Car>().getSpeed());
			}
		}
	}
}
