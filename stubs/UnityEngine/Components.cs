// Stand-in for the Unity engine's built-in components and assets (UnityEngine namespace): sound,
// physics, animation and sprites. Art and sound are blank named placeholders; fields marked as the
// stand-in's own are what a scene would hold and the host sets.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>The stand-in's own: every clip that was heard, in order.</summary>
        public List<string> played = new List<string>();

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (enabled && !AudioListener.pause) played.Add(clip?.name);
        }

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (AudioSource)base.CloneFor(owner);
            copy.played = new List<string>();
            return copy;
        }
    }

    public class Collider : Component
    {
        /// <summary>The stand-in's own: a collider is a sphere of this radius around its object.</summary>
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>Hits the nearest active collider along the ray; one that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Engine.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()))
            {
                Vector3 oc = c.transform.position - origin;
                float along = Vector3.Dot(oc, d), miss = Vector3.Dot(oc, oc) - along * along, r2 = c.radius * c.radius;
                if (oc.magnitude <= c.radius || along < 0 || miss > r2) continue;
                float t = along - (float)System.Math.Sqrt(r2 - miss);
                if (t >= best) continue;
                best = t;
                hitInfo = new RaycastHit { point = origin + d * t, distance = t, collider = c };
            }
            return hitInfo.collider != null;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        /// <summary>The stand-in's own: the controller, naming the state that each parameter leads to.</summary>
        public Dictionary<string, string> controller = new Dictionary<string, string>();
        /// <summary>The stand-in's own: the state now playing.</summary>
        public string state = "Idle";

        public void SetBool(string name, bool value)
        {
            if (value) SetTrigger(name);
        }

        public void SetTrigger(string name)
        {
            if (controller.TryGetValue(name, out string next)) state = next;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
    }

    public class Animation : Behaviour
    {
        string clip;
        public bool Play(string animation) { clip = animation; return true; }
        public bool IsPlaying(string name) => clip == name;
    }
}
