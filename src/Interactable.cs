/*
 * Base for objects that react to the mouse. The first instance to wake loads cursor textures into
 * a dictionary shared by all instances, and SetMouseCursor switches the hardware cursor by type.
 * Subclasses override the empty mouse hooks and Interact.
 */
using System.Collections.Generic;
using UnityEngine;

public class Interactable : MonoBehaviour {
    public CursorTypeEnum DefaultCursorType;

    public static Dictionary<CursorTypeEnum, Texture2D> mouseCursorDict = new Dictionary<CursorTypeEnum, Texture2D>();
    public bool InputLatchFlag;

    public static void SetMouseCursor(CursorTypeEnum cursorType) {

        // A type that is not loaded leaves the current cursor unchanged.
        if (mouseCursorDict.ContainsKey(cursorType)) {
            var cursor = mouseCursorDict[cursorType];

            Cursor.SetCursor(cursor, Vector2.zero, cursorMode: CursorMode.Auto);
        }
    }

    private void Awake() {

        // The count check makes loading happen once across instances. If a texture is missing, the
        // dictionary stays empty, so the next instance's Awake tries again.
        if (mouseCursorDict.Count <= 0) {
            Texture2D lightCursor = Resources.Load<Texture2D>("Images/Cursor/light");
            Texture2D soundCursor = Resources.Load<Texture2D>("Images/Cursor/sound");
            Texture2D readCursor = Resources.Load<Texture2D>("Images/Cursor/read");
            Texture2D defaultCursor = Resources.Load<Texture2D>("Images/Cursor/default");

            // Only the three typed cursors are checked, so the default texture is added even when
            // it is null.
            if (lightCursor == null || soundCursor == null || readCursor == null) {
                Debug.Log("Cursor Not Found At Directory!");
                return;
            }

            mouseCursorDict.Add(CursorTypeEnum.Light, lightCursor);
            mouseCursorDict.Add(CursorTypeEnum.Read, readCursor);
            mouseCursorDict.Add(CursorTypeEnum.Sound, soundCursor);
            mouseCursorDict.Add(CursorTypeEnum.Default, defaultCursor);

            // Only the instance that performs the load is set to Default here. Later instances
            // keep their inspector value until a subclass sets its own.
            DefaultCursorType = CursorTypeEnum.Default;
            Cursor.SetCursor(defaultCursor, Vector2.zero, cursorMode: CursorMode.Auto);
        }
    }

    protected virtual void OnMouseDown() {
    }
    protected virtual void OnMouseEnter() {
    }
    protected virtual void OnMouseExit() {
    }
    protected virtual void OnMouseUp() {
    }
    protected virtual void OnMouseOver() {
    }

    public virtual void Interact() {
    }
}
