/*
 * Marks a camera viewpoint and caches its own Transform on wake, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraPlace : MonoBehaviour {
	[HideInInspector]
	public Transform transform;
	public Transform target;

	void Awake() {
		Init();
	}

	void Init() {
		transform = GetComponent<Transform>();
	}

}
