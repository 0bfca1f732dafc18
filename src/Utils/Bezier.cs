using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Cubic curve from start to end; each handle is an offset from its own end point.
	/// </summary>
	public class Bezier
	{
		Vector3 p0, p1, p2, p3;

		public Bezier (Vector3 start, Vector3 startHandle, Vector3 endHandle, Vector3 end)
		{
			UpdatePoints (start, startHandle, endHandle, end);
		}

		public void UpdatePoints (Vector3 start, Vector3 startHandle, Vector3 endHandle, Vector3 end)
		{
			p0 = start;
			p1 = start + startHandle;
			p2 = end + endHandle;
			p3 = end;
		}

		/// <summary>
		/// Time 0 is the start, 1 the end.
		/// </summary>
		public Vector3 GetPointAtTime (float t)
		{
			float u = 1f - t;
			return p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t);
		}
	}
}
