// Stands in for Unity's input, screen, time, console, application, quality settings, camera and physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only these keys exist, numbered from 0 in declaration order, so casting one to int gives a
    /// different number than Unity's KeyCode of the same name.
    /// </summary>
    public enum KeyCode { None, A, B, D, E, F, I, Q, R, S, T, U, W, X, Y, Escape, LeftShift, UpArrow, DownArrow }

    /// <summary>Values the host sets: held keys, keys pressed this frame, the left button and the pointer.</summary>
    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool mouseButton;
        public static Vector3 mousePosition;
        public static bool GetKey(KeyCode k) { return held.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        /// <summary>
        /// Only button 0 can report pressed here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
    }

    public static class Screen
    {
        public static int width = 800, height = 600;
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>A folder this machine can write; a host or a test may point it elsewhere.</summary>
        public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-persistent");
        /// <summary>The folder holding the Resources folder that the build copies out.</summary>
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static int targetFrameRate;
        public static void Quit() { Engine.quit = true; }
    }

    public static class QualitySettings
    {
        public static int level;
        public static void SetQualityLevel(int index) { level = index; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.LiveObjects())
                    if (g.tag == "MainCamera") { Camera c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }
        /// <summary>A perspective ray through screen pixel p.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float t = (float)Math.Tan(fieldOfView * Math.PI / 360);
            var d = new Vector3((2 * p.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * p.y / Screen.height - 1) * t, 1);
            // The ray starts at the camera's position, not on the near clip plane as in Unity.
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Bounds bounds { get { return new Bounds { min = transform.position, max = transform.position }; } }
    }

    /// <summary>An axis-aligned box at the object's position plus center, of the given size.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Bounds bounds
        {
            // The box ignores the object's rotation and scale, which Unity's BoxCollider follows.
            get { Vector3 c = transform.position + center; return new Bounds { min = c - size / 2, max = c + size / 2 }; }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest box the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            foreach (GameObject g in Engine.LiveObjects())
                foreach (Component c in g.components)
                {
                    if (!(c is Collider col) || !col.enabled) continue;
                    Bounds b = col.bounds;
                    float near = 0, far = float.MaxValue;
                    bool miss = false;
                    for (int i = 0; i < 3 && !miss; i++)
                    {
                        float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
                        float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
                        float lo = i == 0 ? b.min.x : i == 1 ? b.min.y : b.min.z, hi = i == 0 ? b.max.x : i == 1 ? b.max.y : b.max.z;
                        if (Math.Abs(d) < 1e-9) { miss = o < lo || o > hi; continue; }
                        float t1 = (lo - o) / d, t2 = (hi - o) / d;
                        near = Math.Max(near, Math.Min(t1, t2));
                        far = Math.Min(far, Math.Max(t1, t2));
                        miss = near > far;
                    }
                    // A ray that starts inside a box hits it at its origin here, while Unity's
                    // Raycast does not detect colliders that contain the ray's origin.
                    if (!miss && near < best) { best = near; hit.collider = col; hit.point = ray.origin + ray.direction * near; }
                }
            return hit.collider != null;
        }
    }
}
