// Stand-in for Unity's Camera: the enabled cameras in the scene and a plain orthographic mapping between world
// and screen points (the camera's own position and size, over the whole screen); nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 1f;

        /// <summary>The first enabled camera tagged MainCamera, or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras) if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        public static Camera mainCamera { get { return main; } }
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> r = new List<Camera>();
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled) r.Add(c);
                }
                return r.ToArray();
            }
        }

        /// <summary>The whole screen.</summary>
        public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }

        float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3((d.x / (orthographicSize * aspect) + 1f) * Screen.width * 0.5f,
                (d.y / orthographicSize + 1f) * Screen.height * 0.5f, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x / (Screen.width * 0.5f) - 1f) * orthographicSize * aspect,
                p.y + (position.y / (Screen.height * 0.5f) - 1f) * orthographicSize, p.z + position.z);
        }

        /// <summary>A ray from the screen point's place in the world along the camera's forward axis.</summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(position), transform.forward); }
    }
}
