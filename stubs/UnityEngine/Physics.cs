// A plain stand-in of the Unity engine, written for running the game's scripts here.
using System;
using System.Linq;

namespace UnityEngine
{
    // Mass 1; no gravity, friction or collision response: a body moves by its velocity alone.
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 centerOfMass;
        Vector3 force;

        public void AddRelativeForce(float x, float y, float z) => AddRelativeForce(new Vector3(x, y, z));

        public void AddRelativeForce(Vector3 relativeForce, ForceMode mode = ForceMode.Force)
        {
            Vector3 worldForce = transform.rotation * relativeForce;
            if (mode == ForceMode.Impulse) velocity += worldForce;
            else force += worldForce;
        }

        // Falls off linearly to zero at the radius; the upwards modifier lowers the apparent centre.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            float distance = (transform.position - explosionPosition).magnitude;
            Vector3 away = transform.position - (explosionPosition - new Vector3(0, upwardsModifier, 0));
            if (distance < explosionRadius && away.magnitude > 0)
                force += away * (explosionForce * (1 - distance / explosionRadius) / away.magnitude);
        }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += force * dt;
                transform.position += velocity * dt;
            }
            force = new Vector3(0, 0, 0);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        // How far the point lies outside the box grown by extraSize, on each axis; boxes do not turn
        // with their object.
        internal Vector3 Outside(Vector3 point, Vector3 extraSize)
        {
            Vector3 d = point - transform.position, h = (transform.localScale + extraSize) * 0.5f;
            return new Vector3(Math.Max(Math.Abs(d.x) - h.x, 0), Math.Max(Math.Abs(d.y) - h.y, 0), Math.Max(Math.Abs(d.z) - h.z, 0));
        }

        internal bool Touches(Collider other)
        {
            return Outside(other.transform.position, other.transform.localScale).magnitude == 0;
        }
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Engine.All<Collider>().Where(c => c.Outside(position, new Vector3(0, 0, 0)).magnitude <= radius).ToArray();
        }
    }

    // Keeps the last trigger set; the clip event is sent to the object when the clip ends.
    public class Animator : MonoBehaviour
    {
        public string trigger;
        public string clipEvent;
        public float clipLength;

        public void SetTrigger(string name) => trigger = name;

        void Start()
        {
            if (clipEvent != null) Invoke(nameof(EndClip), clipLength);
        }

        void EndClip() => gameObject.SendMessage(clipEvent);
    }
}
