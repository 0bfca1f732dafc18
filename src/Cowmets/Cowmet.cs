/*
 * Controls one creature's look, sound and life cycle through a status machine. Awake rolls its
 * grade, texture and boid difficulty. Update moos near the player and switches between grazing and
 * scared from the boid's proximity flag. ChangeStatus sets the boid, physics and trails for each
 * status, and grounded hands movement to the rigidbody, which FixedUpdate steers toward a fence
 * place.
 */
using UnityEngine;

namespace Cowmets {
	public class Cowmet : MonoBehaviour {
		[HideInInspector]
		public Transform transform;
		public AudioClip[] sounds;
		AudioSource audioSource;
		
		public enum Status {
			grazing, scared, hooked, captured, grounded
		}

		public Status actualStatus;
		public Boid boid;
		float timerToMoo;
		public Transform center;
		Rigidbody rigidbody;
		Transform assignedPlace;
		PlanetGravity planetGravity;

		public GameObject trails;

		public Texture[] textures;

		public int grade;

		void Awake() {
			transform = GetComponent<Transform>();
			boid = GetComponent<Boid>();
			planetGravity = GetComponent<PlanetGravity>();
			audioSource = GetComponent<AudioSource>();
			audioSource.pitch = UnityEngine.Random.Range(0.85f, 1.25f);
			rigidbody = GetComponent<Rigidbody>();
			// The grade is 0 for r below 0.5 (50%), 1 up to 0.75 (25%), 2 up to 0.9 (15%) and 3
			// otherwise (10%), so textures needs at least four entries.
			float r = UnityEngine.Random.Range(0.0f, 1.0f);
			if (r < 0.5f) {
				center.GetComponent<Renderer>().material.mainTexture = textures[0];
				boid.difficulty = 0.0f;
				this.grade = 0;
			} else if (r < 0.75f) {
				center.GetComponent<Renderer>().material.mainTexture = textures[1];
				boid.difficulty = 0.33f;
				this.grade = 1;
			} else if (r < 0.9f) {
				center.GetComponent<Renderer>().material.mainTexture = textures[2];
				boid.difficulty = 0.66f;
				this.grade = 2;
			} else {
				center.GetComponent<Renderer>().material.mainTexture = textures[3];
				boid.difficulty = 1.0f;
				this.grade = 3;
			}
		}

		void Start() {
			// Applies the starting status from the inspector after every Awake has run, so
			// CowmetsCrowds.instance already exists.
			ChangeStatus(actualStatus);
		}

		void Update() {
			// Counts down by the frame time, so the moo interval is in seconds at any frame rate.
			timerToMoo = timerToMoo - Time.deltaTime;
			if (actualStatus != Status.grounded && boid && boid.playerProximity && timerToMoo <= 0.0f && !audioSource.isPlaying) {
				PlaySoundMoo();
				timerToMoo = UnityEngine.Random.Range(3.0f, 6.0f);
			}
			// Only grazing and scared switch here; hooked, captured and grounded are left as they
			// are.
			if (boid.playerProximity && actualStatus == Status.grazing) {
				ChangeStatus(Status.scared);
			} else if (!boid.playerProximity && actualStatus == Status.scared) {
				ChangeStatus(Status.grazing);
			}
		}

		void FixedUpdate() {
			if (actualStatus == Status.grounded && assignedPlace != null) {
				// Velocity equals the offset, so the creature slows as it nears its place. It is
				// capped at 3, so at 10 units away it moves at 3, and at 2 units away it moves at
				// 2.
				rigidbody.velocity = assignedPlace.position - transform.position;
				if (rigidbody.velocity.magnitude > 3.0f) {
					rigidbody.velocity = rigidbody.velocity.normalized * 3.0f;
				}
			}
		}
		
		public void PlaySoundMoo() {
			if (this.sounds != null && this.sounds.Length > 0) {
				audioSource.clip = this.sounds[UnityEngine.Random.Range(0, this.sounds.Length)];
				audioSource.Play();
			}
		}

		public void ChangeStatus(Status newStatus) {

			switch (newStatus) {
				case Status.grazing:
					boid.enabled = true;
					boid.scared = false;
					boid.Init();
					CowmetsCrowds.instance.AddBoid(boid);
					boid.StandAlone = false;

					rigidbody.isKinematic = true;
					planetGravity.enabled = false;

					trails.SetActive(true);

					break;
				case Status.scared:
					boid.scared = true;
					boid.StandAlone = false;
					break;
				case Status.hooked:
					boid.StandAlone = true;
					break;
				case Status.captured:
					boid.captured = true;
					break;
				case Status.grounded:
					CowmetsCrowds.instance.RemoveBoid(boid);
					boid.enabled = false;

					rigidbody.isKinematic = false;
					planetGravity.enabled = true;

					// A place is taken only once, so grounding again keeps the same spot. It stays
					// null when the fence has no places left.
					if (assignedPlace == null) {
						assignedPlace = FenceManager.instance.GetFreePlace();
					}

					trails.SetActive(false);

					break;
			}
			actualStatus = newStatus;
		}
	}
}
