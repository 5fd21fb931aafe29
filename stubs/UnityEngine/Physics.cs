// Stand-in for Unity's colliders, Ray, RaycastHit and Physics: a collider holds its size and whether it is
// enabled; nothing is hit, as no touch reaches the screen.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public static class Physics
    {
        /// <summary>No collider is hit.</summary>
        public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }
}
