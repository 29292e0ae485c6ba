// Stand-in for UnityEngine.Camera (Unity engine): camera settings and the screen <-> world mapping
// (orthographic and perspective) from the camera transform's position and rotation.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        // Vertical, in degrees.
        public float fieldOfView { get; set; } = 60f;
        public float farClipPlane { get; set; } = 1000f;
        public Color backgroundColor { get; set; } = Color.black;

        internal float aspect { get { return (float)Screen.width / Screen.height; } }

        // The first enabled camera on an active object tagged MainCamera, looked up on each call.
        public static Camera main
        {
            get
            {
                foreach (Camera c in Host.All<Camera>())
                {
                    if (c && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        // Half the visible height at a distance in front of the camera.
        float HalfHeight(float distance)
        {
            if (orthographic)
            {
                return orthographicSize;
            }
            return distance * (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0);
        }

        // Screen pixels -> 0..1 viewport; z is kept.
        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        // Screen pixels (z = distance in front of the camera) -> world point.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 v = ScreenToViewportPoint(position);
            float halfH = HalfHeight(position.z);
            Vector3 local = new Vector3((v.x * 2f - 1f) * halfH * aspect, (v.y * 2f - 1f) * halfH, position.z);
            return transform.position + transform.rotation * local;
        }

        // World point -> screen pixels; z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfH = HalfHeight(local.z);
            if (halfH == 0f)
            {
                return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, local.z);
            }
            float vx = local.x / (halfH * aspect) * 0.5f + 0.5f;
            float vy = local.y / halfH * 0.5f + 0.5f;
            return new Vector3(vx * Screen.width, vy * Screen.height, local.z);
        }
    }
}
