/*
 * Holds two end-of-game choices whose result objects are hidden in Start. Each click handler
 * reveals only its own result and hides neither.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverMenu : MonoBehaviour {
    public GameObject saveTheWorldGo;
    public GameObject fckTheWorldGo;

    // Start is called before the first frame update
    void Start() {
        saveTheWorldGo.SetActive(false);
        fckTheWorldGo.SetActive(false);
    }

    public void ClickedSaveTheWorld() {
        saveTheWorldGo.SetActive(true);
    }

    public void ClickedFckTheWorld() {
        fckTheWorldGo.SetActive(true);
    }
}
