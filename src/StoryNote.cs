/*
 * A readable note. A click goes through the player, so it is ignored while input is latched. It
 * then loads a sprite named after TechName from Resources and shows it through the UI, which
 * latches player input until the next left click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoryNote : Interactable {
    private Sprite storyNoteSprite;
    private UiManager uiManager;
    private PlayerController playerController;
    public string TechName;

    public override void Interact() {
        base.Interact();
        StartCoroutine(displayStoryNode());
    }

    IEnumerator displayStoryNode() {
        yield return new WaitForEndOfFrame();
        uiManager = FindObjectOfType<UiManager>();

        // The sprite is loaded again on each display.
        storyNoteSprite = Resources.Load<Sprite>("Images/StoryNodes/" + TechName);
        uiManager.DisplayStoryNode(storyNoteSprite);
    }

    protected override void OnMouseDown() {
        playerController.Interact(this);
    }

    // Start is called before the first frame update
    void Start() {
        DefaultCursorType = CursorTypeEnum.Read;
        playerController = FindObjectOfType<PlayerController>();
    }
}
