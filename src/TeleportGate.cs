/*
 * Moves anything entering this trigger to the paired gate's position plus that gate's offset.
 */
using UnityEngine;

public class TeleportGate : MonoBehaviour {

    public TeleportGate TeleportCouple;
    public Vector3 TransformOffset;

    private void OnTriggerEnter2D(Collider2D collision) {
        collision.gameObject.transform.position = TeleportCouple.transform.position + TeleportCouple.TransformOffset;
    }
}
