// Stand-in for the Unity engine's built-in components, which are not here: Transform, Light,
// Animator, Animation, Rigidbody, Collider and Physics.Raycast (spheres), AudioSource, the UI
// (Text, Image, Slider) and NavMeshAgent. Each keeps the values the game sets; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
                Engine.Refresh(gameObject);
            }
        }
        public Vector3 position
        {
            // World position ignores every parent's localScale, so localScale moves nothing in
            // this stub; Unity's Transform scales child offsets by the parent's scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>A direct child by name, active or not.</summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightShadows shadows = LightShadows.Soft;
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>The length of the state it plays, as its animation clip would give it.</summary>
        public float stateLength = 1;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        /// <summary>
        /// The length is whatever stateLength holds (1 unless set), not the length of a clip as in
        /// Unity, and layerIndex is ignored.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = stateLength };
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        /// <summary>
        /// The clip name is ignored and isPlaying stays true for good, where Unity's Animation
        /// stops playing when the clip ends.
        /// </summary>
        public void Play(string animation) => isPlaying = true;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    /// <summary>A sphere of radius around its position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider the ray meets within maxDistance; one that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            float best = maxDistance;
            foreach (var c in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>()))
            {
                var oc = origin - c.transform.position;
                float b = Vector3.Dot(oc, d), rest = Vector3.Dot(oc, oc) - c.radius * c.radius, disc = b * b - rest;
                if (rest <= 0 || disc < 0) continue;
                float t = -b - MathF.Sqrt(disc);
                if (t >= 0 && t <= best) { best = t; hitInfo.collider = c; }
            }
            return hitInfo.collider != null;
        }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true until Stop, even with no clip, where Unity's AudioSource stops by
        /// itself at the end of a non-looping clip.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class MeshRenderer : Component { }

    public class MeshFilter : Component { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color;
    }

    public class Image : Component
    {
        float fill;
        /// <summary>Kept within 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Slider : Component
    {
        float current;
        public float minValue;
        public float maxValue = 1;
        /// <summary>Kept within minValue..maxValue.</summary>
        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        /// <summary>
        /// Speed starts at 0, where Unity's NavMeshAgent defaults to 3.5, and this agent moves
        /// nothing itself.
        /// </summary>
        public float speed;
    }
}
