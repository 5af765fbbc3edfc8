using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Small helpers the scene and prefab builders share: objects placed under a parent, components
    /// added with their fields set, texts and blank sprites.
    /// </summary>
    public static class Build
    {
        /// <summary>A new object under parent (or at the root) at the given local position.</summary>
        public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.parent = parent.transform;
            }
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        /// <summary>Adds a component and lets the caller fill its fields.</summary>
        public static T Add<T>(GameObject go, Action<T> fill = null) where T : Component
        {
            T c = go.AddComponent<T>();
            fill?.Invoke(c);
            return c;
        }

        /// <summary>An object with a blank sprite of the given size.</summary>
        public static GameObject Sprite(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, float size = 0.3f)
        {
            GameObject go = Make(name, parent, x, y, z);
            go.AddComponent<SpriteRenderer>().sprite = new Sprite(size, size);
            return go;
        }

        /// <summary>An object showing a TextMesh.</summary>
        public static GameObject Text(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string text = "")
        {
            GameObject go = Make(name, parent, x, y, z);
            go.AddComponent<TextMesh>().text = text;
            go.AddComponent<MeshRenderer>();
            return go;
        }

        /// <summary>The camera every scene holds.</summary>
        public static GameObject Camera()
        {
            GameObject cam = Make("Main Camera", null, 0, 0, -10);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            return cam;
        }
    }
}
