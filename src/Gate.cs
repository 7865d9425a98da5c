/*
 * A barrier whose collider is active only if GateLockedState is set at start. It opens for good
 * when a broadcast name matches GateTechName, and nothing here re-enables it.
 */
using UnityEngine;

public class Gate : MonoBehaviour {
    private Collider2D gateCollider;
    public string GateTechName;
    public bool GateLockedState;
    // Start is called before the first frame update
    void Start() {
        gateCollider = GetComponent<Collider2D>();
        gateCollider.enabled = GateLockedState;
    }

    public void ListenGateBroadcast(string broadcastTechName) {
        if (GateTechName == broadcastTechName) {
            gateCollider.enabled = false;
        }
    }
}
