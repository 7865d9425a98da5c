// Stands in for the Unity engine so that the game's scripts build and run here: the built-in components,
// input, cursor, resources and log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
    /// <summary>
    /// A box centred on its object's position; the engine's physics use its size.
    /// </summary>
    public abstract class Collider2D : Behaviour {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
    }

    public class SpriteRenderer : Component {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Light : Behaviour {
    }

    public class Camera : Behaviour {
    }

    public class AudioSource : Behaviour {
        public float volume = 1;
        public float pitch = 1;
    }

    public class Animator : Behaviour {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) {
            bools[name] = value;
        }

        public bool GetBool(string name) {
            return bools.GetValueOrDefault(name);
        }
    }

    public class Texture2D : Object {
    }

    public class Sprite : Object {
    }

    public enum CursorMode {
        Auto
    }

    public static class Cursor {
        /// <summary>
        /// The texture the screen shows as the cursor.
        /// </summary>
        public static Texture2D Current { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) {
            Current = texture;
        }
    }

    public static class Resources {
        /// <summary>
        /// An asset named after Resources/path.png beside the program, or null when that file is missing.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            return File.Exists(file) ? new T { name = Path.GetFileName(path) } : null;
        }
    }

    public static class Debug {
        /// <summary>
        /// Unity's log goes to standard error; standard output is the screen.
        /// </summary>
        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public enum KeyCode {
        A = 97,
        D = 100,
        I = 105,
        U = 117,
        // Mouse button b is Mouse0 + b.
        Mouse0 = 323
    }

    /// <summary>
    /// Keys and mouse buttons as held by the start. The down and up sets last one frame.
    /// </summary>
    public static class Input {
        internal static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>(), Down = new HashSet<KeyCode>(), Up = new HashSet<KeyCode>();

        public static void Press(KeyCode key) {
            if (Held.Add(key)) Down.Add(key);
        }

        public static void Release() {
            Up.UnionWith(Held);
            Held.Clear();
        }

        public static bool GetKey(KeyCode key) {
            return Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key) {
            return Down.Contains(key);
        }

        public static bool GetMouseButton(int button) {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button) {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }
    }
}
