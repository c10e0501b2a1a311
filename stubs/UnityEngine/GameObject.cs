// Stand-in for UnityEngine.GameObject (Unity engine): a named object with a transform, components,
// an active flag and a layer; activating it wakes its components as Unity does.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool isAsset;
        internal bool keepOnLoad;
        internal int sceneId;
        readonly RectTransform rectTransform;

        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            sceneId = Engine.currentSceneId;
            // Unity gives a new object a plain Transform, but here every object gets a
            // RectTransform, which Graphic.rectTransform relies on when it casts.
            rectTransform = new RectTransform();
            rectTransform.Attach(this);
            components.Add(rectTransform);
            Engine.RegisterObject(this);
        }

        public Transform transform => rectTransform;

        public GameObject gameObject => this;

        public bool activeSelf => activeSelfFlag;

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfFlag) return false;
                Transform parent = rectTransform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        // Lives in a scene (not a prefab asset) and is active: its components run.
        internal bool IsLive => !destroyed && !rectTransform.root.gameObject.isAsset && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool wasLive = IsLive;
            activeSelfFlag = value;
            bool isLive = IsLive;
            if (!wasLive && isLive) Engine.Activate(this);
            else if (wasLive && !isLive) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        /// <summary>
        /// Unity's parameterless GetComponentInParent skips inactive objects, but this walk checks
        /// every object up to the root, active or not.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy && !t.root.gameObject.isAsset) return;
            foreach (Component c in t.gameObject.components)
                if (c is T item && !c.destroyed) list.Add(item);
            foreach (Transform child in t.children) Collect(child, includeInactive, list);
        }

        public static GameObject Find(string name)
        {
            // A leading '/' makes the first part empty, so a path such as "/Root/Child" finds
            // nothing here, while Unity reads it as a path from a root object.
            string[] parts = name.Split('/');
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[0]) continue;
                if (parts.Length == 1) return go;
                if (go.transform.parent != null) continue;
                Transform found = go.transform.Find(name.Substring(parts[0].Length + 1));
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            return null;
        }
    }
}
