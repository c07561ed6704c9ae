// Stand-in for the engine's Camera (UnityEngine): the real projection math with the engine's conventions
// (the camera looks down its +Z, screen origin bottom-left, OpenGL-style view and projection matrices);
// Render draws nothing. Camera.main is the first enabled camera whose GameObject is tagged "MainCamera".
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The engine's defaults for a new camera; the scripts set only some of them.
        [SerializeField] Color m_BackGroundColor = new Color(0.192156866f, 0.3019608f, 0.4745098f, 0.0196078438f);
        [SerializeField] Rect m_NormalizedViewPortRect = new Rect(0f, 0f, 1f, 1f);
        [SerializeField] float m_FarClipPlane = 1000f;
        [SerializeField, HideInInspector] RenderTexture m_TargetTexture;
        [SerializeField] internal float nearClipPlane = 0.3f;
        [SerializeField] internal float fieldOfView = 60f;
        [SerializeField] internal bool orthographic;
        [SerializeField] internal float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                return PlayerLoop.FindObjects(typeof(Camera), false).Cast<Camera>()
                    .FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
            }
        }

        public Color backgroundColor
        {
            get { return m_BackGroundColor; }
            set { m_BackGroundColor = value; }
        }

        public float farClipPlane
        {
            get { return m_FarClipPlane; }
            set { m_FarClipPlane = value; }
        }

        // The viewport rectangle, in parts of the screen (or of the target texture).
        public Rect rect
        {
            get { return m_NormalizedViewPortRect; }
            set { m_NormalizedViewPortRect = value; }
        }

        public RenderTexture targetTexture
        {
            get { return m_TargetTexture; }
            set { m_TargetTexture = value; }
        }

        // The size of what the camera draws into: the target texture if it has one, else the screen.
        int TargetWidth
        {
            get { return m_TargetTexture != null ? m_TargetTexture.width : Screen.width; }
        }

        int TargetHeight
        {
            get { return m_TargetTexture != null ? m_TargetTexture.height : Screen.height; }
        }

        float PixelX
        {
            get { return Mathf.Clamp01(m_NormalizedViewPortRect.x) * TargetWidth; }
        }

        float PixelY
        {
            get { return Mathf.Clamp01(m_NormalizedViewPortRect.y) * TargetHeight; }
        }

        public int pixelWidth
        {
            get { return (int)Math.Round(PixelSize(m_NormalizedViewPortRect.x, m_NormalizedViewPortRect.width) * TargetWidth); }
        }

        public int pixelHeight
        {
            get { return (int)Math.Round(PixelSize(m_NormalizedViewPortRect.y, m_NormalizedViewPortRect.height) * TargetHeight); }
        }

        // The part of 0..1 that a viewport from start over size covers.
        static float PixelSize(float start, float size)
        {
            return Math.Max(0f, Mathf.Clamp01(start + size) - Mathf.Clamp01(start));
        }

        internal float aspect
        {
            get
            {
                int h = pixelHeight;
                return h > 0 ? (float)pixelWidth / h : 1f;
            }
        }

        // World to view space: the inverse of the camera's position and rotation (no scale), with z
        // flipped, so the camera looks down -Z of view space as in OpenGL.
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Quaternion q = Quaternion.Inverse(transform.rotation);
                Vector3 x = q * Vector3.right;
                Vector3 y = q * Vector3.up;
                Vector3 z = q * Vector3.forward;
                Vector3 t = -(q * transform.position);
                Matrix4x4 m = new Matrix4x4();
                m.m00 = x.x;
                m.m01 = y.x;
                m.m02 = z.x;
                m.m03 = t.x;
                m.m10 = x.y;
                m.m11 = y.y;
                m.m12 = z.y;
                m.m13 = t.y;
                m.m20 = -x.z;
                m.m21 = -y.z;
                m.m22 = -z.z;
                m.m23 = -t.z;
                m.m33 = 1f;
                return m;
            }
        }

        // View space to clip space, OpenGL-style (depth -1..1 from the near to the far plane).
        public Matrix4x4 projectionMatrix
        {
            get
            {
                float near = nearClipPlane;
                float far = m_FarClipPlane;
                Matrix4x4 m = new Matrix4x4();
                if (orthographic)
                {
                    m.m00 = 1f / (orthographicSize * aspect);
                    m.m11 = 1f / orthographicSize;
                    m.m22 = -2f / (far - near);
                    m.m23 = -(far + near) / (far - near);
                    m.m33 = 1f;
                }
                else
                {
                    float f = 1f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
                    m.m00 = f / aspect;
                    m.m11 = f;
                    m.m22 = -(far + near) / (far - near);
                    m.m23 = -2f * far * near / (far - near);
                    m.m32 = -1f;
                }
                return m;
            }
        }

        // x and y in pixels from the bottom left of the screen; z the distance in world units in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector4 view = worldToCameraMatrix * new Vector4(position.x, position.y, position.z, 1f);
            Vector4 clip = projectionMatrix * view;
            if (clip.w == 0f)
            {
                return new Vector3(0f, 0f, -view.z);
            }
            float ndcX = clip.x / clip.w;
            float ndcY = clip.y / clip.w;
            return new Vector3(PixelX + (ndcX + 1f) * 0.5f * pixelWidth, PixelY + (ndcY + 1f) * 0.5f * pixelHeight, -view.z);
        }

        // The ray through a screen point, from where it meets the near plane.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = transform.position + transform.rotation * LocalPoint(position, nearClipPlane);
            Vector3 direction = orthographic ? transform.forward : origin - transform.position;
            return new Ray(origin, direction);
        }

        // The point at depth (along the camera's +Z) under a screen point, in the camera's own axes.
        Vector3 LocalPoint(Vector3 screen, float depth)
        {
            float w = pixelWidth;
            float h = pixelHeight;
            float ndcX = w > 0f ? (screen.x - PixelX) / w * 2f - 1f : 0f;
            float ndcY = h > 0f ? (screen.y - PixelY) / h * 2f - 1f : 0f;
            if (orthographic)
            {
                return new Vector3(ndcX * orthographicSize * aspect, ndcY * orthographicSize, depth);
            }
            float halfHeight = (float)Math.Tan(fieldOfView * Math.PI / 360.0) * depth;
            return new Vector3(ndcX * halfHeight * aspect, ndcY * halfHeight, depth);
        }

        // Whether any part of a world box lies inside this camera's view.
        internal bool Sees(Bounds bounds)
        {
            Matrix4x4 m = projectionMatrix * worldToCameraMatrix;
            Vector3 lo = bounds.min;
            Vector3 hi = bounds.max;
            int[] outside = new int[6];
            for (int i = 0; i < 8; i++)
            {
                Vector4 c = m * new Vector4((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z, 1f);
                outside[0] += c.x < -c.w ? 1 : 0;
                outside[1] += c.x > c.w ? 1 : 0;
                outside[2] += c.y < -c.w ? 1 : 0;
                outside[3] += c.y > c.w ? 1 : 0;
                outside[4] += c.z < -c.w ? 1 : 0;
                outside[5] += c.z > c.w ? 1 : 0;
            }
            return outside.All(n => n < 8);
        }

        // Draws nothing: there is no picture in the stand-in.
        public void Render()
        {
        }
    }
}
