/*
 * Runs the flock by keeping the registered boids and, in each LateUpdate, giving every boid a
 * cohesion and a separation vector and letting it move. AddBoid and RemoveBoid keep the list free
 * of duplicates. Every rule scans all boids, so each frame costs work that grows with the square
 * of the flock size.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Cowmets {
	public class CowmetsCrowds : MonoBehaviour {

		public static CowmetsCrowds instance;
		List<Boid> allBoids = new List<Boid> ();

		float distance = 100.0f;
		void Awake() {
			instance = this;
		}

		void LateUpdate() {
			int length = this.allBoids.Count;
			for (int i = 0; i < length; i ++) {
				Boid boid = this.allBoids[i];
				boid.UpdateBoidPosition(Rule1_Cohesion(boid), Rule2_Separation(boid));
			}
		}

		Boid GetNearestBoid(Boid boid) {
			int length = this.allBoids.Count;
			float d = 0.0f;
			Boid n = null;
			for (int i = 0; i < length; i ++) {
				if (this.allBoids[i] != boid) {
					float current = Vector3.Distance(boid.transform.position, this.allBoids[i].transform.position);
					// The first other boid seeds the minimum, so no sentinel distance is needed;
					// with no other boid the result is null.
					if (n == null || current < d) {
						n = this.allBoids[i];
						d = current;
					}
				}
			}
			return n;
		}

		Vector3 Rule1_Cohesion(Boid boid) {
			// Boids try to fly towards the centre of mass of neighbouring boids.
			Vector3 cohesionVector = Utils.Values.zero;
			int length = this.allBoids.Count;
			int num = 0;

			for (int i = 0; i < length; i ++) {
				// Boids that stand alone are not counted as neighbours, though GetNearestBoid may
				// still pick one.
				if (allBoids[i].StandAlone == false && this.allBoids[i] != boid && Vector3.Distance(boid.transform.position, this.allBoids[i].transform.position) < this.distance) {
					cohesionVector = cohesionVector + this.allBoids[i].transform.position;
					num ++;
				}
			}

			// With no neighbour within 100 units, the boid steers at a tenth of the gap to the
			// nearest boid, a pull ten times the flock's one hundredth.
			if (num == 0) {
				Boid n = GetNearestBoid(boid);
				if (n == null) {
					return Utils.Values.zero;
				}
				return (n.transform.position - boid.transform.position) / 10.0f;
			} else {
				cohesionVector = cohesionVector / num;
				return (cohesionVector - boid.transform.position) / 100.0f;
			}
		}

		Vector3 Rule2_Separation(Boid boid) {
			Vector3 vector = Utils.Values.zero;
			int length = this.allBoids.Count;

			for (int i = 0; i < length; i ++) {
				Boid other = this.allBoids[i];
				if (other != boid)  {
					Vector3 dist = other.transform.position - boid.transform.position;
					// The weight is 1 within 5 units and falls to 0 at 10, so it is 0.4 at 8
					// units. Boids at the very same spot add nothing, because normalizing a zero
					// vector gives zero.
					float a = 1.0f - Mathf.InverseLerp(5.0f, 10.0f, dist.magnitude);
					vector = vector - dist.normalized * a * 1.0f;
				}
			}
			return vector;
		}

		Vector3 Rule3_Alignement(Boid boid) {
			Vector3 vector = Utils.Values.zero;
			int length = this.allBoids.Count;
			int num = 0;

			for (int i = 0; i < length; i ++) {
				if (this.allBoids[i] != boid && Vector3.Distance(boid.transform.position, this.allBoids[i].transform.position) < this.distance) { 
					vector = vector + this.allBoids[i].velocity;
					num ++;
				}
			}

			if (num == 0) {
				return Utils.Values.zero;
			}

			vector = vector / num;

			return (vector - boid.velocity) / 100.0f;
		}

		public void AddBoid(Boid boid) {
			if (!allBoids.Contains(boid)) {
				this.allBoids.Add(boid);
			}
		}

		public void RemoveBoid(Boid boid) {
			if (allBoids.Contains(boid)) {
				allBoids.Remove(boid);
			}
		}
	}
}
