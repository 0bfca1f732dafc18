/*
 * Moves one agent, either as a flocking boid or, once it stands alone, as a quarry that dodges
 * around the player. CowmetsCrowds calls UpdateBoidPosition from its LateUpdate, and Update has
 * already refreshed playerDirection for RunawayVelocity by then. In a flock the agent adds flight
 * from the player and a pull that keeps it in a shell around the planet. Standing alone, it chases
 * random points near the player while resistance rises or falls with the player's aim and
 * distance, ending in capture or release.
 */
using UnityEngine;

namespace Cowmets {
	public class Boid : MonoBehaviour {
		public bool scared;
		[HideInInspector]
		public Transform transform;
		public Vector3 velocity;
		public Vector3 additiveVelocity;
		public Vector3 playerDirection;
		Vector3 velocityToApply;
		public bool isStatic;
		public bool playerProximity;
		Vector2 playerDistances = new Vector2(20.0f, 80.0f);
		private PlanetGravity planetGravity;
		private float maxBoidSpeed = 34.0f;
		Vector2 planetDistances = new Vector2(100.0f, 350.0f);
		Vector2 adaptDifficulty = new Vector2(0.9f, 0.9f);
		bool standAlone;
		public bool captured;
		Cowmet cowmet;
		Vector3 pointToReach = Vector3.zero;
		float pointDistance = 30.0f;
		float changePointTimer;
		bool instaCatch;

		[Range(0.0f, 1.0f)]
		public float difficulty = 1.0f; // 1 is the fastest one
		public static float maxResistance = 20.0f;
		public float resistance = 5.0f;

		void Awake() {
			transform = GetComponent<Transform>();
			planetGravity = GetComponent<PlanetGravity>();
			cowmet = GetComponent<Cowmet>();
		}

		public void Init() {
			transform.rotation = Quaternion.LookRotation(Random.insideUnitSphere);
			velocity = Random.insideUnitSphere * 10.0f;
		}

		void Update() {
			playerDirection = Player.instance.transform.position - transform.position;
		}

		public Vector3 RunawayVelocity() { // Velocity related to the player position
			float v = playerDirection.magnitude;
			// At 50 units InverseLerp(20, 80) gives 0.5, so the push is 0.5 * 34 = 17. It is the
			// full 34 at 20 units or closer and zero from 80 on, which is also where
			// playerProximity turns off.
			float forceAlpha = (1.0f - Mathf.InverseLerp(playerDistances.x, playerDistances.y, v)) * maxBoidSpeed;
			this.playerProximity = v < this.playerDistances.y;
			return -playerDirection.normalized * forceAlpha;
		}

		public Vector3 ReachPointVelocity() {
			this.changePointTimer = this.changePointTimer - Time.deltaTime;
			// A new point is picked every tc to 2·tc seconds, and tc shrinks from 2 to 0.5 as
			// difficulty rises; at difficulty 0.5, tc is 1.25.
			if (changePointTimer <= 0.0f) {
				// change point 
				float tc = Mathf.Lerp(2.0f, 0.5f, difficulty);
				this.changePointTimer = Random.Range(tc, tc * 2.0f);
				this.pointToReach = Player.instance.transform.position + Random.insideUnitSphere.normalized * pointDistance;
			}

			Vector3 force = this.pointToReach - transform.position;
			Debug.DrawLine(transform.position, pointToReach);

			return force / 10.0f;
		}

		public Vector3 ConfinedVelocity() {
			Vector3 planetDirection = planetGravity.planet._transform.position - transform.position;
			if (planetDirection.magnitude < planetDistances.x) {
				// Inside 100 units it pushes outward, from zero at 100 up to full speed at 70 or
				// closer. Beyond 350 it pulls inward and reaches full speed at 380.
				return -planetDirection.normalized * (1.0f - Mathf.InverseLerp(planetDistances.x - 30.0f, planetDistances.x, planetDirection.magnitude)) * maxBoidSpeed;
			} else if (planetDirection.magnitude > planetDistances.y) {
				return planetDirection.normalized * Mathf.InverseLerp(planetDistances.y, planetDistances.y + 30.0f, planetDirection.magnitude) * maxBoidSpeed;
			} else {
				return Utils.Values.zero;
			}
		}

		/// <summary>
		/// The setter also zeroes the timer, so the next ReachPointVelocity picks a fresh point,
		/// and it restarts resistance at 5.
		/// </summary>
		public bool StandAlone {
			set {
				this.standAlone = value;
				this.changePointTimer = 0.0f;
				this.resistance = 5.0f;
			} get {
				return this.standAlone;
			}
		}

		float MaxVelocity() {
			return scared ? maxBoidSpeed : maxBoidSpeed * 0.5f;
		}

		public void UpdateBoidPosition(Vector3 cohesion, Vector3 separation) {
			
			if (this.StandAlone == false) {
				velocity = velocity + (cohesion * (this.scared ? 1.5f : 1.0f) + separation) * Time.deltaTime * 45.0f;
				// Limit velocity vector to maximum magnitude:
				if (velocity.magnitude > MaxVelocity()) {
					velocity = velocity.normalized * MaxVelocity();
				}
				// Runaway and confinement go only into the applied velocity, so they never build
				// up in velocity or count against the cap.
				velocityToApply = velocity + RunawayVelocity() + ConfinedVelocity();
			} else {
				if (this.captured) {
					velocityToApply = Vector3.Lerp(velocityToApply, Utils.Values.zero, Time.deltaTime * 2.0f);
				} else {
					// The cap factor runs from 0.9 to 1.8 with difficulty, which gives a top speed
					// of 30.6 to 61.2.
					float localMaxVelocity = Mathf.Lerp(1.0f * this.adaptDifficulty.x, 2.0f * this.adaptDifficulty.y, this.difficulty);
					velocity += (ReachPointVelocity() + RunawayVelocity() * 0.1f + ConfinedVelocity()) * Time.deltaTime * 45.0f;
					// Limit velocity vector to maximum magnitude:
					if (velocity.magnitude > maxBoidSpeed * localMaxVelocity) {
						velocity = velocity.normalized * (maxBoidSpeed * localMaxVelocity);
					}

					velocityToApply = velocity;
					// Each power is +1 when the agent is straight ahead of or close to the player
					// and −1 when it is 120 degrees or more off, or far away. Negative values are
					// then scaled up, so losing the player drains resistance faster than keeping
					// it builds it.
					float directionPower = (1.0f - Mathf.InverseLerp(0.0f, 120.0f, Vector3.Angle(Player.instance.transform.forward, transform.position - Player.instance.transform.position)) - 0.5f) * 2.0f;
					float distancingPower = (1.0f - Mathf.InverseLerp(Mathf.Lerp(15.0f, 30.0f, this.difficulty), Mathf.Lerp(45.0f, 50.0f, this.difficulty), Vector3.Distance(transform.position, Player.instance.transform.position)) - 0.5f) * 2.0f;

					if (directionPower < 0.0f) {
						directionPower *= 5.0f;
					}

					if (distancingPower < 0.0f) {
						distancingPower *= 2.0f;
					}

					this.resistance += (distancingPower + directionPower) * Time.deltaTime;

					// Resistance starts at 5, so an agent kept centred and close gains 2 per
					// second and is captured after 7.5 seconds.
					if (this.instaCatch || resistance > maxResistance) {
						CapturePlace.instance.Set(cowmet);
					} else if (this.resistance <= 0.0f) {
						ShootManager.instance.Release();
					}
				}
			}

			// The agent moves along its smoothed facing, so it turns before it heads the new way.
			// Near-zero speeds are skipped because LookRotation needs a nonzero direction.
			if (velocityToApply.magnitude >= 0.01f) {
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(velocityToApply, transform.up), Time.deltaTime * Mathf.Lerp(8.0f * adaptDifficulty.x, 16.0f * adaptDifficulty.y, difficulty));
				transform.position = transform.position + transform.forward * velocityToApply.magnitude * Time.deltaTime;
			}
		}
	}
}
