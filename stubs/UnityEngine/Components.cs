// Stand-in for the Unity engine's built-in components (SpriteRenderer, Canvas, Rigidbody2D,
// Collider2D, Animator, AudioSource): not Unity's code. Nothing is drawn or heard; each keeps the
// state the scripts set, and the engine moves bodies, meets triggers and plays animation events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Canvas : Behaviour { }

    /// <summary>Moves its object by velocity each frame.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>A box of the given size round the object's position.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    /// <summary>Keeps its bools by name. The host may give it a looping clip: while enabled, game
    /// time passes through the clip and each event calls its method on the animator's object.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float clipLength;
        public (float time, string method)[] clipEvents = { };
        float clipTime;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;

        internal void Advance(float deltaTime)
        {
            if (!Live || clipLength <= 0)
            {
                clipTime = 0;
                return;
            }
            float from = clipTime;
            clipTime += deltaTime;
            foreach (var clipEvent in clipEvents)
                if (from < clipEvent.time - 1e-4f && clipTime + 1e-4f >= clipEvent.time)
                    Engine.SendToObject(gameObject, clipEvent.method);
            if (clipTime + 1e-4f >= clipLength)
                clipTime -= clipLength;
        }
    }

    /// <summary>Plays nothing; remembers whether it plays and the last one-shot clip.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip lastOneShot;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) => lastOneShot = oneShot;
    }
}
