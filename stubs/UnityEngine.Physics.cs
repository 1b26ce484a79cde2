// Stand-in for the engine's physics (UnityEngine): colliders as boxes with rotation ignored, the
// character controller's moves, triggers, rigid bodies and the 2D point test.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration }

    public class Collider : Component
    {
        const float Skin = 1e-4f;
        public bool enabled = true, isTrigger;
        internal virtual Vector3 Size => Vector3.one;
        internal Vector3 Min => transform.position - Vector3.Scale(Size, transform.localScale) / 2;
        internal Vector3 Max => Min + Vector3.Scale(Size, transform.localScale);

        /// <summary>
        /// Whether the point lies over the box as seen along z.
        /// </summary>
        internal bool Contains(Vector3 point) => point.x >= Min.x && point.x <= Max.x && point.y >= Min.y && point.y <= Max.y;

        internal bool Overlaps(Collider other)
        {
            for (var axis = 0; axis < 3; axis++)
            {
                if (Min[axis] >= other.Max[axis] - Skin || Max[axis] <= other.Min[axis] + Skin)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size => size;
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public class CharacterController : Collider
    {
        public float height = 2f, radius = 0.5f;
        readonly HashSet<Collider> _inside = new HashSet<Collider>();
        /// <summary>
        /// The controller's capsule is treated here as a box two radii wide and deep and height
        /// tall.
        /// </summary>
        internal override Vector3 Size => new Vector3(radius * 2, height, radius * 2);
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        /// <summary>
        /// Moves one axis at a time and stops at solid boxes; reports each box touched, then
        /// sends OnTriggerEnter to both sides for each trigger newly entered.
        /// </summary>
        public void Move(Vector3 motion)
        {
            // Nothing is returned, unlike Unity's Move, which returns collision flags.
            if (!enabled)
            {
                return;
            }
            var start = transform.position;
            var hits = new List<Collider>();
            var others = Physics.Live<Collider>().Where(c => c != this && c.enabled).ToList();
            isGrounded = false;
            for (var axis = 0; axis < 3; axis++)
            {
                var position = transform.position;
                position[axis] += motion[axis];
                transform.position = position;
                foreach (var solid in others.Where(c => !c.isTrigger && Overlaps(c)))
                {
                    position[axis] += motion[axis] > 0 ? solid.Min[axis] - Max[axis] : solid.Max[axis] - Min[axis];
                    transform.position = position;
                    isGrounded |= axis == 1 && motion.y < 0;
                    hits.Add(solid);
                }
            }
            velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
            foreach (var hit in hits.Distinct())
            {
                Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = hit });
            }
            var triggers = others.Where(c => c.isTrigger && Overlaps(c)).ToList();
            // Triggers the controller has left are only dropped from the set, and no OnTriggerExit
            // is sent, unlike Unity.
            _inside.IntersectWith(triggers);
            foreach (var trigger in triggers.Where(_inside.Add))
            {
                Engine.Send(trigger.gameObject, "OnTriggerEnter", this);
                Engine.Send(gameObject, "OnTriggerEnter", trigger);
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, maxAngularVelocity = 7f;
        public bool useGravity = true;

        public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            var world = transform.rotation * torque;
            // Force mode divides by mass here, whereas Unity divides torque by the body's inertia
            // tensor.
            angularVelocity += (mode == ForceMode.Acceleration ? world : world / mass) * Time.fixedDeltaTime;
        }

        /// <summary>
        /// One physics step: gravity, the angular speed limit, then the move and the turn.
        /// </summary>
        internal void Step(float dt)
        {
            // The body moves without testing colliders and keeps its angular speed, whereas Unity
            // resolves collisions and applies angular drag, which is 0.05 by default.
            if (useGravity)
            {
                velocity += Physics.gravity * dt;
            }
            if (angularVelocity.magnitude > maxAngularVelocity)
            {
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            }
            transform.position += velocity * dt;
            var speed = angularVelocity.magnitude;
            if (speed > 0)
            {
                transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
            }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static IEnumerable<T> Live<T>() => Engine.SceneObjects.Where(go => go.activeInHierarchy).SelectMany(go => go._components.OfType<T>());
    }

    public class Collider2D : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Contains(Vector2 point)
        {
            var centre = (Vector2)transform.position;
            var half = new Vector2(size.x * transform.localScale.x / 2, size.y * transform.localScale.y / 2);
            return Mathf.Abs(point.x - centre.x) <= half.x && Mathf.Abs(point.y - centre.y) <= half.y;
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point) => Physics.Live<BoxCollider2D>().FirstOrDefault(c => c.enabled && c.Contains(point));
    }
}
