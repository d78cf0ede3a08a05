// Stand-in for UnityEngine's Camera (perspective projection of its transform, no rendering).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        /// <summary>
        /// Read-only here and always the screen ratio; in Unity, aspect can also be set.
        /// </summary>
        public float aspect => (float)Screen.width / Screen.height;

        float TanHalf => (float)Math.Tan(fieldOfView * Math.PI / 360.0);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float t = TanHalf, z = l.z;
            return new Vector3((l.x / (z * t * aspect) + 1f) * 0.5f * Screen.width,
                               (l.y / (z * t) + 1f) * 0.5f * Screen.height, z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float t = TanHalf, z = position.z;
            Vector3 l = new Vector3((position.x / Screen.width * 2f - 1f) * t * aspect * z,
                                    (position.y / Screen.height * 2f - 1f) * t * z, z);
            return transform.position + transform.rotation * l;
        }

        // From the near plane through the pixel, away from the camera position (as Unity).
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 p = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(p, p - transform.position);
        }
    }
}
