/*
 * Shows the story image, game-over image and end-game question. Showing a story note latches
 * player input through GameOver, and a left click hides the story image and resumes input.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiManager : MonoBehaviour {
    public Image StoryImage;
    public Image GameOverImage;
    public GameObject EndGameQuestionGo;
    private PlayerController playerController;

    public void DisplayStoryNode(Sprite storyNode) {
        StoryImage.sprite = storyNode;
        StoryImage.color = new Color(1, 1, 1, 1);
        playerController.GameOver();
    }

    public void DisplayGameOverImage() {
        GameOverImage.gameObject.SetActive(true);
    }

    public void DisplayEndGameQuestion() {
        EndGameQuestionGo.SetActive(true);
    }

    // Start is called before the first frame update
    void Start() {
        // The story image is hidden by zero alpha rather than by deactivation.
        StoryImage.color = new Color(0, 0, 0, 0);
        GameOverImage.gameObject.SetActive(false);
        EndGameQuestionGo.SetActive(false);
        playerController = FindObjectOfType<PlayerController>();

    }

    // Update is called once per frame
    void Update() {
        // This runs on every left click, even with no note shown, and it also clears a latch set
        // by a real game over.
        if (Input.GetMouseButtonDown(0)) {
            StoryImage.color = new Color(0, 0, 0, 0);
            playerController.ResumeGame();
        }
    }
}
