// Stands in for the Boids flocking sample's BoidController: each frame, the center of its boids (its children), as an
// offset from the controller, read by BoidWatcher.
using UnityEngine;

public class BoidController : MonoBehaviour
{
	public Vector3 flockCenter;

	void Update()
	{
		Vector3 sum = Vector3.zero;
		for (int i = 0; i < transform.childCount; i++)
			sum += transform.GetChild(i).localPosition;
		if (transform.childCount > 0)
			flockCenter = sum / transform.childCount;
	}
}
