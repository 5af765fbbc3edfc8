// Stand-in for the Unity engine (UnityEngine): rendering, camera, screen and 2D physics components.
// Nothing is drawn; these hold the values the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Font : Object
    {
    }

    public class Sprite : Object
    {
        public Bounds bounds;

        public Sprite(float width, float height)
        {
            bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        internal readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
            foreach (KeyValuePair<string, Texture> t in source.textures)
            {
                textures[t.Key] = t.Value;
            }
        }

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material("Default");
        public bool enabled = true;

        /// <summary>
        /// Base renderers always return an empty box at the origin here, and sprite renderers
        /// return the sprite's own box with the transform ignored; Unity returns world-space
        /// bounds.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(); } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;

        public override Bounds bounds { get { return sprite == null ? new Bounds() : sprite.bounds; } }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state = "";

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void Play(int stateHash)
        {
            state = stateHash.ToString();
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing in this stub; Unity's AudioSource starts its clip.
        /// </summary>
        public void Play()
        {
        }
    }

    public class ParticleSystem : Component
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The Camera on the active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain settable fields with fixed starting values; in Unity they are read-only
        /// and report the real screen.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public class Display
    {
        public static Display main = new Display();
        public int systemWidth = 1280;
        public int systemHeight = 720;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
            if (sr != null && sr.sprite != null)
            {
                size = sr.sprite.bounds.size;
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}
