/*
 * Draws the ControlsManager inspector as a reorderable list built from the serialized "controls"
 * array. OnEnable builds the list once and sets three callbacks: a header label, an element drawer
 * that puts the player field on the left and a key count with one row per key on the right, and a
 * height callback that must match the drawer's row count. OnInspectorGUI pulls current values,
 * lets the list lay itself out, then writes edits back.
 */
using UnityEngine;
using UnityEditor;



[CustomEditor(typeof(ControlsManager))]
[CanEditMultipleObjects]
public class ControlsManagerEditor : Editor {
	
	
	// Class vars
	
	private MoverSimple targetObject;
	private SerializedProperty sp_controls;
	private UnityEditorInternal.ReorderableList list_controls;
	
	
	
	// Functions
	
	void OnEnable()
	{
		sp_controls = serializedObject.FindProperty("controls");
		list_controls = new UnityEditorInternal.ReorderableList(serializedObject, sp_controls, true, true, true, true);
		
		
		
		
		list_controls.drawHeaderCallback = (Rect _rect) => {
			EditorGUI.LabelField(_rect, "Controls");
		};
		
		
		list_controls.drawElementCallback = (Rect _rect, int _index, bool _active, bool _focused) => {
			SerializedProperty it = sp_controls.GetArrayElementAtIndex(_index);
			SerializedProperty player = it.FindPropertyRelative("player");
			SerializedProperty keys = it.FindPropertyRelative("keys");
			float x = _rect.x;
			float y = _rect.y;
			float w = EditorGUIUtility.fieldWidth;
			float h = EditorGUIUtility.singleLineHeight;
			EditorGUI.PropertyField(new Rect(x, y, w, h), player, GUIContent.none);
			x = x + w + 2;
			// The keys column fills the rest of the row after the player field and a 2-pixel gap.
			w = _rect.x + _rect.width - x;
			// Typing a new count resizes the keys array directly, and the loop below draws one row
			// per entry.
			keys.arraySize = EditorGUI.IntField(new Rect(x, y, w, h), new GUIContent("Keys"), keys.arraySize);
			for(int i = 0; i < keys.arraySize; i++)
			{
				y = y + EditorGUIUtility.singleLineHeight;
				EditorGUI.PropertyField(new Rect(x, y, w, h), keys.GetArrayElementAtIndex(i), GUIContent.none);
			}
		};
		
		
		list_controls.elementHeightCallback = (int _index) => {
			SerializedProperty it = sp_controls.GetArrayElementAtIndex(_index);
			SerializedProperty keys = it.FindPropertyRelative("keys");
			// One row for player and count plus one per key, so 2 keys give 3 rows plus spacing;
			// this must track the y steps in the element drawer.
			return (keys.arraySize + 1) * EditorGUIUtility.singleLineHeight + EditorGUIUtility.standardVerticalSpacing;
		};
		
		
	}
	
	
	
	public override void OnInspectorGUI()
	{
		serializedObject.Update();
		EditorGUILayout.Space();
		list_controls.DoLayoutList();
		serializedObject.ApplyModifiedProperties();
	}
	
}
