/*
 * Holds game-wide state. Game over shows the UI image and latches player input, and the latch
 * makes it happen once. Gate messages are relayed to the gates found at start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameManager : MonoBehaviour {
    private UiManager uiManager;

    List<Gate> gateList = new List<Gate>();
    private bool gameOverLatch = false;
    public List<GameObject> SoldierList;

    // Start is called before the first frame update
    void Start() {
        uiManager = FindObjectOfType<UiManager>();
        // Gates are collected once, so a gate created later never receives broadcasts.
        gateList = FindObjectsOfType<Gate>().ToList();
    }

    public void GameOver() {
        // Calls after the first are ignored, such as CameraRoom calling again on each physics
        // step.
        if (gameOverLatch) return;
        uiManager.DisplayGameOverImage();
        var playerController = FindObjectOfType<PlayerController>();
        playerController.GameOver();
        gameOverLatch = true;

    }

    public void GameEndSequence() {
        uiManager.DisplayEndGameQuestion();
    }

    public void BroadcastToAllGates(string messageTechName) {
        foreach (Gate gate in gateList) {
            gate.ListenGateBroadcast(messageTechName);
        }
    }
}
