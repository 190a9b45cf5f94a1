/*
 * Destroys its game object once it drifts below the camera's view or past its left or right edge,
 * doing nothing while no camera is set.
 */
using UnityEngine;

[RequireComponent(typeof(MoverSimple))]
public class AsteroidController : MonoBehaviour {
    public Camera camera;
	void Update () {
        if (camera) {
            // Bottom limit is a full view height below the camera centre; side limits are half the
            // view width, aspect times orthographic size.
            if (this.transform.position.y < camera.transform.position.y - camera.orthographicSize * 2f
                || this.transform.position.x > camera.transform.position.x + camera.aspect * camera.orthographicSize
                || this.transform.position.x < camera.transform.position.x - camera.aspect * camera.orthographicSize) {

                GameObject.Destroy(this.gameObject);
            }
        }
	}
}
