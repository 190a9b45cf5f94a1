using UnityEngine;

/// <summary>
/// Moves its object each frame at speed, along an angle in degrees or along a direction.
/// </summary>
public class MoverSimple : MonoBehaviour {

	public enum EMovementType {
		angle,
		direction,
	}

	public EMovementType movementType = EMovementType.angle;
	public float angle = 0f;
	public Vector2 direction;
	public float speed = 0f;

	void Update () {
		Vector2 heading = ( movementType == EMovementType.angle ) ? Utils.Math.AngleToVector( angle ) : direction.normalized;
		this.transform.position += heading * speed * Time.deltaTime;
	}

}
