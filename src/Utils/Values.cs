using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Cached constants, so hot paths do not build the same vectors and colours each frame.
	/// </summary>
	public static class Values
	{
		public static readonly Vector3 zero = Vector3.zero;
		public static readonly Vector3 one = Vector3.one;
		public static readonly Vector3 up = Vector3.up;
		public static readonly Vector3 right = Vector3.right;
		public static readonly Vector3 forward = Vector3.forward;
		public static readonly Color white = Color.white;
		public static readonly Color black = Color.black;
	}
}
