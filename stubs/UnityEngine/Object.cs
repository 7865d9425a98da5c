// Stands in for the Unity engine so that the game's scripts build and run here: objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;

        public static T FindObjectOfType<T>() where T : Object {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Only components of active objects are found.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object {
            return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object {
        public readonly Transform transform;
        public string tag = "Untagged";
        bool active = true;
        internal readonly List<Component> Components = new List<Component>();

        /// <summary>
        /// A new object joins the current scene.
        /// </summary>
        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            active = value;
        }

        /// <summary>
        /// Awake is not called here, unlike Unity, which calls it inside AddComponent when the
        /// object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            return Components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            return Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Positions are in world space; the parent only passes on whether the object is active.
    /// </summary>
    public class Transform : Component {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool Awoken, Started;

        public void StartCoroutine(IEnumerator routine) {
            Engine.Step(routine);
        }
    }

    public class WaitForSeconds {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) {
            Seconds = seconds;
        }
    }

    public class WaitForEndOfFrame {
    }

    public class HideInInspectorAttribute : Attribute {
    }
}
