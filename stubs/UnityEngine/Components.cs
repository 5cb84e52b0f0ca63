// Stand-in for the Unity engine: the built-in components the scripts use. There is no renderer,
// physics step or audio device: each keeps the state the scripts set and read.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
    }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    /// <summary>
    /// The clips are missing art: every state is a blank clip of CLIP_LENGTH seconds.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        public const float CLIP_LENGTH = 1f;

        private string m_state;
        private float m_stateStart;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (stateName == m_state && float.IsNegativeInfinity(normalizedTime))
            {
                return;
            }
            m_state = stateName;
            m_stateStart = Time.time - Math.Max(0f, normalizedTime) * CLIP_LENGTH;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = m_state == null ? 0f : (Time.time - m_stateStart) / CLIP_LENGTH };
        }
    }

    /// <summary>Forces act at once, as impulses on a body of unit mass.</summary>
    public sealed class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        public float angularVelocity;

        public void AddForce(Vector2 force)
        {
            velocity = velocity + force;
        }

        public void AddTorque(float torque)
        {
            angularVelocity += torque;
        }
    }

    public sealed class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    /// <summary>Prints each sound it is given to the log.</summary>
    public sealed class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Debug.Log("[audio] " + clip.name + " " + volumeScale);
        }
    }
}
