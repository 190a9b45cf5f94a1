/*
 * Draws the MoverSimple inspector so that only the field matching the chosen movement type is
 * editable. OnEnable caches the target and the four serialized properties, and OnInspectorGUI
 * shows the type, then angle and direction with the unused one greyed out, then speed.
 */
using UnityEngine;
using UnityEditor;



[CustomEditor(typeof(MoverSimple))]
[CanEditMultipleObjects]
public class MoverSimpleEditor : Editor {
	
	
	// Class vars
	
	private MoverSimple targetObject;
	private SerializedProperty sp_movementType;
	private SerializedProperty sp_angle;
	private SerializedProperty sp_direction;
	private SerializedProperty sp_speed;
	
	
	
	// Functions
	
	void OnEnable()
	{
		targetObject = (MoverSimple)target;
		sp_movementType = serializedObject.FindProperty("movementType");
		sp_angle = serializedObject.FindProperty("angle");
		sp_direction = serializedObject.FindProperty("direction");
		sp_speed = serializedObject.FindProperty("speed");
	}
	
	
	
	public override void OnInspectorGUI()
	{
		serializedObject.Update();
		
		EditorGUILayout.PropertyField( sp_movementType );
		// The branch reads the first target's field, not the serialized property, so it follows
		// that object's stored movement type.
		switch( targetObject.movementType ) {
			case MoverSimple.EMovementType.angle:
				EditorGUILayout.PropertyField( sp_angle );
				// The unused field stays visible so its value can be read, but it cannot be
				// edited.
				EditorGUI.BeginDisabledGroup( true );
				EditorGUILayout.PropertyField( sp_direction );
				EditorGUI.EndDisabledGroup();
				break;
			case MoverSimple.EMovementType.direction:
				EditorGUI.BeginDisabledGroup( true );
				EditorGUILayout.PropertyField( sp_angle );
				EditorGUI.EndDisabledGroup();
				EditorGUILayout.PropertyField( sp_direction );
				break;
		}
		// Speed is shown whatever the movement type.
		EditorGUILayout.PropertyField( sp_speed );
		
		serializedObject.ApplyModifiedProperties();
		
	}
	
}
