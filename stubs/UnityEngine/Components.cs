// A stand-in for Unity's engine: the bodies, colliders, renderers, UI text and attributes that src/ uses.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float mass = 1;

        // The drag slows the body, which moves by its velocity.
        internal void Step(float step)
        {
            velocity *= 1 / (1 + drag * step);
            transform.position += new Vector3(velocity.x, velocity.y, 0) * step;
        }
    }

    public class Collider2D : Component
    {
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points;
        public int pointCount => points.Length;
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        // Nothing is drawn.
        public void SetPosition(int index, Vector3 position)
        {
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(params Type[] types)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
