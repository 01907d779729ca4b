// Stand-in for the Unity engine: UnityEvent. Persistent calls (those a scene wires, here the host)
// are copied by Instantiate, pointed at the copies; runtime listeners added by AddListener are not.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Imitates UnityEvent: each Invoke runs the persistent calls before the runtime listeners. It
    /// skips calls whose Object target is destroyed and logs a listener's exception. CopyPersistent
    /// rebinds persistent calls to copied targets through the map.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> persistent = new List<Delegate>();
        readonly List<Delegate> runtime = new List<Delegate>();

        /// <summary>The scene's wiring: a call the inspector would hold.</summary>
        public void AddPersistentListener(Delegate call) { persistent.Add(call); }


        protected void AddCall(Delegate call) { runtime.Add(call); }
        protected void RemoveCall(Delegate call) { runtime.Remove(call); }

        protected void InvokeAll(params object[] args)
        {
            List<Delegate> calls = new List<Delegate>(persistent);
            calls.AddRange(runtime);
            foreach (Delegate call in calls)
            {
                if (call.Target is Object target && target == null) continue;
                try { call.DynamicInvoke(call.Method.GetParameters().Length == 0 ? null : args); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }

        internal void CopyPersistent(UnityEventBase from, Dictionary<Object, Object> map)
        {
            persistent.Clear();
            foreach (Delegate call in from.persistent)
            {
                if (call.Target is Object target && map.TryGetValue(target, out Object copy))
                    persistent.Add(Delegate.CreateDelegate(call.GetType(), copy, call.Method));
                else persistent.Add(call);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke() { InvokeAll(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0) { InvokeAll(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { RemoveCall(call); }
        public void Invoke(T0 arg0, T1 arg1) { InvokeAll(arg0, arg1); }
    }
}
