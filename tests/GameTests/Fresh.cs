using System.Reflection;
using UnityEngine;

// A new start of the game for each test: an empty scene, and the game's own singletons (the
// "m_instance" of each class) forgotten, as in a new process.
static class Fresh
{
    public static void Start()
    {
        StandIn.Reset();
        foreach (System.Type type in typeof(GameStateMgr).Assembly.GetTypes())
        {
            FieldInfo field = type.GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static);
            if (field != null && !type.ContainsGenericParameters)
                field.SetValue(null, null);
        }
    }
}
