using System;

namespace LauncherCore
{
	internal static class Mathf
	{
		static public float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}
		
		// Moves from toward to by the fraction t of the distance, at least min a step, never past to.
		static public float LerpMin(float from, float to, float t, float min)
		{
			float step = Math.Max(Math.Abs(to - from) * t, min);
			return from < to ? Math.Min(from + step, to) : Math.Max(from - step, to);
		}
	}
}
