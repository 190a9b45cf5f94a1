// Stand-in for the Unity editor, which is not on these machines: just enough of the inspector for the
// scripts' editors to run. Nothing is drawn on a screen; each label and field goes as a line of text
// into Host.Drawn, and properties read and write the target's public fields straight through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEditor {

	public class CustomEditor : Attribute {
		public Type inspectedType;
		public CustomEditor( Type _inspectedType ) { inspectedType = _inspectedType; }
	}

	public class CanEditMultipleObjects : Attribute { }

	public class Editor : UnityEngine.Object {
		public UnityEngine.Object target { get; private set; }
		public SerializedObject serializedObject { get; private set; }

		public virtual void OnInspectorGUI() { }

		/// <summary>
		/// Makes the editor marked [CustomEditor] for the target's type and calls its OnEnable.
		/// </summary>
		public static Editor CreateEditor( UnityEngine.Object _target ) {
			Type type = _target.GetType().Assembly.GetTypes()
				.First( _t => _t.GetCustomAttribute<CustomEditor>()?.inspectedType == _target.GetType() );
			var editor = (Editor)Activator.CreateInstance( type );
			editor.target = _target;
			editor.serializedObject = new SerializedObject( _target );
			Host.Call( editor, "OnEnable" );
			return editor;
		}
	}

	public class SerializedObject {
		object mTarget;

		public SerializedObject( object _target ) { mTarget = _target; }

		public SerializedProperty FindProperty( string _name ) {
			FieldInfo field = mTarget.GetType().GetField( _name );
			return new SerializedProperty( _name, field.FieldType, () => field.GetValue( mTarget ), _v => field.SetValue( mTarget, _v ) );
		}

		public void Update() { }
		public bool ApplyModifiedProperties() { return false; }
	}

	/// <summary>
	/// A field reached through getters and setters, so that a write inside a struct held in a list is
	/// written back into the list.
	/// </summary>
	public class SerializedProperty {
		internal string mName;
		Type mType;
		Func<object> mGet;
		Action<object> mSet;

		internal SerializedProperty( string _name, Type _type, Func<object> _get, Action<object> _set ) {
			mName = _name;
			mType = _type;
			mGet = _get;
			mSet = _set;
		}

		Type ElementType { get { return mType.IsArray ? mType.GetElementType() : mType.GetGenericArguments()[0]; } }

		internal string Value { get { object value = mGet(); return value is IList list ? list.Count + " items" : Convert.ToString( value ); } }

		public SerializedProperty GetArrayElementAtIndex( int _index ) {
			return new SerializedProperty( mName + "[" + _index + "]", ElementType, () => ( (IList)mGet() )[_index], _v => ( (IList)mGet() )[_index] = _v );
		}

		public SerializedProperty FindPropertyRelative( string _name ) {
			FieldInfo field = mType.GetField( _name );
			return new SerializedProperty( _name, field.FieldType, () => field.GetValue( mGet() ), _v => {
				object box = mGet();
				field.SetValue( box, _v );
				mSet( box );
			} );
		}

		/// <summary>
		/// Setting it adds default entries at the end, or drops entries from the end.
		/// </summary>
		public int arraySize {
			get { return ( (IList)mGet() )?.Count ?? 0; }
			set {
				IList list = (IList)mGet() ?? Array.CreateInstance( ElementType, 0 );
				if( mType.IsArray ) {
					Array array = Array.CreateInstance( ElementType, value );
					Array.Copy( (Array)list, array, System.Math.Min( value, list.Count ) );
					mSet( array );
					return;
				}
				while( list.Count > value ) list.RemoveAt( list.Count - 1 );
				while( list.Count < value ) list.Add( ElementType.IsValueType ? Activator.CreateInstance( ElementType ) : null );
			}
		}
	}

	public static class EditorGUIUtility {
		public static float fieldWidth = 50f;
		public static float singleLineHeight = 18f;
		public static float standardVerticalSpacing = 2f;
	}

	public static class EditorGUI {
		static Stack<bool> sDisabled = new Stack<bool>();

		internal static void Draw( string _line, Rect? _rect ) {
			Host.Drawn.Add( _line + ( _rect.HasValue ? " at " + _rect : "" ) + ( sDisabled.Contains( true ) ? " disabled" : "" ) );
		}

		public static void LabelField( Rect _rect, string _label ) { Draw( "Label " + _label, _rect ); }

		public static void PropertyField( Rect _rect, SerializedProperty _property, GUIContent _label ) {
			Draw( "Field " + ( _label.text == "" ? _property.mName : _label.text ) + " = " + _property.Value, _rect );
		}

		/// <summary>
		/// Returns the number that the host typed into this field, else _value.
		/// </summary>
		public static int IntField( Rect _rect, GUIContent _label, int _value ) {
			int line = Host.Drawn.Count;
			Draw( "IntField " + _label.text + " = " + _value, _rect );
			if( Host.sTyped.Remove( line, out int typed ) ) return typed;
			return _value;
		}

		public static void BeginDisabledGroup( bool _disabled ) { sDisabled.Push( _disabled ); }
		public static void EndDisabledGroup() { sDisabled.Pop(); }
	}

	public static class EditorGUILayout {
		public static void Space() { }
		public static void PropertyField( SerializedProperty _property ) { EditorGUI.Draw( "Field " + _property.mName + " = " + _property.Value, null ); }
	}
}

namespace UnityEditorInternal {
	/// <summary>
	/// Lays out the header, then each element in a rect as tall as elementHeightCallback says.
	/// </summary>
	public class ReorderableList {
		UnityEditor.SerializedProperty mElements;
		public Action<Rect> drawHeaderCallback;
		public Action<Rect, int, bool, bool> drawElementCallback;
		public Func<int, float> elementHeightCallback;

		public ReorderableList( UnityEditor.SerializedObject _serializedObject, UnityEditor.SerializedProperty _elements, bool _draggable, bool _displayHeader, bool _addButton, bool _removeButton ) {
			mElements = _elements;
		}

		public void DoLayoutList() {
			const float width = 300f;
			float y = UnityEditor.EditorGUIUtility.singleLineHeight;
			drawHeaderCallback( new Rect( 0f, 0f, width, y ) );
			for( int i = 0; i < mElements.arraySize; i++ ) {
				float height = elementHeightCallback( i );
				drawElementCallback( new Rect( 0f, y, width, height ), i, false, false );
				y += height;
			}
		}
	}
}
