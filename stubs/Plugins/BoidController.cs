// Stands in for the Boids flocking sample's BoidController: holds the flock's center, read by BoidWatcher.
using UnityEngine;

public class BoidController : MonoBehaviour
{
	public Vector3 flockCenter;
}
