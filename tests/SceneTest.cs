using UnityEngine;
using Xunit;

// The stand-in's scene, clock and keyboard are static: one test at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Each test starts from a fresh scene.
/// </summary>
public abstract class SceneTest {

	protected SceneTest() { Host.Reset(); }

	protected static void Frames( int _count, float _seconds = 0.1f ) {
		for( int i = 0; i < _count; i++ ) Host.Frame( _seconds );
	}
}
