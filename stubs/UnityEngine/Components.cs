// Stand-in for the Unity engine; it is not Unity. The components that the scripts use, holding
// state only: no physics, sound or drawing happens.
namespace UnityEngine
{
    /// <summary>Each fixed step the engine moves its transform by velocity × fixedDeltaTime.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;

        /// <summary>Mass 1: the force changes the velocity over one fixed step.</summary>
        public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime; }
    }

    public class Collider2D : Behaviour
    {
        public PhysicsMaterial2D sharedMaterial;
    }

    public class PhysicsMaterial2D : Object { }

    public class HingeJoint2D : Behaviour { }

    public class SpringJoint2D : Behaviour { }

    /// <summary>What the host hands a part with SendMessage("OnCollisionEnter2D", …).</summary>
    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    /// <summary>Alive until 1 s of game time has passed since it was made.</summary>
    public class ParticleSystem : Component
    {
        internal float born;

        public bool IsAlive() { return Engine.gameTime - born < 1; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public bool isPlaying;
        public AudioClip lastOneShot;
        public float lastOneShotVolume;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastOneShot = clip;
            lastOneShotVolume = volumeScale;
        }
    }

    public class AnimationClip : Object { }

    public class Animator : Behaviour
    {
        /// <summary>The state it last played.</summary>
        public string state;

        public void Play(string stateName) { state = stateName; }
    }
}
