// Stand-in for the Unity engine's Camera: Camera.main and a fixed simple projection (20 world units across the view).
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        const float ViewSize = 20f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (Camera c in go.GetComponents<Camera>())
                            if (c.enabled) return c;
                return null;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(0.5f + Vector3.Dot(d, transform.right) / ViewSize, 0.5f + Vector3.Dot(d, transform.up) / ViewSize, Vector3.Dot(d, transform.forward));
        }

        public Vector3 ViewportToScreenPoint(Vector3 position) => new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));

        // The ray starts on the camera's plane under the screen point and runs along the camera's forward.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float vx = position.x / Screen.width - 0.5f, vy = position.y / Screen.height - 0.5f;
            return new Ray(transform.position + transform.right * (vx * ViewSize) + transform.up * (vy * ViewSize), transform.forward);
        }
    }
}
