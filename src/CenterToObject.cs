/*
 * Keeps this object on the target's position every frame and can slowly spin an assigned sky.
 */
using UnityEngine;

public class CenterToObject : MonoBehaviour {

	[HideInInspector]
	public Transform transform;
	public Transform target;
	public Transform sky;
	public float autoRotation;

	void Awake() {
		transform = GetComponent<Transform>();
	}

	void Update() {
		transform.position = target.position;
		if (sky != null && autoRotation != 0.0f) {
			// autoRotation is in degrees per second, and premultiplying makes the spin turn about
			// world up.
			sky.rotation = Quaternion.AngleAxis(autoRotation * Time.deltaTime, Vector3.up) * sky.rotation;
		}
	}

}
