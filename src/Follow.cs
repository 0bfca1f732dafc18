/*
 * Copies a target's position, rotation or both onto this object in LateUpdate. In edit mode it
 * always snaps. While playing it acts only when enableOnPlaying is set, and smooth then eases it
 * at a rate of 8 per second instead of snapping.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Follow : MonoBehaviour {

	Transform transform;
	public Transform target;
	public Type type = Type.all;
	public bool enableOnPlaying;
	public bool smooth;

	public enum Type {
		position, rotation, all
	}

	void Awake() {
		transform = GetComponent<Transform>();
	}

	void LateUpdate() {
		if (target) {
			if (!Application.isPlaying || enableOnPlaying) {
				// Smoothing is skipped in edit mode, where deltaTime is not a steady frame step.
				if (smooth && Application.isPlaying) {
					if (type == Type.all || type == Type.position) {
						transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * 8.0f);
					}
					if (type == Type.all || type == Type.rotation) {
						transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.deltaTime * 8.0f);	
					}
				} else {
					if (type == Type.all || type == Type.position) {
						transform.position = target.position;
					}
					if (type == Type.all || type == Type.rotation) {
						transform.rotation = target.rotation;
					}
				}
			}
		} 
	}
}
