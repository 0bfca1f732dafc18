/*
 * Draws a beam from this object to the target as a line sampled along a Bezier curve, built from
 * both positions and two direction vectors scaled by their distance. The beam grows in over half a
 * second, and once it is fully extended a spinning ring sits on the target. Setting or clearing
 * the target switches the ShootManager beam sound. Without a target, LateUpdate hides the line and
 * ring and resets the growth.
 */
using UnityEngine;
using Cowmets;
using Utils;


namespace Cowmets
{
	[ExecuteInEditMode]
	public class LaserBeam : MonoBehaviour
	{

		public static LaserBeam instance;

		[HideInInspector]
		Transform transform;
		public float radius = 2f;
		[Range(0f,1f)]
		public float distanceFactor = 0.7f;
		public Transform target;
		public LineRenderer trail;
		public Transform circle;
		public Material beamMat;

		Bezier bezier;
	
		static int trailPointsNum = 30;
		/// <summary>
		/// There is one more point than segments, so the line covers both ends: 30 segments give 31
		/// points, at t = 0, 1/30, and so on up to 1.
		/// </summary>
		Vector3[] trailPoints = new Vector3[trailPointsNum + 1];

		float alpha;

		void Awake ()
		{
			instance = this;
			transform = GetComponent<Transform> ();
			trail.numPositions = trailPointsNum + 1;

			trail.SetPositions (trailPoints);

			target = null;
		}



		public void SetColor (Color color)
		{
			beamMat.SetColor ("_TintColor", color);
		}

		// Update is called once per frame
		void LateUpdate ()
		{
			if (trailPoints == null || trailPoints.Length != trailPointsNum) {
				trailPoints = new Vector3[trailPointsNum + 1];
			}
			if (!transform) {
				transform = GetComponent<Transform> ();
			}

			if (target != null) {
				ShootManager.instance.beam.volume = 1f;
				// Alpha goes from 0 to 1 over 0.5 s and scales the curve parameter. After a
				// quarter second, alpha is 0.5 and the last point lies at t = 0.5, so the line is
				// only partly drawn.
				alpha = Mathf.Clamp01 (alpha + Time.deltaTime / 0.5f);
				trail.gameObject.SetActive (true);
				circle.gameObject.SetActive (true);

				Vector3 targetDelta = transform.position - target.position;


				float distance = targetDelta.magnitude * distanceFactor;

				if (bezier == null) {
					bezier = new Bezier (transform.position, transform.forward * distance, targetDelta.normalized * distance, target.position);
				} else {
					bezier.UpdatePoints (transform.position, transform.forward * distance, targetDelta.normalized * distance, target.position);
				}
			
				for (int i = 0; i <= trailPointsNum; i++) {
					trailPoints [i] = bezier.GetPointAtTime (i / (float)trailPointsNum * alpha);
				}

			
				trail.SetPositions (trailPoints);

				if (alpha >= 1) {
					circle.position = target.position;
					circle.rotation = Quaternion.LookRotation (targetDelta) * Quaternion.AngleAxis (Time.time * 400f, Values.up);
					circle.localScale = Values.one * radius;
				} else {
					circle.localScale = Values.zero;
				}

				// The texture only scrolls in play mode, because the component also updates in the
				// editor.
				if (beamMat && Application.isPlaying) {
					beamMat.mainTextureOffset = -Values.right * Time.time * 5;
				}

			} else {
				trail.gameObject.SetActive (false);
				circle.gameObject.SetActive (false);
				alpha = 0;
				if (ShootManager.instance) {
					ShootManager.instance.beam.volume = 0f;
				}
			}
		}

		public void SetTarget (Transform target)
		{
			this.target = target;
			ShootManager.instance.beam.volume = target != null ? 1 : 0;

		}
	}
}
