/*
 * Bobs and rolls this object around its starting local position. It blends between a slower and a
 * faster sine motion as its measured speed rises. Alpha, which other code sets, scales that blend,
 * so at 0 only the slow motion remains.
 */
using UnityEngine;
using Utils;

namespace Cowmets
{
	public class SpaceBoui : MonoBehaviour
	{
		float autoAlpha;
		Transform transform;
		public float speed;
		Vector3 oldpos;
		Vector2 floatingValue = new Vector3 (0.01f, 0.2f);
		Vector3 startLocalPosition;
		[Range(0,1)]
		public float alpha = 1;
		// Use this for initialization
		void Awake ()
		{
			transform = GetComponent<Transform> ();
			startLocalPosition = transform.localPosition;
		}

		// Update is called once per frame
		void Update ()
		{
			speed = Vector3.Distance (transform.position, oldpos)/Time.deltaTime;
			oldpos = transform.position;

			// Speed from 0 to 15 maps onto 0 to 1 and settles over about a second. At speed 7.5
			// with alpha 1, the blend approaches 0.5, which gives a bob height of 0.15.
			autoAlpha = Mathf.Lerp (autoAlpha, Mathf.InverseLerp (0, 15, speed), Time.deltaTime * 1);
			var a1 = Utility.SinTimer (Time.time * 0.4f, 1, -1f, 1f);
			var a2 = Utility.SinTimer (Time.time * 0.8f, 1, -1f, 1f);

			Quaternion q1 = Quaternion.AngleAxis (Time.time * 0.4f*360*2, Values.forward);
			Quaternion q2 = Quaternion.AngleAxis (Time.time * 0.8f*360*2, Values.forward);
			transform.localPosition = startLocalPosition + Mathf.Lerp (a1, a2, autoAlpha * alpha) * Values.up * Mathf.Lerp (0.1f, 0.2f, autoAlpha * alpha);
			transform.localRotation = Quaternion.LookRotation (Quaternion.Lerp (q1, q2, autoAlpha * alpha) * (Values.forward + Values.up * Mathf.Lerp (0f, 0.1f, autoAlpha * alpha)));
		}
	}
}
