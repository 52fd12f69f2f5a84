// Stand-in for Unity's renderers, particles, audio and Animator. Nothing is drawn or heard: they keep
// the state the game sets and reads. The Animator runs clips that a scene gives it (stand-in only):
// setting a clip's parameter plays it and sends its events to the behaviours on the animator's
// object after each event's time, as Unity's animation events do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    // Alive for its duration after it starts, or for ever while it loops (each cycle starts again at
    // the end of the last, so one that stops looping ends with its cycle).
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        [NonSerialized] float age;

        public bool IsAlive() { return !destroyed && (loop || age < duration); }

        internal override void EngineUpdate() { age = loop ? (age + Time.deltaTime) % duration : age + Time.deltaTime; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        [NonSerialized] bool playing, paused;
        [NonSerialized] float playedFor;
        // Stand-in only: the last clip played with PlayOneShot, for the host to show.
        [NonSerialized] public AudioClip lastOneShot;

        public bool isPlaying { get { return playing && !paused; } }

        public void Play()
        {
            playing = true;
            paused = false;
            playedFor = 0;
        }

        public void Stop() { playing = false; }

        public void Pause() { paused = playing; }

        public void UnPause() { paused = false; }

        public void PlayOneShot(AudioClip oneShot, float volumeScale) { lastOneShot = oneShot; }

        internal override void EngineUpdate()
        {
            if (!isPlaying || loop || clip == null || clip.length <= 0) return;
            playedFor += Time.deltaTime;
            if (playedFor >= clip.length) playing = false;
        }
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;

        public AnimationEvent() { }

        public AnimationEvent(float time, string functionName)
        {
            this.time = time;
            this.functionName = functionName;
        }
    }

    // Stand-in fields: what plays the clip (a parameter, or none for the state the animator starts in),
    // the value a bool parameter must take, whether it repeats while the parameter keeps that value,
    // and a float parameter that scales its speed.
    public class AnimationClip : Object
    {
        public string parameter;
        public bool value = true;
        public bool loop;
        public float length = 1f;
        public string speedParameter;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public AnimatorUpdateMode updateMode;
        public List<AnimationClip> clips = new List<AnimationClip>();
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] readonly List<KeyValuePair<AnimationClip, float>> playing = new List<KeyValuePair<AnimationClip, float>>();

        // Stand-in only: the scene gives the animator its clips.
        public AnimationClip AddClip(string parameter, float length, params AnimationEvent[] events)
        {
            AnimationClip clip = new AnimationClip { name = parameter ?? "Default", parameter = parameter, length = length, events = events };
            clips.Add(clip);
            return clip;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            if (Play(name, true)) parameters[name] = false;
        }

        public void SetBool(string name, bool value)
        {
            bool old = GetBool(name);
            parameters[name] = value;
            playing.RemoveAll(p => p.Key.parameter == name && p.Key.loop && p.Key.value != value);
            if (old != value || !playing.Exists(p => p.Key.parameter == name)) Play(name, value);
        }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }

        public void SetFloat(string name, float value) { parameters[name] = value; }

        float GetFloat(string name, float fallback) { return parameters.TryGetValue(name, out object v) && v is float f ? f : fallback; }

        bool Play(string parameter, bool value)
        {
            bool any = false;
            foreach (AnimationClip clip in clips)
            {
                if (clip.parameter != parameter || clip.value != value) continue;
                playing.RemoveAll(p => p.Key == clip);
                playing.Add(new KeyValuePair<AnimationClip, float>(clip, 0f));
                any = true;
            }
            return any;
        }

        internal override void EngineEnable()
        {
            playing.Clear();
            Play(null, true);
        }

        internal override void EngineUpdate()
        {
            float step = (updateMode == AnimatorUpdateMode.UnscaledTime ? Host.frameTime : Time.deltaTime) * speed;
            foreach (KeyValuePair<AnimationClip, float> entry in playing.ToArray())
            {
                AnimationClip clip = entry.Key;
                float before = entry.Value;
                float after = before + step * (clip.speedParameter == null ? 1f : GetFloat(clip.speedParameter, 1f));
                if (after == before) continue;
                bool ends = after >= clip.length;
                int index = playing.IndexOf(entry);
                if (index < 0) continue;
                bool again = ends && clip.loop && (clip.parameter == null || GetBool(clip.parameter) == clip.value);
                if (ends && !again) playing.RemoveAt(index);
                else playing[index] = new KeyValuePair<AnimationClip, float>(clip, ends ? 0f : after);
                foreach (AnimationEvent e in clip.events)
                {
                    if (e.time >= before && (e.time < after || ends) && !destroyed) Host.SendToObject(gameObject, e.functionName);
                }
            }
        }
    }
}
