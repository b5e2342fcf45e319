// Stand-in for the Unity engine: legacy Animation keeps which clips play, each 1 s long, and moves no bones.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default, Once, Loop, ClampForever
    }

    public enum AnimationBlendMode
    {
        Blend, Additive
    }

    public class AnimationState
    {
        public string name;
        public int layer;
        public WrapMode wrapMode;
        public float speed = 1, normalizedSpeed = 1;
        public AnimationBlendMode blendMode;
        internal bool playing, queued;
        internal float time;
    }

    public class Animation : Component, System.Collections.IEnumerable
    {
        public WrapMode wrapMode;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>The state of a clip, made on first use with the Animation's wrapMode.</summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state))
                {
                    states[name] = state = new AnimationState { name = name, wrapMode = wrapMode };
                }
                return state;
            }
        }

        public System.Collections.IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();

        public bool IsPlaying(string name) => this[name].playing;

        /// <summary>Starts the clip from its beginning and stops the others on its layer.</summary>
        public void Play(string name)
        {
            AnimationState state = this[name];
            foreach (AnimationState other in states.Values.Where(s => s.layer == state.layer))
            {
                other.playing = false;
            }
            state.playing = true;
            state.queued = false;
            state.time = 0;
        }

        public void CrossFade(string name)
        {
            if (!IsPlaying(name))
            {
                Play(name);
            }
        }

        /// <summary>Plays the clip once nothing else plays on its layer.</summary>
        public void CrossFadeQueued(string name, float fadeLength) => this[name].queued = true;

        /// <summary>A clip blended to weight 0 stops; the fade is not timed.</summary>
        public void Blend(string name, float targetWeight, float fadeLength = 0.3f) => this[name].playing = targetWeight > 0;

        public void Stop()
        {
            foreach (AnimationState state in states.Values)
            {
                state.playing = state.queued = false;
            }
        }

        public void SyncLayer(int layer)
        {
        }

        void Update()
        {
            foreach (AnimationState state in states.Values.ToList())
            {
                if (state.playing && (state.time += Time.deltaTime * state.speed) >= 1 && state.wrapMode == WrapMode.Once)
                {
                    state.playing = false;
                }
                if (state.queued && !states.Values.Any(s => s.playing && s.layer == state.layer))
                {
                    Play(state.name);
                }
            }
        }
    }
}
