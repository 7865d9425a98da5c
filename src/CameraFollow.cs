using UnityEngine;

/// <summary>
/// Keeps the camera at a fixed offset from the target: 1.92 units above it and 15 units back on z.
/// </summary>
public class CameraFollow : MonoBehaviour {

    public Transform target;

    // Start is called before the first frame update
    void Start() {

    }

    void FixedUpdate() {
        // z = -15 puts the camera in front of the 2D scene at z = 0.
        transform.position = target.position + new Vector3(0, 1.92f, -15);
    }
}
