// Part of the engine stand-in (stubs/UnityEngine): Camera. Nothing is drawn; only the projection math
// that the game asks for.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] bool m_Orthographic;
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] float m_FieldOfView = 60f;

        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // The first enabled camera in the scene tagged "MainCamera", or null.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.s_objects)
                {
                    if (go.m_destroyed || !go.m_live || go.tag != "MainCamera") continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        // (0,0) bottom left, (1,1) top right; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfH = m_Orthographic ? m_OrthographicSize : p.z * (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            if (halfH == 0f) return new Vector3(0.5f, 0.5f, p.z);
            float halfW = halfH * aspect;
            return new Vector3(0.5f + p.x / (2f * halfW), 0.5f + p.y / (2f * halfH), p.z);
        }
    }
}
