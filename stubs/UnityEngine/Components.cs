// Stand-in for Unity's engine (UnityEngine): the transform, camera, sound, light, render, collider and
// physics components that src/ uses. Physics is Raycast against box colliders only; wheel colliders and
// rigidbodies hold their values; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform mParent;
        Quaternion mLocalRotation = Quaternion.identity;
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value.normalized; } }

        public Transform parent
        {
            get { return mParent; }
            set
            {
                mParent?.children.Remove(this);
                mParent = value;
                value?.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent == null ? p : parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = Quaternion.Inverse(localRotation) * ((parent == null ? point : parent.InverseTransformPoint(point)) - localPosition);
            Vector3 s = localScale;
            return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 1;

        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        // Screen pixels map 1:1 to world x and y.
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only sets isPlaying, and no sound plays; isPlaying stays true until Stop or Pause,
        /// unlike Unity, where it turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightShadows shadows = LightShadows.Soft;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(string name) { this.name = name; }
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public Color color { get { Color c; return colors.TryGetValue("_Color", out c) ? c : Color.white; } set { SetColor("_Color", value); } }
        /// <summary>
        /// Prints the name and the colour, unlike Unity, which prints the name and the type.
        /// </summary>
        public override string ToString() { return name + " " + color; }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// Returns the assigned material itself, unlike Unity, where reading material makes and
        /// returns a copy for this renderer.
        /// </summary>
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer
    {
        public int lightmapIndex = -1;
        public Vector4 lightmapTilingOffset;
    }

    public class LightmapData
    {
        public Texture2D lightmapFar;
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
    }

    public static class StaticBatchingUtility
    {
        // Nothing is drawn here, so there is nothing to batch.
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle, rpm, radius = 0.5f, suspensionDistance = 0.1f;
        public Vector3 center;
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
    }

    /// <summary>A contact reported by the physics engine; here by the player.</summary>
    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled box collider of an active object that the ray meets within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy))
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled) continue;
                // The box sits axis-aligned at the object's world position, with its size neither
                // scaled nor turned by the transform, unlike Unity, where the box follows the
                // object's rotation and scale.
                Vector3 c = go.transform.position + box.center, h = box.size / 2;
                // With near starting at 0, a ray that starts inside a box hits it at distance 0,
                // unlike Unity, which does not report colliders a ray starts inside.
                float near = 0, far = maxDistance;
                float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z }, lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-9f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) far = -1;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hitInfo.distance)
                    hitInfo = new RaycastHit { distance = near, point = origin + d * near, collider = box };
            }
            return hitInfo.collider != null;
        }
    }
}
