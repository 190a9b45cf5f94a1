// The host's part, played by hand on the engine stand-in in stubs/: builds one scene as a scene file
// would, opens two inspectors, plays three seconds of frames with a game's calls, then loads another
// scene and prints what is left.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utils;

// A 1.5 aspect widens the camera's view relative to the aspect 1 used in SceneObjectsTests.
Camera camera = Host.Make<Camera>( "Camera", _c => _c.aspect = 1.5f );
AsteroidController asteroid = Host.Make<AsteroidController>( "Asteroid", _a => _a.camera = camera );
// The mover is looked up on the asteroid's object, not added, so the asteroid's component must
// bring one. GetComponent returns null if none is there.
MoverSimple mover = asteroid.gameObject.GetComponent<MoverSimple>();
// These fields are set after Make returns, so the mover's Awake has already run with its defaults.
mover.angle = 20f;
mover.speed = 4f;
ControlsManager controls = Host.Make<ControlsManager>( "Controls", _m => _m.controls = new List<ControlsManager.Control> {
	new ControlsManager.Control { player = 1, keys = new[] { KeyCode.A, KeyCode.D } },
	new ControlsManager.Control { player = 2, keys = new[] { KeyCode.LeftArrow, KeyCode.RightArrow } },
} );
AudioManager audio = Host.Make<AudioManager>( "Audio", _m => _m.soundSourceCount = 2 );
// The Text is added inside the setup while the object is still inactive, so the displayer's Awake
// already finds it.
TextDisplayer displayer = Host.Make<TextDisplayer>( "Text", _d => _d.text = _d.gameObject.AddComponent<Text>() );
Host.Make<DontDestroy>( "Persistent" );

foreach( UnityEngine.Object inspected in new UnityEngine.Object[] { controls, mover } ) {
	// Cleared before each inspector so each printout holds only that inspector's lines.
	Host.Drawn.Clear();
	Editor.CreateEditor( inspected ).OnInspectorGUI();
	Console.WriteLine( "Inspector of " + inspected.GetType().Name + ":\n  " + string.Join( "\n  ", Host.Drawn ) );
}

// GetControlDown is checked first, so a control reads "pressed" in the frame of the press and
// "held" in the frames after it.
string Control( int _player ) {
	return ControlsManager.GetControlDown( _player ) ? "pressed" : ControlsManager.GetControl( _player ) ? "held" : "-";
}

audio.PlaySound( AudioClip.Create( "laser", 4410, 1, 44100, false ) );
audio.PlayMusic( AudioClip.Create( "theme", 441000, 2, 44100, false ), 0.8f );
displayer.DisplayText( "Incoming!", 0.1f, 0.5f );
Console.WriteLine( "Sound laser, music theme at 0.8, text \"Incoming!\"" );
for( int frame = 1; frame <= 30; frame++ ) {
	// The press lands before Host.Frame, which turns it into this frame's key-down. Player 1
	// prints "pressed" at t=0.4, "held" at 0.5 and 0.6, and "-" from 0.7 on.
	if( frame == 4 ) Host.Press( KeyCode.A );
	if( frame == 7 ) Host.Release( KeyCode.A );
	if( frame == 12 ) Host.Press( KeyCode.RightArrow );
	if( frame == 15 ) {
		Host.Release( KeyCode.RightArrow );
		// At 44100 Hz the battle clip lasts 220500 / 44100 = 5 s, and the theme 10 s.
		audio.CrossFadeMusic( AudioClip.Create( "battle", 220500, 2, 44100, false ), 1f );
		Console.WriteLine( "Cross-fade to battle over 1 s" );
	}
	Host.Frame( 0.1f );
	// Music sources are the AudioSources on the audio object itself. The sound sources sit on
	// other objects.
	IEnumerable<string> music = Host.Find<AudioSource>().Where( _s => _s.gameObject == audio.gameObject )
		.Select( _s => ( _s.clip ? _s.clip.name : "-" ) + " " + _s.volume.ToString( "F2" ) );
	// An asteroid that has been destroyed converts to false, so the line prints "removed" instead
	// of a position.
	Console.WriteLine( "t={0:F1} asteroid {1}; player 1 {2}, player 2 {3}; music {4}; text \"{5}\" alpha {6}",
		Time.time, asteroid ? asteroid.transform.position.ToString() : "removed", Control( 1 ), Control( 2 ),
		string.Join( " / ", music ), displayer.text.text, displayer.text.alpha );
}

// Destroys each root object that DontDestroyOnLoad did not keep. The names printed next come from
// the objects still active after the load.
SceneManager.LoadScene( "Next" );
Console.WriteLine( "After LoadScene: " + string.Join( ", ", Host.Find<Transform>().Select( _t => _t.gameObject.name ) ) );
