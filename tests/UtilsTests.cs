/*
 * Tests the Utils helpers: a Function built from three kinds of term, evaluated in double and
 * float and printed, and Math conversions between vectors and angles in degrees.
 */
using UnityEngine;
using Utils;
using Xunit;

public class UtilsTests {

	[Fact]
	public void FunctionSumsItsTermsInDoubleAndFloatAndPrintsTheSum() {
		var function = new Function();
		Assert.Equal( "", function.ToString() );
		function.Terms.Add( new Function.Monomial( 2, 3.0 ) );
		function.Terms.Add( new Function.Sine( 2.0, 8.0 ) );
		function.Terms.Add( new Function.Exponential( 2.0, 3.0, 1.0, 1.0 ) );
		// 3 * 2^2 + 2 * sin(2 / 8 * 2PI) + 3 * 2^(2 + 1)
		Assert.Equal( 38.0, function.Evaluate( 2.0 ), 9 );
		// The three terms give 12, 2 and 24, so the float overload must also reach 38, checked
		// here to four places.
		Assert.Equal( 38f, function.Evaluate( 2f ), 4 );
		Assert.Equal( "3x^2 + 2 * sin((x / 8 + 0) * 2PI) + 3 * 2^(x * 1 + 1)", function.ToString() );
	}

	[Fact]
	public void MathTurnsVectorsIntoAnglesAndBack() {
		Assert.Equal( 45f, Math.VectorToAngle( 1f, 1f ), 3 );
		Assert.Equal( 135f, Math.VectorToAngle( -1f, 1f ), 3 );
		Assert.Equal( -135f, Math.VectorToAngle( -1f, -1f ), 3 );
		Assert.Equal( -45f, Math.VectorToAngle( new Vector2( 1f, -1f ) ), 3 );
		Assert.Equal( 0f, Math.VectorToAngle( 2f, 0f ), 3 );
		Assert.Equal( 90f, Math.VectorToAngle( 0f, 2f ) );
		Assert.Equal( -90f, Math.VectorToAngle( 0f, -2f ) );
		// Taking the absolute value accepts either 180 or -180 for a vector on the negative x
		// axis.
		Assert.Equal( 180f, System.Math.Abs( Math.VectorToAngle( -2f, 0f ) ), 3 );

		// 120 degrees maps to (cos 120°, sin 120°), which is about (-0.5, 0.8660).
		Vector2 v = Math.AngleToVector( 120f );
		Assert.Equal( -0.5f, v.x, 4 );
		Assert.Equal( 0.8660f, v.y, 4 );
	}
}
