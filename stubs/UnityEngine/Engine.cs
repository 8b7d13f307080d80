// Part of the engine stand-in (stubs/UnityEngine): the scene, the lifecycle, coroutines and deferred
// destroys. Internal; StandIn drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        internal static bool s_inEndOfFrame;

        // ---- activation ----

        // Re-applies the "active in the scene" state of go and its subtree after a change, running
        // Awake/OnEnable or OnDisable on the components whose state flipped.
        internal static void Refresh(GameObject go)
        {
            if (go.m_destroyed) return;
            Transform parent = go.m_transform.m_parent;
            bool live = go.m_activeSelf && !go.m_dying && (parent == null ? !go.m_isTemplate : parent.m_gameObject.m_live);
            if (live == go.m_live) return;
            go.m_live = live;
            foreach (Component c in go.m_components.ToArray())
            {
                if (go.m_live != live) break;
                if (c.m_destroyed || !(c is MonoBehaviour mb)) continue;
                if (live) mb.BecameLive(); else mb.BecameDead();
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
                if (child.m_parent == go.m_transform) Refresh(child.m_gameObject);
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_methods.TryGetValue(type, out byName)) s_methods[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found)) return found;
            // Most derived first; private methods of base classes count too, as in Unity.
            List<MethodInfo> methods = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    RuntimeMethodHandle baseMethod = m.GetBaseDefinition().MethodHandle;
                    if (methods.Exists(x => x.GetBaseDefinition().MethodHandle == baseMethod)) continue; // overridden lower down
                    methods.Add(m);
                }
            }
            return byName[name] = methods.ToArray();
        }

        // Runs a lifecycle message (no arguments); exceptions are logged, as Unity does.
        internal static void Send(MonoBehaviour mb, string message)
        {
            foreach (MethodInfo m in Methods(mb.GetType(), message))
            {
                if (m.GetParameters().Length != 0) continue;
                object result = Call(mb, m, null);
                if (message == "Start" && result is IEnumerator e && !mb.m_destroyed) StartCoroutine(mb, e, null);
                return;
            }
        }

        // SendMessage: a method of that name taking the value, or taking nothing.
        internal static bool Invoke(MonoBehaviour mb, string name, object value)
        {
            MethodInfo parameterless = null;
            foreach (MethodInfo m in Methods(mb.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    Call(mb, m, new object[] { value });
                    return true;
                }
                if (ps.Length == 0 && parameterless == null) parameterless = m;
            }
            if (parameterless == null) return false;
            Call(mb, parameterless, null);
            return true;
        }

        static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // ---- frame phases ----

        internal static void RunStarts()
        {
            // If behaviours keep creating new behaviours from Start, those still waiting after 100
            // rounds get their Start only on the next call; Unity sets no such round limit.
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                {
                    if (mb.m_started || !mb.m_enableCalled || mb.m_destroyed) continue;
                    mb.m_started = true;
                    any = true;
                    Send(mb, "Start");
                }
                if (!any) break;
            }
        }

        internal static void RunUpdates(string message)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (mb.m_started && mb.m_enableCalled && !mb.m_destroyed) Send(mb, message);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.m_destroyed || !owner.m_gameObject.m_live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, name);
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName, object value)
        {
            foreach (MethodInfo m in Methods(owner.GetType(), methodName))
            {
                if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
                int n = m.GetParameters().Length;
                if (n > 1) continue;
                IEnumerator e = (IEnumerator)Call(owner, m, n == 1 ? new object[] { value } : null);
                return e == null ? null : StartCoroutine(owner, e, methodName);
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        // Stops the owner's coroutines: all of them, or those matching the name, enumerator or handle.
        internal static void StopCoroutines(MonoBehaviour owner, string name, IEnumerator routine, Coroutine handle)
        {
            foreach (Coroutine co in s_coroutines)
            {
                if (co.m_owner != owner || co.m_done) continue;
                if (name != null && co.m_methodName != name) continue;
                if (routine != null && co.m_routine != routine) continue;
                if (handle != null && co != handle) continue;
                co.m_done = true;
            }
        }

        // Runs the coroutine until its next yield and records what it waits for.
        static void Step(Coroutine co)
        {
            co.m_waitFor = null;
            co.m_waitEndOfFrame = false;
            co.m_resumeTime = 0f;
            while (!co.m_done)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    co.m_done = true;
                    Debug.LogException(e);
                    return;
                }
                if (co.m_done) return;
                if (!more)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) co.m_done = true;
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    co.m_stack.Push(nested); // runs at once; the outer one waits for its end
                    continue;
                }
                // Any other yielded value, null included, resumes on the next frame; in Unity an
                // AsyncOperation waits for its operation to finish and WaitForFixedUpdate waits
                // for the physics step.
                co.m_resumeFrame = Time.frameCount + 1;
                if (yielded is WaitForSeconds wait)
                {
                    co.m_resumeTime = Time.time + wait.m_Seconds;
                }
                else if (yielded is WaitForEndOfFrame)
                {
                    co.m_waitEndOfFrame = true;
                    co.m_resumeFrame = s_inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                }
                else if (yielded is Coroutine other)
                {
                    co.m_waitFor = other;
                }
                return;
            }
        }

        internal static void RunCoroutines(bool endOfFrame)
        {
            s_inEndOfFrame = endOfFrame;
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done) continue;
                if (co.m_owner.m_destroyed) { co.m_done = true; continue; }
                if (co.m_waitEndOfFrame != endOfFrame || Time.frameCount < co.m_resumeFrame) continue;
                if (co.m_waitFor != null && !co.m_waitFor.m_done) continue;
                if (Time.time < co.m_resumeTime) continue;
                Step(co);
            }
            s_inEndOfFrame = false;
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            s_pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void RunDestroys()
        {
            // Destroys queued by OnDestroy or OnDisable callbacks are run in further passes, up to
            // 10 in one call; any left after that wait for the next call, while Unity sets no such
            // pass limit.
            for (int pass = 0; pass < 10 && s_pendingDestroy.Count > 0; pass++)
            {
                List<Object> due = new List<Object>();
                for (int i = 0; i < s_pendingDestroy.Count; i++)
                {
                    if (s_pendingDestroy[i].Value > Time.time) continue;
                    due.Add(s_pendingDestroy[i].Key);
                    s_pendingDestroy.RemoveAt(i--);
                }
                if (due.Count == 0) break;
                foreach (Object o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> all = new List<GameObject>();
                Subtree(go, all);
                foreach (GameObject g in all) g.m_dying = true;
                Refresh(go); // OnDisable for what was active
                foreach (GameObject g in all)
                    foreach (Component c in g.m_components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) Send(mb, "OnDestroy");
                Transform parent = go.m_transform.m_parent;
                if (parent != null) parent.m_children.Remove(go.m_transform);
                go.m_transform.m_parent = null;
                foreach (GameObject g in all)
                {
                    g.m_live = false;
                    foreach (Component c in g.m_components) MarkDestroyed(c);
                    g.m_destroyed = true;
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    if (mb.m_enableCalled)
                    {
                        mb.m_enableCalled = false;
                        Send(mb, "OnDisable");
                    }
                    if (mb.m_awoken) Send(mb, "OnDestroy");
                }
                if (comp.m_gameObject != null) comp.m_gameObject.m_components.Remove(comp);
                MarkDestroyed(comp);
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        static void MarkDestroyed(Component c)
        {
            c.m_destroyed = true;
            if (c is MonoBehaviour mb) StopCoroutines(mb, null, null, null);
        }

        static void Subtree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform t in go.m_transform.m_children) Subtree(t.m_gameObject, all);
        }

        internal static void Compact()
        {
            s_objects.RemoveAll(o => o.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // Destroys every scene object now and forgets all state (StandIn.Reset).
        internal static void Clear()
        {
            foreach (GameObject go in s_objects.ToArray())
                if (!go.m_destroyed && go.m_transform.m_parent == null && !go.m_isTemplate) DestroyNow(go);
            foreach (GameObject go in s_objects) go.m_destroyed = true;
            s_objects.Clear();
            s_behaviours.Clear();
            foreach (Coroutine co in s_coroutines) co.m_done = true;
            s_coroutines.Clear();
            s_pendingDestroy.Clear();
            s_inEndOfFrame = false;
        }
    }
}
