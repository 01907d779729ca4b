// Stand-in for the Unity engine: the Animator. It keeps the current state, which triggers and Play change; a
// RuntimeAnimatorController holds each state's length and animation events, and the events are
// sent to the animator's GameObject as the state's time passes them, as Unity's animation events are.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public object parameter;
    }

    public class AnimatorState
    {
        public string name;
        public float length = 1f;
        public bool loop;
        /// <summary>The state played when this one ends; none keeps the last frame.</summary>
        public string next;
        public readonly List<AnimationEvent> events = new List<AnimationEvent>();
    }

    public class RuntimeAnimatorController : Object
    {
        public readonly List<AnimatorState> states = new List<AnimatorState>();
        public string defaultState;

        public AnimatorState Find(string stateName) { return states.Find(s => s.name == stateName); }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        AnimatorState current;
        float stateTime;


        /// <summary>A trigger plays the state of the same name, where the controller holds one.</summary>
        public void SetTrigger(string name) { Play(name); }

        public void Play(string stateName) { Play(stateName, -1, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            AnimatorState state = runtimeAnimatorController != null ? runtimeAnimatorController.Find(stateName) : null;
            if (state == null) return;
            current = state;
            stateTime = normalizedTime * state.length;
            if (stateTime <= 0f) Fire(-1f, 0f);
        }

        void Fire(float from, float to)
        {
            foreach (AnimationEvent e in current.events.ToArray())
                if (e.time > from && e.time <= to) gameObject.SendMessage(e.functionName, e.parameter);
        }

        internal static void UpdateAll(float dt)
        {
            foreach (Animator animator in FindObjectsOfType<Animator>())
                if (animator.enabled) animator.Advance(dt * animator.speed);
        }

        void Advance(float dt)
        {
            if (current == null && runtimeAnimatorController != null && runtimeAnimatorController.defaultState != null)
                Play(runtimeAnimatorController.defaultState);
            if (current == null || dt <= 0f) return;
            AnimatorState state = current;
            float from = stateTime;
            stateTime += dt;
            Fire(from, Math.Min(stateTime, state.length));
            if (current != state || stateTime < state.length) return;
            if (state.loop) { stateTime -= state.length; Fire(-1f, stateTime); }
            else if (state.next != null) Play(state.next);
        }
    }
}
