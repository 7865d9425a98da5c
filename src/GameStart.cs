using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Start screen. The button loads the scene with build index 1.
/// </summary>
public class GameStart : MonoBehaviour {
    public void OnStartButtonClicked() {
        SceneManager.LoadScene(1);
    }
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
