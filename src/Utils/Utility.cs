using UnityEngine;

namespace Utils
{
	public static class Utility
	{
		/// <summary>
		/// A sine of time with frequency cycles per unit of time, mapped onto min..max.
		/// </summary>
		public static float SinTimer (float time, float frequency, float min, float max)
		{
			return Mathf.Lerp (min, max, (Mathf.Sin (time * frequency * 2f * Mathf.PI) + 1f) * 0.5f);
		}
	}
}
