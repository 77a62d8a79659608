// Stand-in for the Unity engine's built-in components: camera, renderers, audio, animator and 2D physics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
    }

    public class Sprite : Object
    {
        /// <summary>A blank placeholder for the game's art, known by its name.</summary>
        public Sprite(string name) => this.name = name;
        public override string ToString() => name;
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Material(Shader shader) => this.shader = shader;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class LineRenderer : Renderer
    {
        public float startWidth, endWidth;
        public Color startColor, endColor;
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => System.Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Engine.Recorded.Add((this, "trigger " + name));
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Engine.Recorded.Add((this, "sound"));
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class RectTransform : Transform { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;
        Vector2 force;

        /// <summary>Gathers force until the next physics step; the mass is 1.</summary>
        public void AddForce(Vector2 added) => force += added;

        internal void Integrate(float step)
        {
            velocity += force * step;
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * step);
        }
    }

    public class Collider2D : Behaviour
    {
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds =>
            new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(transform.localScale.x), size.y * Mathf.Abs(transform.localScale.y)));
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new();

        /// <summary>Moves the simulated bodies, then sends OnTriggerEnter2D to both sides of each new overlap.</summary>
        internal static void Step(float step)
        {
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>().Where(b => b.simulated).ToList()) body.Integrate(step);

            var colliders = Engine.Live<Collider2D>().Where(c => c.enabled)
                .Select(c => (collider: c, body: c.GetComponent<Rigidbody2D>())).Where(c => c.body?.simulated != false).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i].collider, b = colliders[j].collider;
                    bool moving = colliders[i].body != null || colliders[j].body != null;
                    if (a.gameObject == b.gameObject || !moving || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (MonoBehaviour m in a.gameObject.GetComponents<MonoBehaviour>()) Engine.Send(m, "OnTriggerEnter2D", b);
                    foreach (MonoBehaviour m in b.gameObject.GetComponents<MonoBehaviour>()) Engine.Send(m, "OnTriggerEnter2D", a);
                }
            touching = now;
        }
    }
}

namespace UnityEngine.UIElements
{
    /// <summary>Only named by a using in the game's scripts.</summary>
    public class UIRAtlasAllocator { }
}

namespace UnityEngine.Animations
{
    /// <summary>Only here so that the namespace that the game's scripts use exists.</summary>
    public class AnimationsNamespace { }
}
