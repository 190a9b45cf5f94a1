using System;
using UnityEngine;

namespace Utils {
	/// <summary>
	/// Contains commonly used functions revolving around numbers.
	/// </summary>
	public struct Math {
		/// <summary>
		/// Returns the angle of the specified vector.
		/// </summary>
		public static float VectorToAngle( float x, float y ) {
			// A vertical vector is handled before the division by x; the zero vector returns -90.
			if( x == 0.0f )
				return ( y > 0.0f ) ? 90 : -90;

			float theta = Mathf.Atan( y / x ) / Mathf.PI * 180.0f;

			if( x > 0 ) {
				return theta;
			} else {
				// For x < 0 the atan result is moved 180 degrees into the left half-plane, keeping
				// the result in (-180, 180]: (-1, 1) gives -45 + 180 = 135.
				return theta - Mathf.Sign( theta ) * 180;
			}
		} // End of method VectorToAngle

		/// <summary>
		/// Returns the angle of the vector specified.
		/// </summary>
		public static float VectorToAngle( Vector2 _vect ) {
			return VectorToAngle( _vect.x, _vect.y );
		} // End of method VectorToAngle

		/// <summary>
		/// Converts an angle to a unit vector.
		/// </summary>
		/// <param name="_angle">The angle to convert in degrees.</param>
		/// <returns>Returns a unit vector pointing in the specified angle.</returns>
		public static Vector2 AngleToVector( float _angle ) {
			// The angle is converted from degrees to radians; the result has length 1 for any
			// angle.
			return new Vector2( Mathf.Cos( _angle / 180 * Mathf.PI ), Mathf.Sin( _angle / 180 * Mathf.PI ) );
		} // End of method AngleToVector

		/// <summary>
		/// Returns positive 1 or negative 1 in a discrete random distribution.
		/// </summary>
		public static int RandomSign() {
			// Random.value in [0, 1] rounds to 0 or 1, which maps to -1 or 1.
			return Mathf.RoundToInt( UnityEngine.Random.value ) * 2 - 1;
		}
	} // End of struct Math
} // End of namespace
