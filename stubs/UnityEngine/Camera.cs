/*
 * Stand-in for UnityEngine.Camera: a perspective view from its transform. Camera.main is the
 * first enabled camera in the scene tagged "MainCamera", else the first enabled camera.
 * Render draws nothing itself (a target texture keeps the pixels put into it); it calls onPostRender.
 */
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public delegate void CameraCallback(Camera cam);

        public static CameraCallback onPostRender;

        public float fieldOfView { get; set; } = 60f;
        public RenderTexture targetTexture { get; set; }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Object o in s_live)
                    if (o is Camera c && c.m_enabled && c.InScene())
                    {
                        if (c.gameObject.tag == "MainCamera")
                            return c;
                        first = first ?? c;
                    }
                return first;
            }
        }

        public void Render()
        {
            onPostRender?.Invoke(this);
        }

        // A ray from the camera through a screen pixel (origin bottom left).
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float x = (pos.x / Screen.width * 2f - 1f) * tan * aspect, y = (pos.y / Screen.height * 2f - 1f) * tan;
            return new Ray(transform.position, transform.TransformDirection(new Vector3(x, y, 1f)));
        }
    }
}
