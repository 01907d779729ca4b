// Stand-in for the Unity engine: the player loop. Keeps the scene's objects, calls the script
// messages found by reflection, runs coroutines and Invokes, and offers the host a hook
// (Engine.Step / Engine.Run) to advance time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methodCache = new Dictionary<(Type, string, Type), MethodInfo>();

        public static int frameCount { get; private set; }

        class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        /// <summary>Forgets every object and timer: a fresh, empty scene.</summary>
        public static void Reset()
        {
            gameObjects.Clear();
            behaviours.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            frameCount = 0;
            Time.time = 0f;
            Input.Clear();
            Physics2D.Clear();
        }

        /// <summary>Keeps an object outside the scene, as a prefab: it runs no messages.</summary>
        public static void KeepOutsideScene(GameObject go)
        {
            go.outsideScene = true;
            Refresh(go);
        }

        /// <summary>Runs the frame loop for that much game time, in fixed steps.</summary>
        public static void Run(float seconds)
        {
            // Time only advances in whole fixed steps, one per frame: 0.5 s at the default 0.02
            // runs 25 frames, and any amount under one step still runs one. Unity's frames instead
            // last as long as real time takes.
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / Time.fixedDeltaTime));
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>One frame: Start, FixedUpdate, physics, the host's input (as the event system's), Update, coroutines, Invoke, LateUpdate, destroys.</summary>
        public static void Step(Action input = null)
        {
            // Each frame here runs FixedUpdate exactly once and deltaTime always equals
            // fixedDeltaTime, whereas Unity runs FixedUpdate zero or more times per frame and
            // measures deltaTime from real time.
            Time.deltaTime = Time.fixedDeltaTime;
            RunStarts();
            CallAll("FixedUpdate");
            Physics2D.Simulate(Time.fixedDeltaTime);
            ResumeCoroutines(Phase.Fixed);
            Time.time += Time.deltaTime;
            frameCount++;
            RunStarts();
            input?.Invoke();
            CallAll("Update");
            ResumeCoroutines(Phase.Update);
            RunInvokes();
            Animator.UpdateAll(Time.deltaTime);
            CallAll("LateUpdate");
            // WaitForEndOfFrame resumes here, after LateUpdate and before destroys; Unity resumes
            // it after the frame is rendered, and nothing is rendered here.
            ResumeCoroutines(Phase.EndOfFrame);
            RunDestroys();
            Input.EndFrame();
        }

        internal static IEnumerable<GameObject> AllGameObjects() { return gameObjects.ToArray(); }

        internal static void Register(GameObject go) { gameObjects.Add(go); }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
        }

        internal static object NewInstance(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        internal static List<T> FindObjects<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (GameObject go in gameObjects.ToArray())
            {
                if (!go.Live) continue;
                if (go is T g) list.Add(g);
                foreach (Component c in go.components)
                    if (!c.destroyed && c is T t) list.Add(t);
            }
            return list;
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, Type argType = null)
        {
            if (methodCache.TryGetValue((type, name, argType), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsAbstract) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && (argType == null || ps[0].ParameterType.IsAssignableFrom(argType))))
                    {
                        if (found == null || ps.Length > 0) found = m;
                    }
                }
            }
            methodCache[(type, name, argType)] = found;
            return found;
        }

        /// <summary>Calls a message on an object as Unity does; an exception is logged, not thrown.</summary>
        internal static object CallMessage(object target, string name, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name, arg?.GetType());
            if (m == null) return null;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Any message that returns IEnumerator becomes a coroutine here, Update included;
                // Unity accepts this for Start and some event messages but reports an error for
                // Update.
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.enableCalled && mb.started && !mb.destroyed && mb.owner.Live)
                    CallMessage(mb, message);
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb.started || !mb.enableCalled || mb.destroyed) continue;
                    mb.started = true;
                    CallMessage(mb, "Start");
                }
            }
        }

        /// <summary>Brings every behaviour under go in line with its object's state: Awake, OnEnable, OnDisable.</summary>
        internal static void Refresh(GameObject go, bool recurse = true)
        {
            bool live = go.Live;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b) || c.destroyed) continue;
                if (live && !b.awoken)
                {
                    b.awoken = true;
                    if (b is MonoBehaviour) CallMessage(b, "Awake");
                    if (!go.Live) { live = false; }
                }
                bool shouldRun = live && b.enabledFlag && !b.destroyed;
                if (shouldRun && !b.enableCalled)
                {
                    b.enableCalled = true;
                    if (b is MonoBehaviour mb)
                    {
                        if (!mb.started) pendingStart.Add(mb);
                        CallMessage(mb, "OnEnable");
                    }
                }
                else if (!shouldRun && b.enableCalled)
                {
                    b.enableCalled = false;
                    if (b is MonoBehaviour mb) CallMessage(mb, "OnDisable");
                }
                if (!live && b is MonoBehaviour stopped)
                {
                    StopCoroutines(stopped);
                    CancelInvoke(stopped, null);
                }
                live = go.Live;
            }
            if (!recurse) return;
            foreach (Transform child in go.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        // ---- Instantiate and Destroy ----

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldStays)
        {
            if (original is ScriptableObject so)
            {
                ScriptableObject copy = (ScriptableObject)NewInstance(so.GetType());
                Serializer.CopyFields(so, copy, new Dictionary<Object, Object> { { so, copy } });
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original is Component comp ? comp.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneHierarchy(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    Serializer.CopyFields(from, pair.Value, map);
            clone.name = source.name + "(Clone)";
            Transform t = clone.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            if (parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
                if (worldStays && !position.HasValue) t.position = source.transform.position;
            }
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            Refresh(clone);
            return map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            clone.activeSelfFlag = source.activeSelfFlag;
            clone.tag = source.tag;
            clone.layer = source.layer;
            map[source] = clone;
            map[source.transform] = clone.transform;
            if (source.transform is RectTransform rs)
            {
                RectTransform rc = (RectTransform)clone.transform;
                rc.anchoredPosition = rs.anchoredPosition;
                rc.sizeDelta = rs.sizeDelta;
                rc.anchorMin = rs.anchorMin;
                rc.anchorMax = rs.anchorMax;
                rc.pivot = rs.pivot;
            }
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)NewInstance(c.GetType());
                copy.gameObject = clone;
                if (c is Behaviour b) ((Behaviour)copy).enabledFlag = b.enabledFlag;
                clone.components.Add(copy);
                Register(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CloneHierarchy(child.gameObject, map);
                Transform ct = childClone.transform;
                ct.parentTransform = clone.transform;
                clone.transform.children.Add(ct);
                ct.localPosition = child.localPosition;
                ct.localRotation = child.localRotation;
                ct.localScale = child.localScale;
            }
            return clone;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
        }

        static void RunDestroys()
        {
            KeyValuePair<float, Object>[] due = destroyQueue.FindAll(d => d.Key <= Time.time).ToArray();
            destroyQueue.RemoveAll(d => d.Key <= Time.time);
            foreach (KeyValuePair<float, Object> d in due) DestroyNow(d.Value);
        }

        /// <summary>As the engine: every OnDisable, then every OnDestroy under obj runs while all of it is still there; then it is gone.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            List<Object> gone = new List<Object>();
            Collect(obj, gone);
            foreach (Object o in gone)
            {
                if (!(o is MonoBehaviour mb)) continue;
                if (mb.enableCalled) { mb.enableCalled = false; CallMessage(mb, "OnDisable"); }
                StopCoroutines(mb);
                CancelInvoke(mb, null);
            }
            foreach (Object o in gone)
                if (o is MonoBehaviour mb && mb.awoken) CallMessage(mb, "OnDestroy");
            foreach (Object o in gone)
            {
                o.destroyed = true;
                if (o is Behaviour b) b.enableCalled = false;
                if (o is MonoBehaviour mb) behaviours.Remove(mb);
                if (o is GameObject go)
                {
                    if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                    gameObjects.Remove(go);
                }
            }
            if (obj is Component c) c.gameObject.components.Remove(c);
        }

        static void Collect(Object obj, List<Object> gone)
        {
            gone.Add(obj);
            if (!(obj is GameObject go)) return;
            foreach (Component c in go.components.ToArray()) Collect(c, gone);
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, gone);
        }

        // ---- coroutines ----

        internal enum Phase { Update, Fixed, EndOfFrame }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            co.stack.Push(routine);
            if (!owner.owner.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                // Unity logs the same error; here the caller still gets a handle that is already
                // done, so a coroutine yielding it resumes at its next Update check.
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingOn = current;
                co.readyFrame = frameCount + 1;
                if (current is WaitForSeconds wait) co.resumeTime = Time.time + wait.seconds;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static void ResumeCoroutines(Phase phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                object w = co.waitingOn;
                bool ready;
                if (w is WaitForFixedUpdate) ready = phase == Phase.Fixed;
                else if (w is WaitForEndOfFrame) ready = phase == Phase.EndOfFrame;
                else if (phase != Phase.Update) ready = false;
                else if (w is WaitForSeconds) ready = Time.time >= co.resumeTime - 0.0001f;
                else if (w is Coroutine other) ready = other.done;
                else if (w is CustomYieldInstruction custom) ready = !custom.keepWaiting;
                else ready = frameCount >= co.readyFrame;
                if (ready) Advance(co);
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, object routine)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)owner && (co == routine || co.routine == routine)) Finish(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (ReferenceEquals(co.owner, owner)) Finish(co);
        }

        // ---- Invoke ----

        internal static void Invoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.target, target) && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (entry.time > Time.time + 0.0001f || !invokes.Contains(entry)) continue;
                invokes.Remove(entry);
                if (!entry.target.destroyed) CallMessage(entry.target, entry.method);
            }
        }
    }
}
