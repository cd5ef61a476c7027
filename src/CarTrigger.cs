using UnityEngine;

/// <summary>
/// Removes the parent car when this child trigger meets a rocket-tagged collider.
/// </summary>
public class CarTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (other.tag=="rocket")
		{
			transform.parent.GetComponent<Car>().SendMessage("DeleteThis");
		}
	}
}
