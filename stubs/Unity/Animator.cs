// Stand-in for UnityEngine's Animator, Animation, clips and StateMachineBehaviour: a played state runs one second of game time.
using System;
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine
{
    public class Motion : Object { }
    public sealed class AnimationClip : Motion
    {
        readonly List<AnimationEvent> list = new List<AnimationEvent>();
        /// <summary>
        /// Every clip lasts one second here, unlike Unity, where length is the clip's own duration
        /// in seconds.
        /// </summary>
        public float length { get { return 1f; } }
        public AnimationEvent[] events { get { return list.ToArray(); } set { list.Clear(); if (value != null) list.AddRange(value); } }
        public void AddEvent(AnimationEvent evt) { list.Add(evt); }
    }
    public sealed class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
    }
    // The host may set the clips a controller asset would hold.
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorClipInfo { public AnimationClip clip { get; internal set; } }
    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime { get; internal set; }
        /// <summary>
        /// Fixed at one second, unlike Unity, which reports the current state's length.
        /// </summary>
        public float length { get { return 1f; } }
        public int shortNameHash { get { return Animator.StringToHash(name ?? ""); } }
        public bool IsName(string name) { return this.name != null && (name == this.name || name == "Base Layer." + this.name); }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // The state graph lives in assets, so the stand-in follows one rule in its place: setting a bool "is<state>" from false
    // to true plays <state>. A state ends after one second (normalizedTime stays at 1): the clip of that name fires its
    // events, then every StateMachineBehaviour gets OnStateExit.
    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        [NonSerialized] readonly Dictionary<int, float> values = new Dictionary<int, float>();
        List<string> types = new List<string>();
        [NonSerialized] List<StateMachineBehaviour> behaviours;
        [NonSerialized] string state;
        [NonSerialized] float t;
        [NonSerialized] bool ended;
        RuntimeAnimatorController controller;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller ?? (controller = new RuntimeAnimatorController()); }
            set { controller = value; }
        }

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            names[(int)h] = name;
            return (int)h;
        }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value)
        {
            bool was = GetBool(id);
            values[id] = value ? 1 : 0;
            string n;
            if (value && !was && names.TryGetValue(id, out n) && n.StartsWith("is") && n.Length > 2) Play(n.Substring(2), 0, 0);
        }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { float v; return values.TryGetValue(id, out v) && v != 0; }
        /// <summary>
        /// A trigger is only stored as 1 and is never cleared, unlike Unity, where a transition
        /// consumes it; setting one plays no state.
        /// </summary>
        public void SetTrigger(string name) { values[StringToHash(name)] = 1; }
        public void SetInteger(string name, int value) { values[StringToHash(name)] = value; }
        public int GetInteger(string name) { float v; values.TryGetValue(StringToHash(name), out v); return (int)v; }
        public void SetFloat(string name, float value) { values[StringToHash(name)] = value; }
        public float GetFloat(string name) { float v; values.TryGetValue(StringToHash(name), out v); return v; }

        // Stand-in hook: the StateMachineBehaviours the controller asset would hold (copied as types on Instantiate).
        public T AddBehaviour<T>() where T : StateMachineBehaviour, new()
        {
            T b = new T();
            Behaviours().Add(b);
            types.Add(typeof(T).AssemblyQualifiedName);
            return b;
        }
        List<StateMachineBehaviour> Behaviours()
        {
            if (behaviours == null) behaviours = types.ConvertAll(n => (StateMachineBehaviour)Activator.CreateInstance(Type.GetType(n)));
            return behaviours;
        }
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            var r = new List<T>();
            foreach (StateMachineBehaviour b in Behaviours()) if (b is T) r.Add((T)b);
            return r.ToArray();
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            if (state != null && !ended) { ended = true; Exit(); }
            state = stateName;
            t = normalizedTime;
            ended = false;
            AnimatorStateInfo info = Info();
            foreach (StateMachineBehaviour b in Behaviours().ToArray()) b.OnStateEnter(this, info, 0);
        }
        /// <summary>
        /// Rebind and StartPlayback do nothing in this stub; in Unity, Rebind rebinds the animated
        /// properties and resets the animator's state.
        /// </summary>
        public void Rebind() { }
        public void StartPlayback() { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return Info(); }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new[] { new AnimatorClipInfo { clip = Clip(state) ?? new AnimationClip { name = state ?? "" } } };
        }

        AnimatorStateInfo Info() { return new AnimatorStateInfo { name = state, normalizedTime = t }; }
        AnimationClip Clip(string name) { return Array.Find(runtimeAnimatorController.animationClips, c => c != null && c.name == name); }
        void Exit()
        {
            AnimatorStateInfo info = Info();
            foreach (StateMachineBehaviour b in Behaviours().ToArray()) b.OnStateExit(this, info, 0);
        }

        internal void Advance(float dt)
        {
            if (state == null || ended) return;
            t += dt * speed;
            if (speed >= 0 ? t < 1f : t > 0f) return;
            t = speed >= 0 ? 1f : 0f;
            ended = true;
            AnimationClip clip = Clip(state);
            if (clip != null) foreach (AnimationEvent e in clip.events) foreach (MonoBehaviour m in GetComponents<MonoBehaviour>()) Player.Send(m, e.functionName);
            Exit();
        }
    }

    // Legacy Animation: a played clip runs one second of game time.
    public sealed class Animation : Behaviour
    {
        [NonSerialized] string clip = "";
        [NonSerialized] float start = float.NegativeInfinity;
        public bool Play() { return Play(clip); }
        /// <summary>
        /// Always answers true, even for a clip the object lacks; Unity returns false when there is
        /// no clip to play.
        /// </summary>
        public bool Play(string animation) { clip = animation; start = Time.time; return true; }
        /// <summary>
        /// Counts as playing for one second of game time after Play, whatever the clip's real
        /// length.
        /// </summary>
        public bool IsPlaying(string name) { return name == clip && Time.time - start < 1f; }
    }
}
