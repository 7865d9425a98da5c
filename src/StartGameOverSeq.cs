using UnityEngine;

/// <summary>
/// Shows the end-game canvas once the attached light source reaches 190.
/// </summary>
public class StartGameOverSeq : MonoBehaviour {
    LightSource lightSource;
    public GameObject EndGameCanvas;
    bool activationLatch = false;
    // Start is called before the first frame update
    void Start() {
        lightSource = GetComponent<LightSource>();
    }

    // Update is called once per frame
    void Update() {
        if (activationLatch) return;
        if (lightSource.CurrentResourceAmount >= 190) {
            EndGameCanvas.SetActive(true);
            // The latch keeps the canvas from being re-activated every frame.
            activationLatch = true;
        }
    }
}
