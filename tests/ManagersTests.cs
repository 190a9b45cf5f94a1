/*
 * Checks the controls and audio managers by pressing keys, playing frames and reading the
 * AudioSources that the manager creates. xUnit makes a new class instance for each test, so the
 * constructor gives each audio test a fresh manager with two sound sources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ControlsManagerTests : SceneTest {

	[Fact]
	public void ControlIsHeldPerPlayerAndDownOnlyInTheFirstFrame() {
		// Player 1 has two bindings. Space, on its second binding, is expected to count for player
		// 1 too.
		Host.Make<ControlsManager>( "Controls", _m => _m.controls = new List<ControlsManager.Control> {
			new ControlsManager.Control { player = 1, keys = new[] { KeyCode.A, KeyCode.D } },
			new ControlsManager.Control { player = 2, keys = new[] { KeyCode.LeftArrow } },
			new ControlsManager.Control { player = 1, keys = new[] { KeyCode.Space } },
		} );
		Host.Press( KeyCode.Space );
		// Pressing before Frame puts Space in this frame's key-down set. The next Frame empties
		// that set, so GetControlDown turns false while the key is still held.
		Host.Frame( 0.1f );
		Assert.True( ControlsManager.GetControl( 1 ) );
		Assert.True( ControlsManager.GetControlDown( 1 ) );
		Assert.False( ControlsManager.GetControl( 2 ) );
		Host.Frame( 0.1f );
		Assert.True( ControlsManager.GetControl( 1 ) );
		Assert.False( ControlsManager.GetControlDown( 1 ) );
		Host.Release( KeyCode.Space );
		Host.Frame( 0.1f );
		Assert.False( ControlsManager.GetControl( 1 ) );
	}
}

public class AudioManagerTests : SceneTest {

	AudioManager mManager;

	public AudioManagerTests() { mManager = Host.Make<AudioManager>( "Audio", _m => _m.soundSourceCount = 2 ); }

	static AudioClip Clip( string _name, int _samples ) { return AudioClip.Create( _name, _samples, 1, 44100, false ); }

	/// <summary>
	/// The music source that is not MusicSource.
	/// </summary>
	AudioSource OtherMusicSource() {
		// Single throws unless exactly one other AudioSource sits on the manager's object, so the
		// manager must keep two music sources.
		return Host.Find<AudioSource>().Single( _s => _s.gameObject == mManager.gameObject && _s != mManager.MusicSource );
	}

	[Fact]
	public void SoundPlaysOnAnIdleSourceAndIsDroppedWhenEveryOneIsBusy() {
		// Volume example: master 0.5 × sound 0.8 × the clip's 0.5 gives 0.2. The next sound passes
		// no scale and gets 0.4, so its default scale acts as 1.
		mManager.ChangeMasterVolume( 0.5f );
		mManager.ChangeSoundVolume( 0.8f );
		mManager.PlaySound( Clip( "long", 44100 ), 0.5f );
		mManager.PlaySound( Clip( "short", 4410 ) );
		List<AudioSource> sources = Host.Find<AudioSource>().Where( _s => _s.gameObject != mManager.gameObject ).ToList();
		Assert.Equal( 0.2f, sources[0].volume, 4 );
		Assert.Equal( 0.4f, sources[1].volume, 4 );

		// Output is captured so the test can read the warning that Debug.LogWarning writes to
		// Console.
		var console = new StringWriter();
		Console.SetOut( console );
		mManager.PlaySound( Clip( "dropped", 100 ) );
		Assert.Contains( "Unable to play sound", console.ToString() );
		Assert.Equal( new[] { "long", "short" }, sources.Select( _s => _s.clip.name ) );

		// After 0.2 s the 4410-sample clip, 0.1 s at 44100 Hz, has passed its end and stopped,
		// while the 1 s clip still plays. The next sound therefore takes the freed second source.
		Host.Frame( 0.2f );
		mManager.PlaySound( Clip( "again", 100 ) );
		Assert.Equal( new[] { "long", "again" }, sources.Select( _s => _s.clip.name ) );
	}

	[Fact]
	public void MusicLoopsAtMasterTimesMusicTimesItsVolumeUntilStopped() {
		mManager.ChangeMasterVolume( 0.5f );
		mManager.ChangeMusicVolume( 0.8f );
		mManager.PlayMusic( Clip( "theme", 44100 ), 0.5f );
		Frames( 15 );
		Assert.True( mManager.IsMusicPlaying() );
		Assert.Equal( 0.2f, mManager.MusicSource.volume, 4 );
		mManager.StopMusic();
		Assert.False( mManager.IsMusicPlaying() );
	}

	[Fact]
	public void CrossFadeEndsWithTheNewClipOnSourceZeroAtFullGain() {
		mManager.PlayMusic( Clip( "first", 100000 ) );
		AudioSource first = mManager.MusicSource;
		first.timeSamples = 90000;
		mManager.CrossFadeMusic( Clip( "second", 40000 ), 1f );
		AudioSource second = OtherMusicSource();
		Assert.Equal( 10000, second.timeSamples );
		Frames( 13 );
		// After a cross-fade, MusicSource points at the source that faded in, and the next
		// cross-fade returns to the first source, so the two sources take turns.
		Assert.Same( second, mManager.MusicSource );
		Assert.Equal( "second", second.clip.name );
		Assert.Equal( 1f, second.volume, 4 );
		Assert.Equal( 0f, first.volume, 4 );

		mManager.CrossFadeMusic( Clip( "third", 40000 ), 1f, 0.5f );
		Frames( 13 );
		Assert.Same( first, mManager.MusicSource );
		Assert.Equal( "third", first.clip.name );
		Assert.Equal( 0.5f, first.volume, 4 );
		Assert.Equal( 0f, second.volume, 4 );
	}

	[Fact]
	public void MusicVolumeAndPitchReachTheirTargetsOverTimeOrAtOnce() {
		mManager.PlayMusic( Clip( "theme", 44100 ) );
		mManager.ChangeMusicVolume( 0.8f );
		// A change with a duration leaves MusicVolume at 0.8 right away and moves it over later
		// frames. A change without one, as below, applies at once.
		mManager.ChangeMusicVolume( 0.4f, 1f );
		mManager.ChangeMusicPitch( 2f, 1f );
		Assert.Equal( 0.8f, mManager.MusicVolume );
		Frames( 5 );
		Assert.InRange( mManager.MusicSource.pitch, 1.1f, 1.9f );
		Assert.InRange( mManager.MusicVolume, 0.45f, 0.75f );
		Frames( 8 );
		Assert.Equal( 0.4f, mManager.MusicSource.volume, 4 );
		Assert.Equal( 2f, mManager.MusicSource.pitch );

		mManager.ChangeMusicVolume( 0.7f );
		mManager.ChangeMusicPitch( 0.5f );
		Assert.Equal( 0.7f, mManager.MusicVolume );
		Assert.Equal( 0.5f, mManager.MusicSource.pitch );
	}
}
