/*
 * An enemy that ends the game when the player touches it and can be knocked down while the mouse
 * is over it. Hovering makes it the player's CurrentEnemy. A knockdown deactivates it and shows
 * DespairGo in its place.
 */
using UnityEngine;

public class Enemy : Interactable {
    private GameManager gameManager;
    private bool Elliminated;
    private PlayerController playerController;
    public GameObject DespairGo;

    private void Start() {
        gameManager = FindObjectOfType<GameManager>();
        playerController = FindObjectOfType<PlayerController>();
        DespairGo.SetActive(false);
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        // A knocked-down enemy never triggers game over, even if a trigger event still arrives.
        if (Elliminated) return;
        if (collision.gameObject.GetComponent<PlayerController>() != null) {
            gameManager.GameOver();
        }
    }

    public void Elliminate() {
        Elliminated = true;
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        DespairGo.SetActive(true);
        gameObject.SetActive(false);
    }

    protected override void OnMouseEnter() {
        Debug.Log("MouseEnterOn Enemy!");
        base.OnMouseEnter();
        playerController.CurrentEnemy = this;
    }
    protected override void OnMouseExit() {
        base.OnMouseExit();
        // This clears the target whether or not it still points at this enemy.
        playerController.CurrentEnemy = null;
    }
}
