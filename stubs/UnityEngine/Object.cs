// Part of the engine stand-in (stubs/UnityEngine): UnityEngine.Object, the base of every engine object.
using System;

namespace UnityEngine
{
    public class Object
    {
        // Set once the object is really destroyed (end of frame for Destroy); it then compares equal to null.
        internal bool m_destroyed;
        private string m_name = "";

        public string name
        {
            // A destroyed object's name is still read here without a check, whereas Unity throws a
            // MissingReferenceException for it.
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value ?? ""; }

        internal void CheckAlive()
        {
            if (m_destroyed)
                throw new MissingReferenceException("The object of type '" + GetType().Name +
                    "' has been destroyed but you are still trying to access it.");
        }

        public override string ToString()
        {
            return m_destroyed ? "null" : GetName() + " (" + GetType().FullName + ")";
        }

        // == null is true for destroyed objects, as in Unity.
        static bool Compare(Object a, Object b)
        {
            bool aNull = (object)a == null, bNull = (object)b == null;
            if (aNull && bNull) return true;
            if (bNull) return a.m_destroyed;
            if (aNull) return b.m_destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object a, Object b) { return Compare(a, b); }
        public static bool operator !=(Object a, Object b) { return !Compare(a, b); }
        public static implicit operator bool(Object o) { return !Compare(o, null); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object)) return false;
            return Compare(this, o);
        }

        /// <summary>
        /// The hash comes from the managed reference, whereas Unity hashes the instance ID.
        /// </summary>
        public override int GetHashCode() { return base.GetHashCode(); }

        internal Object ShallowClone() { return (Object)MemberwiseClone(); }

        // Instantiate: see Cloner for how hierarchies and components are copied.
        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Cloner.Instantiate(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Instantiate(original, parent, instantiateInWorldSpace, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, null, true, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Instantiate(original, parent, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

        // The active components of type T in the scene.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new System.Collections.Generic.List<T>();
            // Only components are gathered, so FindObjectsOfType<GameObject>() gives an empty
            // array here, whereas Unity returns the active GameObjects.
            foreach (GameObject go in Engine.s_objects)
            {
                if (go.m_destroyed || !go.m_live || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_components)
                    if (c is T t && !c.m_destroyed) found.Add(t);
            }
            return found.ToArray();
        }

        // Destroy is deferred to the end of the frame (or t seconds later), as in Unity.
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            Engine.QueueDestroy(obj, t);
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
