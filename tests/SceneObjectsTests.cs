/*
 * Plays frames on the host to check three scene scripts: asteroids that move and are removed once
 * they leave the camera's view, an object and its child kept across LoadScene, and text typed one
 * character at a time and then faded out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utils;
using Xunit;

public class SceneObjectsTests : SceneTest {

	[Fact]
	public void AsteroidMovesAlongItsHeadingAndIsDestroyedOutOfView() {
		// A view of half height 5 and aspect 1 around the origin: x from -5 to 5, removal below y -10.
		Camera camera = Host.Make<Camera>( "Camera" );
		AsteroidController Asteroid( MoverSimple.EMovementType _type, float _angle, Vector2 _direction, float _speed ) {
			AsteroidController asteroid = Host.Make<AsteroidController>( "Asteroid", _a => _a.camera = camera );
			MoverSimple mover = asteroid.gameObject.GetComponent<MoverSimple>();
			mover.movementType = _type;
			mover.angle = _angle;
			mover.direction = _direction;
			mover.speed = _speed;
			return asteroid;
		}
		// Worked positions after each 1 s frame: falling moves 3 down per second to y -3, -6, -9,
		// then -12, below -10. Right ignores its angle and moves (1, 0) × 4 to x 4, then 8, past
		// 5. Left moves (-1, 0) × 6 to x -6, past -5 after the first frame.
		AsteroidController falling = Asteroid( MoverSimple.EMovementType.angle, -90f, new Vector2(), 3f );
		AsteroidController right = Asteroid( MoverSimple.EMovementType.direction, 90f, new Vector2( 2f, 0f ), 4f );
		AsteroidController left = Asteroid( MoverSimple.EMovementType.direction, 0f, new Vector2( -3f, 0f ), 6f );

		Host.Frame( 1f );
		Assert.Equal( -3f, falling.transform.position.y, 4 );
		Assert.Equal( 4f, right.transform.position.x, 4 );
		// The == overload is true for a destroyed object, so this checks that the asteroid was
		// removed.
		Assert.True( left == null );
		Frames( 2, 1f );
		Assert.True( falling );
		Assert.True( right == null );
		Host.Frame( 1f );
		Assert.True( falling == null );
	}

	[Fact]
	public void DontDestroyKeepsItsObjectAndChildrenAcrossSceneLoads() {
		DontDestroy kept = Host.Make<DontDestroy>( "Kept" );
		var child = new GameObject( "Child" );
		// The child is no longer a root object, so LoadScene skips it, and it survives because its
		// parent is kept.
		child.transform.SetParent( kept.transform );
		var other = new GameObject( "Other" );
		SceneManager.LoadScene( "Next" );
		Assert.True( kept.gameObject );
		Assert.True( child );
		Assert.True( other == null );
	}

	[Fact]
	public void TextDisplayerShowsOneMoreCharacterEachDelayThenFades() {
		TextDisplayer displayer = Host.Make<TextDisplayer>( "Displayer", _d => _d.text = _d.gameObject.AddComponent<Text>() );
		Assert.Equal( 0f, displayer.text.alpha );
		// With a 0.5 s delay, each 0.5 s frame adds one character, so "Hi!" is complete after
		// three frames and fades out with the 2 s duration one frame later.
		displayer.DisplayText( "Hi!", 0.5f, 2f );
		Assert.Equal( 1f, displayer.text.alpha );
		Assert.Equal( "", displayer.text.text );
		Host.Frame( 0.5f );
		Assert.Equal( "H", displayer.text.text );
		Frames( 2, 0.5f );
		Assert.Equal( "Hi!", displayer.text.text );
		Assert.True( displayer.Displaying );
		Host.Frame( 0.5f );
		Assert.False( displayer.Displaying );
		Assert.Equal( 0f, displayer.text.alpha );
		Assert.Equal( 2f, displayer.text.fadeDuration );

		// A zero fade time is expected to end the display with alpha still at 1.
		displayer.DisplayText( "Ok", 0.5f, 0f );
		Frames( 3, 0.5f );
		Assert.False( displayer.Displaying );
		Assert.Equal( 1f, displayer.text.alpha );
	}
}
