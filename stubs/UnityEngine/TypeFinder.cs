// Part of the engine stand-in (stubs/UnityEngine): finds types by name across the loaded assemblies
// (component names of views, Java class names), loading the program's other assemblies on a miss.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal static class TypeFinder
    {
        static readonly Dictionary<string, Type> s_components = new Dictionary<string, Type>();
        static bool s_loadedAll;

        internal static Type FindType(string fullName)
        {
            Type t = SearchType(fullName);
            if (t == null && LoadAll()) t = SearchType(fullName);
            return t;
        }

        static Type SearchType(string fullName)
        {
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(fullName, false);
                if (t != null) return t;
            }
            return null;
        }

        // A component type by simple or full name; the game's own types win over the engine's.
        internal static Type FindComponent(string name)
        {
            Type t;
            if (s_components.TryGetValue(name, out t)) return t;
            t = SearchComponent(name);
            if (t == null && LoadAll()) t = SearchComponent(name);
            if (t != null) s_components[name] = t;
            return t;
        }

        static Type SearchComponent(string name)
        {
            Assembly engine = typeof(Component).Assembly;
            Type best = null;
            int bestRank = int.MaxValue;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm != engine && !Array.Exists(asm.GetReferencedAssemblies(), n => n.Name == engine.GetName().Name)) continue;
                int rank = asm.GetName().Name == "Assembly-CSharp" ? 0 : asm == engine ? 1 : 2;
                if (rank >= bestRank) continue;
                foreach (Type t in Types(asm))
                {
                    if (t.IsAbstract || !typeof(Component).IsAssignableFrom(t)) continue;
                    if (t.Name != name && t.FullName != name) continue;
                    best = t;
                    bestRank = rank;
                    break;
                }
            }
            return best;
        }

        static Type[] Types(Assembly asm)
        {
            try
            {
                return asm.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return Array.FindAll(e.Types, t => t != null);
            }
        }

        // Once: load the assemblies that the loaded ones reference, and those next to the program.
        static bool LoadAll()
        {
            if (s_loadedAll) return false;
            s_loadedAll = true;
            HashSet<string> seen = new HashSet<string>();
            Queue<Assembly> queue = new Queue<Assembly>();
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                seen.Add(asm.GetName().Name);
                queue.Enqueue(asm);
            }
            while (queue.Count > 0)
            {
                foreach (AssemblyName reference in queue.Dequeue().GetReferencedAssemblies())
                {
                    if (!seen.Add(reference.Name)) continue;
                    Assembly loaded = TryLoad(reference);
                    if (loaded != null) queue.Enqueue(loaded);
                }
            }
            foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try
                {
                    AssemblyName name = AssemblyName.GetAssemblyName(dll);
                    if (seen.Add(name.Name)) TryLoad(name);
                }
                catch (Exception) { }
            }
            return true;
        }

        static Assembly TryLoad(AssemblyName name)
        {
            try { return Assembly.Load(name); }
            catch (Exception) { return null; }
        }

        internal static void Forget()
        {
            s_components.Clear();
            s_loadedAll = false;
        }
    }
}
