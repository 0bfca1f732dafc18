/*
 * Base for objects that InteractionManager tracks. It registers itself on Start and each frame
 * makes its material glow while interaction is enabled and it is not yet activated.
 */
using UnityEngine;

namespace Cowmets {
	public class InteractableObject : MonoBehaviour {
		[HideInInspector]
		public Transform transform;
		[HideInInspector]
		public bool enableInteraction;
		protected bool activated;
		public Renderer mainRenderer;
		Material material;
		public virtual void Awake() {
			transform = GetComponent<Transform>();
			if (mainRenderer) {
				// Renderer.material gives this object its own material instance, so the glow
				// changes only this object.
				this.material = this.mainRenderer.material;
			}
		}
		public virtual void Start() {
			InteractionManager.instance.AddObject(this);
		}
		public virtual void Update() {
			if (this.material) {
				if (this.enableInteraction && !this.activated) {
					this.material.SetColor("_EmissionColor", Utils.Values.white * 0.25f);	
				} else {
					this.material.SetColor("_EmissionColor", Utils.Values.black);
				}
			}
		}
		
		public virtual void Activate() {}
		public virtual void Deactivate() {}
	}
}
