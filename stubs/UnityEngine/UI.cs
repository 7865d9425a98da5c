// Stands in for the Unity engine so that the game's scripts build and run here: UI, scene loading and 2D
// sprite namespaces.
using System;

namespace UnityEngine.UI {
    public class Image : Behaviour {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Behaviour {
        public float value;
    }

    public class Button : Behaviour {
        public Action onClick;
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>
        /// The scene changes at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) {
            Engine.PendingScene = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.U2D {
    // A namespace only exists in a built assembly through a type.
    class Placeholder {
    }
}
