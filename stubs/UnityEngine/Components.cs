// Stands in for the engine components the scripts use: Camera, renderers, Rigidbody, colliders, audio, Animator/Animation, Light, Skybox, ParticleSystem.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Engine components kept as plain data. Most setters only store values. Calls such as Play or
    /// AddForce record what was asked (played clips, forces, the current state) so tests can read
    /// it. The camera projects points with a simple perspective or orthographic formula over
    /// Screen's size.
    /// </summary>
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;
        public float depth;
        public int cullingMask = -1;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;

        /// The first enabled camera tagged MainCamera.
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// Plain projection: x, y in 0..1 across the view, z the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = transform.InverseTransformDirection(p - transform.position);
            float halfH = orthographic ? orthographicSize : Math.Abs(l.z) * (float)Math.Tan(fieldOfView * Math.PI / 360);
            if (halfH == 0) halfH = 1e-6f;
            return new Vector3(0.5f + l.x / (halfH * aspect) * 0.5f, 0.5f + l.y / halfH * 0.5f, l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float halfH = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
            Vector3 l = new Vector3((v.x - 0.5f) * 2 * halfH * aspect, (v.y - 0.5f) * 2 * halfH, v.z);
            return transform.position + transform.TransformDirection(l);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
    }

    public class Renderer : Component
    {
        bool on = true;
        Material mat;
        Material[] mats;
        public bool enabled { get { return on; } set { on = value; } }
        /// No renderer here: visible while the object is active.
        public bool isVisible => on && gameObject.activeInHierarchy;
        public Material material
        {
            get { if (mat == null) mat = new Material((Shader)null) { name = gameObject.name + " (Instance)" }; return mat; }
            set { mat = value; }
        }
        /// <summary>
        /// Unlike Unity, where material hands out a per-renderer copy of the shared material, both
        /// properties here give one object, so a change through either shows on the other.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get { return mats ?? new[] { material }; } set { mats = value; if (value != null && value.Length > 0) mat = value[0]; } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public bool receiveShadows { get; set; }
        public int sortingOrder { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
    public class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();
        public float startWidth = 1f, endWidth = 1f;
        public Color startColor = Color.white, endColor = Color.white;
        public bool useWorldSpace = true;
        public int positionCount { get { return points.Count; } set { SetVertexCount(value); } }
        public int numPositions { get { return positionCount; } set { positionCount = value; } }
        public void SetVertexCount(int count)
        {
            while (points.Count < count) points.Add(Vector3.zero);
            if (points.Count > count) points.RemoveRange(count, points.Count - count);
        }
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }
    public class TrailRenderer : Renderer { public float time = 5f, startWidth = 1f, endWidth; public void Clear() { } }
    public class ParticleSystemRenderer : Renderer { }

    public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

    /// Physics is not rebuilt: velocity, forces and torques are kept (readable), nothing moves by itself.
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic, freezeRotation;
        public readonly List<(Vector3 force, ForceMode mode)> forces = new List<(Vector3, ForceMode)>();
        public readonly List<(Vector3 torque, ForceMode mode)> torques = new List<(Vector3, ForceMode)>();
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode) => forces.Add((force, mode));
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.TransformDirection(force), mode);
        public void AddTorque(Vector3 torque) => AddTorque(torque, ForceMode.Force);
        public void AddTorque(Vector3 torque, ForceMode mode) => torques.Add((torque, mode));
        public void AddTorque(float x, float y, float z) => AddTorque(new Vector3(x, y, z));
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.TransformDirection(torque), mode);
        /// <summary>
        /// Unity moves a rigidbody with MovePosition during the next physics step; here the
        /// transform jumps at once.
        /// </summary>
        public void MovePosition(Vector3 p) => position = p;
        public void MoveRotation(Quaternion r) => rotation = r;
        /// <summary>
        /// Sleep and WakeUp do nothing here; Unity changes the body's sleeping state.
        /// </summary>
        public void Sleep() { }
        public void WakeUp() { }
    }
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, mass = 1f, gravityScale = 1f;
        public bool isKinematic;
        public readonly List<Vector2> forces = new List<Vector2>();
        public void AddForce(Vector2 force) => forces.Add(force);
        /// <summary>
        /// The mode is dropped, so forces and impulses are recorded alike.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => forces.Add(force);
    }

    public class Collider : Component { public bool enabled = true; public bool isTrigger; }
    public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
    public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
    public class MeshCollider : Collider { }

    /// A collision as the host or a test sends it (Engine.Collide).
    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Collider collider => gameObject.GetComponent<Collider>();
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
        public Vector3 relativeVelocity { get; internal set; }
        public Collision(GameObject other) { gameObject = other; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop, playOnAwake = true;
        public float volume = 1f, pitch = 1f;
        public bool isPlaying { get; private set; }
        /// Stand-in: the clips started, in order (readable by tests).
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void Play() { isPlaying = true; played.Add(clip); }
        /// <summary>
        /// The delay is ignored and the clip counts as started at once.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip c) => played.Add(c);
        /// <summary>
        /// volumeScale is ignored; only the clip is recorded.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) => played.Add(c);
    }
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public bool IsName(string name) => stateName != null && (stateName == name || "Base Layer." + stateName == name);
        /// <summary>
        /// Always 0 here, as no animation runs; in Unity it advances as the state plays.
        /// </summary>
        public float normalizedTime => 0f;
    }
    public class Animator : UnityEngine.Experimental.Director.DirectorPlayer
    {
        /// Stand-in: the state last played (no animation data here).
        public string currentState;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;
        public void Play(string stateName) => currentState = stateName;
        public void Play(string stateName, int layer) => Play(stateName);
        /// <summary>
        /// The layer and normalizedTime are ignored; only the state name is kept.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
        public void Stop() { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { stateName = currentState };
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0f;
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters.Remove(name);
    }
    public class Animation : Behaviour
    {
        public string playing;
        public bool isPlaying => playing != null;
        /// <summary>
        /// With no name, nothing is recorded, so isPlaying stays false; Unity starts the default
        /// clip.
        /// </summary>
        public bool Play() => true;
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop() => playing = null;
        public void Stop(string name) => playing = null;
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2 }
    public class Light : Behaviour { public Color color = Color.white; public float intensity = 1f, range = 10f; public LightType type = LightType.Directional; }
    public class Skybox : Behaviour { public Material material; }
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool loop = true;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() { }
        /// <summary>
        /// Emits nothing here; Unity spawns count particles.
        /// </summary>
        public void Emit(int count) { }
    }
}
