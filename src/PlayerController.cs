/*
 * Player character. It reads keys and mouse buttons, walks and flips the sprite, and moves
 * resource between its own light and sound reserves and the hovered Source. Left mouse drains the
 * source into the player and tries a knockdown on the hovered enemy. Right mouse pours the
 * player's reserve back. A near-full sound reserve pays for one knockdown, and a near-full light
 * reserve for one invisibility. InputControlLatch, set by GameOver and cleared by ResumeGame,
 * blocks these actions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.U2D;

public class PlayerController : MonoBehaviour {
    public Slider soundSlider;
    public Slider lightSlider;

    /// <summary>
    /// CameraManager reads this flag; it is false while the player is inside a CamBlocker trigger.
    /// </summary>
    public bool CamFollowLatch = true;
    Rigidbody2D rigidbody;
    public bool InputControlLatch = false;
    public float CurrentLightSource = 0;
    public float CurrentSoundSource = 0;
    public float speedSet = 3;
    public float LightSourceCapacity = 100;
    public float SoundSourceCapacity = 100;
    public bool InvisFlag = false;
    public Source CurrentSource = null;
    public Enemy CurrentEnemy = null;
    public Interactable Interactable = null;
    public ResourceTypeEnum CurrentResourceType = ResourceTypeEnum.None;
    public float ResourceAllocationSpeed = 5f;
    Animator animator;
    SpriteRenderer CharacterSprite;
    public Camera MainCamera;
    bool flipped = false;

    // Start is called before the first frame update
    void Start() {
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        animator = GetComponent<Animator>();
        rigidbody = GetComponent<Rigidbody2D>();
        CharacterSprite = gameObject.GetComponent<SpriteRenderer>();
    }

    public void UseCurrentSource() {
        if (InputControlLatch) return;
        if (CurrentSource == null) return;
        // AddResourceAmount returns the amount actually moved, signed like the request, so
        // subtracting it adds to the player. For example, a source holding 3 and a request of −5
        // returns −3, and the reserve gains 3.
        var currentAllocatedAmount = CurrentSource.AddResourceAmount(-ResourceAllocationSpeed);
        // Any type other than Light, None included, counts as sound.
        if (CurrentSource.ResourceType == ResourceTypeEnum.Light) {
            CurrentLightSource = CurrentLightSource - currentAllocatedAmount;
        } else {
            CurrentSoundSource = CurrentSoundSource - currentAllocatedAmount;
        }
    }

    public void GameOver() {
        InputControlLatch = true;
        // Zero speed stops the body and the walk animation before input is ignored.
        SetHorizontalMovement(0);
    }
    public void ResumeGame() {
        InputControlLatch = false;
    }

    public void LoadCurrentSource() {
        if (InputControlLatch) return;
        if (CurrentSource == null) return;
        if (CurrentSource.ResourceType == ResourceTypeEnum.Light) {
            // Only a positive balance is required, not a full step, so 2 left and a step of 5
            // leaves −3.
            if (CurrentLightSource <= 0) return;
            var currentAllocatedAmount = CurrentSource.AddResourceAmount(ResourceAllocationSpeed);
            CurrentLightSource = CurrentLightSource - currentAllocatedAmount;
        } else {
            if (CurrentSoundSource <= 0) return;
            var currentAllocatedAmount = CurrentSource.AddResourceAmount(ResourceAllocationSpeed);
            CurrentSoundSource = CurrentSoundSource - currentAllocatedAmount;
        }
    }
    public void SetCurrentSource(Source source) {
        CurrentSource = source;
    }

    public void Interact(Interactable interactable) {
        if (InputControlLatch) return;
        interactable.Interact();
    }

    public void UseKnockdown() {
        if (InputControlLatch) return;
        if (CurrentEnemy != null) {
            // The threshold is 99% of capacity, which is 99 for 100. The knockdown then empties
            // the whole reserve, however far above the threshold it was.
            if (CurrentSoundSource >= SoundSourceCapacity - SoundSourceCapacity / 100) {
                CurrentSoundSource = 0;
                CurrentEnemy.Elliminate();
                CurrentEnemy = null;
            }
        }
    }
    public void UseInvis() {
        if (InputControlLatch) return;
        // Same 99% rule for light, and none while already invisible. The whole reserve is spent on
        // one invisibility.
        if (!InvisFlag && CurrentLightSource >= LightSourceCapacity - LightSourceCapacity / 100) {
            CurrentLightSource = 0;
            StartCoroutine(InvisCor());
        }
    }

    /// <summary>
    /// Fades the sprite alpha from 1 toward 0.7 by 0.01 a frame, about 30 frames, then holds it for
    /// six seconds and fades back. InvisFlag stays true for this whole span, which is what
    /// CameraRoom checks.
    /// </summary>
    IEnumerator InvisCor() {
        InvisFlag = true;
        yield return null;
        var targetOp = 0.7f;
        var startOp = 1f;
        var currentOp = 1f;
        var opChangeRatio = 0.01f;
        while (targetOp < currentOp) {
            currentOp -= opChangeRatio;
            // Writing the whole color also forces the tint to white.
            CharacterSprite.color = new Color(1f, 1f, 1f, currentOp);
            yield return null;
        }
        yield return new WaitForSeconds(6);
        while (currentOp < startOp) {
            currentOp += opChangeRatio;
            CharacterSprite.color = new Color(1f, 1f, 1f, currentOp);
            yield return null;
        }
        InvisFlag = false;
        yield return null;
    }

    private void SetHorizontalMovement(float val) {
        // Walking shows from a speed of 0.5, so the default ±3 counts and zero does not.
        animator.SetBool("Walking", Math.Abs(val) >= 0.5f);
        // Mirrors the sprite by negating x scale once on turning left, and back once on turning
        // right, so it keeps facing its way when stopped. The flipped flag keeps repeated calls
        // from flipping it back and forth.
        if (val < -0.1f && flipped == false) {
            flipped = true;
            var scale = gameObject.transform.localScale;

            gameObject.transform.localScale = new Vector3(-scale.x, scale.y, scale.z);
        }

        if (flipped == true && val > 0.1f) {
            flipped = false;
            var scale = gameObject.transform.localScale;

            gameObject.transform.localScale = new Vector3(-scale.x, scale.y, scale.z);
        }
        // Vertical velocity is overwritten with zero on each call, so the body never keeps a
        // falling or jumping speed while input runs.
        rigidbody.velocity = new Vector2(val, 0);
    }

    private void Update() {
        // Key presses are read once a frame here: FixedUpdate can run more or fewer times than
        // once a frame, and would miss or repeat them.
        // TEST: Invis
        if (Input.GetKeyDown(KeyCode.U) && !InputControlLatch) {
            // Adds a full capacity to both reserves with no upper cap, so repeated presses stack
            // past capacity.
            CurrentLightSource = CurrentLightSource + LightSourceCapacity;
            CurrentSoundSource = CurrentSoundSource + SoundSourceCapacity;
        }

        // No latch check is needed here because UseInvis checks it itself.
        if (Input.GetKeyDown(KeyCode.I)) UseInvis();
        soundSlider.value = CurrentSoundSource / SoundSourceCapacity;
        lightSlider.value = CurrentLightSource / LightSourceCapacity;
    }

    void FixedUpdate() {
        // While latched the body keeps its last velocity, which is why GameOver zeroes it before
        // latching.
        if (InputControlLatch) return;

        if (Input.GetKey(KeyCode.D)) SetHorizontalMovement(speedSet);
        else if (Input.GetKey(KeyCode.A)) SetHorizontalMovement(-speedSet);
        else SetHorizontalMovement(0);

        // Held buttons act on each physics step, so the transfer rate scales with the step rate: 5
        // per step at a 0.02 s step is 250 a second.
        if (Input.GetMouseButton(0)) {
            UseCurrentSource();
            // Each left-button step also tries a knockdown, which does nothing unless an enemy is
            // hovered and sound is near full.
            UseKnockdown();
        } else if (Input.GetMouseButton(1)) {
            LoadCurrentSource();
        }

    }

    void OnTriggerEnter2D(Collider2D other) {
        // Tags are compared by string, and other triggers leave the flag as it is.
        if (other.tag == "CamBlocker") CamFollowLatch = false;
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.tag == "CamBlocker") CamFollowLatch = true;
    }
}
