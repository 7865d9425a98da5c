/*
 * Ends the game on each physics step that a PlayerController stays inside this trigger, unless
 * that player is invisible.
 */
using UnityEngine;

public class CameraRoom : MonoBehaviour {
    private GameManager gameManager;

    // Start is called before the first frame update
    void Start() {
        gameManager = FindObjectOfType<GameManager>();
    }

    private void OnTriggerStay2D(Collider2D other) {
        var playerController = other.GetComponent<PlayerController>();
        if (playerController == null) return;
        // InvisFlag is true only while InvisCor runs, so invisibility is the one way through.
        if (playerController.InvisFlag) return;

        gameManager.GameOver();
    }
}
