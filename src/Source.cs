/*
 * A store of one resource type that the player drains and refills through AddResourceAmount. That
 * method clamps the amount at zero, keeps IntensityRatio as current over default, and returns how
 * much really moved. Before each change it checks its send condition. The first time the condition
 * holds, it asks GameManager to broadcast EventTechName to all gates. Hovering makes it the
 * player's current source and swaps the cursor.
 */
using UnityEngine;

public class Source : Interactable {
    [HideInInspector]
    public float DefaultIntensity;
    [HideInInspector]
    public float CurrentIntensity;
    public ResourceTypeEnum ResourceType;
    public EventSendConditiion EventSendCondition;
    public string EventTechName;
    private bool broadcastSendLatch = false;
    public float DefaultResourceAmount;
    public float CurrentResourceAmount = 0;
    /// <summary>
    /// Subclasses read this after calling the base to scale their output. It has no upper clamp, so
    /// overfilling gives a ratio above 1.
    /// </summary>
    protected float IntensityRatio = 0;

    PlayerController playerController;
    private GameManager gameManager;

    // Start is called before the first frame update
    protected virtual void Start() {
        playerController = FindObjectOfType<PlayerController>();
        gameManager = FindObjectOfType<GameManager>();
    }


    public void ManageBroadcast() {
        // A source broadcasts at most once.
        if (broadcastSendLatch) return;

        switch (EventSendCondition) {
            case EventSendConditiion.Empty:
                Debug.Log("Current Resource AMount ==> " + CurrentResourceAmount + " DefaultResourceAmount ==> " + DefaultResourceAmount);
                // Empty means at or below 5% of the default, which is 5 for a default of 100.
                if (CurrentResourceAmount <= DefaultResourceAmount / 20) {
                    broadcastSendLatch = true;
                    gameManager.BroadcastToAllGates(EventTechName);
                }
                break;
            case EventSendConditiion.FullUp:
                // Full means at least 98% of the default, which is 98 of 100.
                if (CurrentResourceAmount >= DefaultResourceAmount - DefaultResourceAmount / 50) {
                    broadcastSendLatch = true;
                    gameManager.BroadcastToAllGates(EventTechName);
                }
                break;
            case EventSendConditiion.HalfUp:
                // Half means at least 48%, which is 50 − 2 = 48 of 100.
                if (CurrentResourceAmount >= DefaultResourceAmount / 2 - DefaultResourceAmount / 50) {
                    broadcastSendLatch = true;
                    gameManager.BroadcastToAllGates(EventTechName);
                }
                break;
            case EventSendConditiion.None:
            default:
                break;
        }
    }
    public virtual float AddResourceAmount(float val) {
        // The check sees the amount before this change, so the broadcast fires on the next call
        // after the threshold is crossed.
        ManageBroadcast();

        // A change reaching zero or below, exactly zero included, empties the source and returns
        // the amount held, signed like the request: holding 3, a request of −5 returns −3.
        if (CurrentResourceAmount + val <= 0) {
            var prevVal = CurrentResourceAmount;
            CurrentResourceAmount = 0;
            IntensityRatio = 0;
            return Mathf.Sign(val) * prevVal;
        } else {
            CurrentResourceAmount = CurrentResourceAmount + val;
            IntensityRatio = Mathf.Abs(CurrentResourceAmount) / DefaultResourceAmount;
            return val;
        }
    }

    protected override void OnMouseEnter() {
        // The player holds one current source, and exiting any source clears it whichever source
        // was set.
        playerController.SetCurrentSource(this);
        Interactable.SetMouseCursor(DefaultCursorType);
    }
    protected override void OnMouseExit() {
        playerController.SetCurrentSource(null);
        Interactable.SetMouseCursor(CursorTypeEnum.Default);
    }

    protected override void OnMouseDown() {
    }

    protected override void OnMouseUp() {
    }

    protected override void OnMouseOver() {
    }
}
