/*
 * Static helpers for placing points by angle in degrees and for wrapping angles and integer
 * indices into range.
 */
using UnityEngine;

public class CustomMath {

	public static Vector2 PolarOffset(Vector2 origin, float distance, float angle) {
		float x = origin.x + distance * Mathf.Cos(angle * Mathf.Deg2Rad);
		float y = origin.y + distance * Mathf.Sin(angle * Mathf.Deg2Rad);
		return new Vector2(x, y);
	}

	public static float WrapAngle(float angle) {
		if (angle < 0) {
			// Adds 360 once, so -30 becomes 330, but -400 stays negative.
			return 360f - Mathf.Abs (angle);
		} else if (angle > 360) {
			return angle - 360;
		} else {
			return angle;
		}
	}

	public static int modulo(int x, int m) {
		if (m == 0) {
			return 0;
		}
		
		// Adding m before the second modulo keeps the result non-negative: modulo(-1, 3) gives (-1
		// + 3) % 3 = 2.
		return (x%m + m)%m;
	}
}
