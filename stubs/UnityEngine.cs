// Stand-in for the Unity engine, which is not on these machines: a plain host that lets the scripts
// run. It holds only the types and members that the scripts call, and Host, through which a program
// plays the engine's part (frames, keys, a fresh scene). No rendering, physics, scene files or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool mbDestroyed;

		static bool IsNull( Object _obj ) { return ReferenceEquals( _obj, null ) || _obj.mbDestroyed; }
		public static bool operator ==( Object _a, Object _b ) { return IsNull( _a ) ? IsNull( _b ) : ReferenceEquals( _a, _b ); }
		public static bool operator !=( Object _a, Object _b ) { return !( _a == _b ); }
		public static implicit operator bool( Object _obj ) { return !IsNull( _obj ); }
		public override bool Equals( object _obj ) { return base.Equals( _obj ); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destroys at once: a GameObject with its children and components, a component off its object.
		/// </summary>
		public static void Destroy( Object _obj ) {
			if( IsNull( _obj ) ) return;
			_obj.mbDestroyed = true;
			if( _obj is GameObject go ) {
				Host.sObjects.Remove( go );
				go.transform.SetParent( null );
				foreach( Transform child in go.transform.mChildren.ToArray() ) Destroy( child.gameObject );
				foreach( Component component in go.mComponents.ToArray() ) Destroy( component );
			} else if( _obj is Component component ) {
				component.gameObject.mComponents.Remove( component );
				Host.sCoroutines.RemoveAll( _c => _c.mOwner == component );
			}
		}

		public static void DontDestroyOnLoad( Object _obj ) {
			Host.sKept.Add( _obj as GameObject ?? ( (Component)_obj ).gameObject );
		}
	}

	public class GameObject : Object {
		internal List<Component> mComponents = new List<Component>();
		internal bool mbActive = true;
		public Transform transform;

		public GameObject( string _name ) {
			name = _name;
			transform = AddComponent<Transform>();
			Host.sObjects.Add( this );
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }

		Component AddComponent( Type _type ) {
			foreach( RequireComponent required in _type.GetCustomAttributes<RequireComponent>( true ) )
				if( !mComponents.Any( required.type.IsInstanceOfType ) ) AddComponent( required.type );
			var component = (Component)Activator.CreateInstance( _type );
			component.gameObject = this;
			mComponents.Add( component );
			if( mbActive ) component.Wake();
			return component;
		}

		public T GetComponent<T>() { return mComponents.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Activating calls Awake on each component that has not had it yet.
		/// </summary>
		public void SetActive( bool _active ) {
			mbActive = _active;
			if( _active ) foreach( Component component in mComponents.ToArray() ) component.Wake();
		}
	}

	public class Component : Object {
		bool mbAwake;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		internal void Wake() {
			if( mbAwake ) return;
			mbAwake = true;
			Host.Call( this, "Awake" );
		}
	}

	public class Transform : Component {
		public Vector3 position;
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		public void SetParent( Transform _parent ) {
			mParent?.mChildren.Remove( this );
			mParent = _parent;
			_parent?.mChildren.Add( this );
		}
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// Runs the routine at once up to its first yield; the host resumes it when its wait is over.
		/// </summary>
		public Coroutine StartCoroutine( IEnumerator _routine ) {
			var coroutine = new Coroutine { mOwner = this, mRoutine = _routine };
			Host.sCoroutines.Add( coroutine );
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine( Coroutine _routine ) { Host.sCoroutines.Remove( _routine ); }
		public void StopAllCoroutines() { Host.sCoroutines.RemoveAll( _c => _c.mOwner == this ); }
	}

	public class Coroutine {
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal float mfWakeTime;

		internal void Step() {
			if( !mRoutine.MoveNext() ) Host.sCoroutines.Remove( this );
			else if( mRoutine.Current is WaitForSeconds wait ) mfWakeTime = Time.time + wait.mfSeconds;
		}
	}

	public class WaitForSeconds {
		internal float mfSeconds;
		public WaitForSeconds( float _seconds ) { mfSeconds = _seconds; }
	}

	/// <summary>
	/// The host's side of the engine: a program calls these where the engine would.
	/// </summary>
	public static class Host {
		internal static List<GameObject> sObjects = new List<GameObject>();
		internal static HashSet<GameObject> sKept = new HashSet<GameObject>();
		internal static List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static HashSet<KeyCode> sHeld = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> sPressed = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> sDown = new HashSet<KeyCode>();
		internal static Dictionary<int, int> sTyped = new Dictionary<int, int>();

		/// <summary>
		/// Each label and field that the editor GUI draws, one line each, in order.
		/// </summary>
		public static List<string> Drawn = new List<string>();

		/// <summary>
		/// Plays one frame: Update on each active behaviour, then the coroutines whose wait is over,
		/// then the playing audio sources move on.
		/// </summary>
		public static void Frame( float _seconds ) {
			Time.deltaTime = _seconds;
			Time.time += _seconds;
			sDown = sPressed;
			sPressed = new HashSet<KeyCode>();
			foreach( MonoBehaviour behaviour in Find<MonoBehaviour>() )
				if( behaviour ) Call( behaviour, "Update" );
			foreach( Coroutine coroutine in sCoroutines.ToArray() )
				if( sCoroutines.Contains( coroutine ) && coroutine.mfWakeTime <= Time.time ) coroutine.Step();
			foreach( AudioSource source in Find<AudioSource>() ) source.Advance( _seconds );
		}

		/// <summary>
		/// Makes an object as a scene file does: inactive, its component's fields set, then active, so
		/// that Awake sees them.
		/// </summary>
		public static T Make<T>( string _name, Action<T> _setup = null ) where T : Component {
			var go = new GameObject( _name );
			go.SetActive( false );
			T component = go.AddComponent<T>();
			_setup?.Invoke( component );
			go.SetActive( true );
			return component;
		}

		public static void Press( KeyCode _key ) { sHeld.Add( _key ); sPressed.Add( _key ); }
		public static void Release( KeyCode _key ) { sHeld.Remove( _key ); }

		/// <summary>
		/// The int field drawn as line _line of Drawn returns _value on the next pass, as a user's edit.
		/// </summary>
		public static void Type( int _line, int _value ) { sTyped[_line] = _value; }

		/// <summary>
		/// Starts a fresh scene: every object destroyed, the clock at 0, no key held.
		/// </summary>
		public static void Reset() {
			foreach( GameObject go in sObjects.ToArray() ) Object.Destroy( go );
			sKept.Clear();
			sCoroutines.Clear();
			sHeld.Clear();
			sPressed.Clear();
			sDown.Clear();
			Drawn.Clear();
			Time.time = 0f;
		}

		/// <summary>
		/// Every component of type T on an active object, for the host to read.
		/// </summary>
		public static List<T> Find<T>() { return sObjects.Where( _o => _o.mbActive ).SelectMany( _o => _o.mComponents.OfType<T>() ).ToList(); }

		internal static void Call( object _target, string _method ) {
			_target.GetType().GetMethod( _method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null )?.Invoke( _target, null );
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { None, Space, A, D, S, W, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input {
		public static bool GetKey( KeyCode _key ) { return Host.sHeld.Contains( _key ); }
		/// <summary>True only in the first frame after the key was pressed.</summary>
		public static bool GetKeyDown( KeyCode _key ) { return Host.sDown.Contains( _key ); }
	}

	public static class Debug {
		public static void LogWarning( object _message ) { Console.WriteLine( "Warning: " + _message ); }
	}

	public static class Random {
		static System.Random sRandom = new System.Random();
		public static float value { get { return (float)sRandom.NextDouble(); } }
	}

	public static class Mathf {
		public const float PI = MathF.PI;
		public static float Pow( float _f, float _p ) { return MathF.Pow( _f, _p ); }
		public static float Lerp( float _a, float _b, float _t ) { return _a + ( _b - _a ) * System.Math.Clamp( _t, 0f, 1f ); }
		public static float Atan( float _f ) { return MathF.Atan( _f ); }
		public static float Sin( float _f ) { return MathF.Sin( _f ); }
		public static float Cos( float _f ) { return MathF.Cos( _f ); }
		public static int RoundToInt( float _f ) { return (int)MathF.Round( _f ); }
		/// <summary>1 for zero and above, -1 below.</summary>
		public static float Sign( float _f ) { return _f >= 0f ? 1f : -1f; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2( float _x, float _y ) { x = _x; y = _y; }
		public float magnitude { get { return MathF.Sqrt( x * x + y * y ); } }
		public Vector2 normalized { get { float m = magnitude; return m > 0f ? new Vector2( x / m, y / m ) : this; } }
		public static Vector2 operator *( Vector2 _v, float _f ) { return new Vector2( _v.x * _f, _v.y * _f ); }
		public static implicit operator Vector3( Vector2 _v ) { return new Vector3( _v.x, _v.y, 0f ); }
		public override string ToString() { return string.Format( "({0:F2}, {1:F2})", x, y ); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3( float _x, float _y, float _z ) { x = _x; y = _y; z = _z; }
		public static Vector3 operator +( Vector3 _a, Vector3 _b ) { return new Vector3( _a.x + _b.x, _a.y + _b.y, _a.z + _b.z ); }
		public override string ToString() { return string.Format( "({0:F2}, {1:F2}, {2:F2})", x, y, z ); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect( float _x, float _y, float _width, float _height ) { x = _x; y = _y; width = _width; height = _height; }
		public override string ToString() { return string.Format( "({0}, {1}, {2}, {3})", x, y, width, height ); }
	}

	public class GUIContent {
		public static readonly GUIContent none = new GUIContent( "" );
		public string text;
		public GUIContent( string _text ) { text = _text; }
	}

	public class Camera : Component {
		public float orthographicSize = 5f;
		public float aspect = 1f;
	}

	public class AudioClip : Object {
		public int samples { get; private set; }
		public int frequency { get; private set; }

		public static AudioClip Create( string _name, int _lengthSamples, int _channels, int _frequency, bool _stream ) {
			return new AudioClip { name = _name, samples = _lengthSamples, frequency = _frequency };
		}
	}

	/// <summary>
	/// Plays nothing aloud: the host moves its position on by frequency × pitch each second.
	/// </summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		double mdPosition;

		public bool isPlaying { get; private set; }
		public int timeSamples { get { return (int)mdPosition; } set { mdPosition = value; } }

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; mdPosition = 0; }

		internal void Advance( float _seconds ) {
			if( !isPlaying ) return;
			mdPosition += clip.frequency * pitch * _seconds;
			if( mdPosition < clip.samples ) return;
			if( loop ) mdPosition %= clip.samples;
			else Stop();
		}
	}

	public class AddComponentMenu : Attribute { public AddComponentMenu( string _menu, int _order = 0 ) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute( string _tooltip ) { } }
	public class RangeAttribute : Attribute { public RangeAttribute( float _min, float _max ) { } }

	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent( Type _type ) { type = _type; }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
		/// <summary>The alpha and the fade time of the last CrossFadeAlpha, for the host to read.</summary>
		public float alpha = 1f, fadeDuration;

		public void CrossFadeAlpha( float _alpha, float _duration, bool _ignoreTimeScale ) {
			alpha = _alpha;
			fadeDuration = _duration;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// Destroys every root object that DontDestroyOnLoad did not keep.
		/// </summary>
		public static void LoadScene( string _name ) {
			foreach( GameObject go in Host.sObjects.ToArray() )
				if( go.transform.mParent == null && !Host.sKept.Contains( go ) ) Object.Destroy( go );
		}
	}
}
