using UnityEngine;

/// <summary>
/// Moves the camera onto the player each frame, but only while PlayerController.CamFollowLatch is
/// set.
/// </summary>
public class CameraManager : MonoBehaviour {
    private PlayerController playerController;

    // Start is called before the first frame update
    void Start() {
        playerController = FindObjectOfType<PlayerController>();
    }

    // Update is called once per frame
    void Update() {
        // The latch is cleared while the player is inside a "CamBlocker" trigger, so the camera
        // holds still there.
        if (playerController.CamFollowLatch) {
            var pos = playerController.transform.position;
            pos.z = -15;
            pos.y = pos.y + 2;
            transform.position = pos;
        }
    }
}
