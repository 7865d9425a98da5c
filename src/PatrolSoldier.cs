/*
 * Shows the object and moves it right at 5 units per second from Start, then halts it once its x
 * is within 0.1 of the target point's x.
 */
using UnityEngine;

public class PatrolSoldier : MonoBehaviour {
    public Transform TargetPointTransform;

    public void moveToPosition() {
        gameObject.SetActive(true);
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
    }

    void Start() {
        gameObject.SetActive(false);
        moveToPosition();
    }

    // Update is called once per frame
    void Update() {
        float xDif = gameObject.transform.position.x - TargetPointTransform.position.x;
        // The soldier must start left of the target; from the right it moves away and never stops.
        if (Mathf.Abs(xDif) <= 0.1) gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
}
