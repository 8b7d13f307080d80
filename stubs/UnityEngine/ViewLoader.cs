// Part of the engine stand-in (stubs/UnityEngine): builds a template GameObject from a view file.
//
// One line an object: its path from the root ("." is the root), then its component type names.
//   .                          MainPanel
//   MoneyInfo/Money/Text       Text
//   !Tips                      Image          <- a leading ! : the object starts inactive
//   "Scroll View/Viewport"     ScrollRect     <- a path with spaces is quoted, or ends at a tab or two spaces
// '#' starts a comment line; parents are created as needed. Every object gets a RectTransform.
// Afterwards the references that Unity's default controls hold are wired by their usual child names,
// and a script's RectTransform field m_rtfX by its child X.
using System;
using System.IO;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class ViewLoader
    {
        internal static GameObject Build(string file, string rootName)
        {
            GameObject root = new GameObject(rootName, true, true);
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(file))
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                bool inactive = false;
                if (line[0] == '!')
                {
                    inactive = true;
                    line = line.Substring(1).TrimStart();
                }
                string path, rest;
                if (line[0] == '"')
                {
                    int end = line.IndexOf('"', 1);
                    if (end < 0) throw new FormatException(file + ":" + lineNo + ": unclosed quote");
                    path = line.Substring(1, end - 1);
                    rest = line.Substring(end + 1);
                }
                else
                {
                    int sep = Separator(line);
                    path = sep < 0 ? line : line.Substring(0, sep);
                    rest = sep < 0 ? "" : line.Substring(sep);
                }
                path = path.Trim();
                if (path.StartsWith("!"))
                {
                    inactive = true;
                    path = path.Substring(1);
                }
                GameObject go = Resolve(root.m_transform, path).m_gameObject;
                if (inactive) go.m_activeSelf = false;
                foreach (string name in rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                {
                    Type t = TypeFinder.FindComponent(name);
                    if (t == null)
                    {
                        Debug.LogError(file + ":" + lineNo + ": no component type named " + name);
                        continue;
                    }
                    if (typeof(Transform).IsAssignableFrom(t)) continue;
                    Component have = go.GetComponent(t);
                    if (have == null || have.GetType() != t) Cloner.FillDefaults(go.AddComponent(t));
                }
            }
            Wire(root);
            return root;
        }

        // The path ends at a tab or two spaces if there is one, else at the first space.
        static int Separator(string line)
        {
            int tab = line.IndexOf('\t'), twoSpaces = line.IndexOf("  ", StringComparison.Ordinal);
            int sep = tab < 0 ? twoSpaces : twoSpaces < 0 ? tab : Math.Min(tab, twoSpaces);
            return sep >= 0 ? sep : line.IndexOf(' ');
        }

        // Finds the object at path below t, creating what is missing.
        static Transform Resolve(Transform t, string path)
        {
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0 || part == ".") continue;
                Transform next = t.Find(part);
                if (next == null)
                {
                    GameObject go = new GameObject(part, true, true);
                    go.m_transform.Attach(t);
                    next = go.m_transform;
                }
                t = next;
            }
            return t;
        }

        static void Wire(GameObject go)
        {
            Transform tf = go.m_transform;
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is Toggle toggle && toggle.group == null)
                {
                    // A toggle joins the toggle group of its nearest ancestor.
                    for (Transform p = tf.m_parent; p != null && toggle.m_Group == null; p = p.m_parent)
                        toggle.m_Group = p.m_gameObject.GetComponent<ToggleGroup>();
                }
                else if (c is Dropdown dd)
                {
                    if (dd.captionText == null) dd.captionText = Find<Text>(tf, "Label");
                    if (dd.template == null)
                    {
                        Transform template = tf.Find("Template");
                        if (template == null)
                        {
                            template = Resolve(tf, "Template");
                            template.m_gameObject.m_activeSelf = false;
                        }
                        dd.template = (RectTransform)template;
                    }
                    if (dd.itemText == null) dd.itemText = Make<Text>(tf, "Template/Viewport/Content/Item/Item Label");
                }
                else if (c is Slider slider && slider.fillRect == null)
                {
                    slider.fillRect = (RectTransform)Make<Image>(tf, "Fill Area/Fill").transform;
                }
                else if (c is ScrollRect sr && sr.content == null)
                {
                    Transform content = tf.Find("Viewport/Content") ?? tf.Find("Content");
                    if (content != null) sr.content = (RectTransform)content;
                }
                else if (c is Camera && go.name == "Main Camera" && go.tag == "Untagged")
                {
                    go.tag = "MainCamera";
                }
                else if (c is MonoBehaviour)
                {
                    // A script's RectTransform set in the editor, m_rtfX, is its child X.
                    foreach (var field in c.GetType().GetFields())
                    {
                        Transform child = field.Name.StartsWith("m_rtf") ? tf.Find(field.Name.Substring(5)) : null;
                        if (child != null && field.FieldType == typeof(RectTransform) && field.GetValue(c) == null)
                            field.SetValue(c, child);
                    }
                }
            }
            foreach (Transform child in tf.m_children.ToArray()) Wire(child.m_gameObject);
        }

        static T Find<T>(Transform t, string path) where T : Component
        {
            Transform f = t.Find(path);
            return f == null ? null : f.m_gameObject.GetComponent<T>();
        }

        static T Make<T>(Transform t, string path) where T : Component
        {
            GameObject go = Resolve(t, path).m_gameObject;
            T c = go.GetComponent<T>();
            return c != null ? c : go.AddComponent<T>();
        }
    }
}
