// Part of the engine stand-in (stubs/UnityEngine): StandIn, the stand-in's own driver. Not a Unity API.
// It runs frames over simulated time, takes work from other threads onto the main thread, builds views
// into GameObjects, and plays the user's clicks, drags and typing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class StandIn
    {
        static readonly object s_lock = new object();
        static readonly Queue<Action> s_posted = new Queue<Action>();
        static int s_pending;    // background jobs not finished yet
        static int s_generation; // bumped by Reset, so late results of old jobs are dropped
        static string s_sourceFolder;
        static bool s_searched;
        static string s_prefsPath;

        // ---- frames ----

        // Simulated seconds per frame.
        public static float FrameDelta { get; set; } = 1f / 30f;

        // How long (real seconds) a frame waits for unfinished background work (e.g. a WWW request)
        // before it runs anyway; 0 never waits. Waiting makes a reply arrive within one simulated frame.
        public static float BackgroundWaitSeconds { get; set; } = 10f;

        // One frame: Start, posted actions, FixedUpdate, Update, coroutines, LateUpdate, end-of-frame
        // coroutines, then the destroys that are due.
        public static void RunFrame()
        {
            WaitForBackground();
            Time.Advance(FrameDelta);
            // Start first: in Unity the Starts run before the Updates that deliver BestHTTP replies.
            Engine.RunStarts();
            RunPosted();
            Time.s_inFixedUpdate = true;
            for (int i = 0; Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 1e-6; i++)
            {
                if (i == 20) { Time.s_fixedTime = Time.s_time; break; }
                Time.s_fixedTime += Time.fixedDeltaTime;
                Engine.RunUpdates("FixedUpdate");
            }
            Time.s_inFixedUpdate = false;
            Engine.RunUpdates("Update");
            Engine.RunCoroutines(false);
            Engine.RunUpdates("LateUpdate");
            Engine.RunCoroutines(true);
            Engine.RunDestroys();
            Engine.Compact();
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) RunFrame();
        }

        // Runs frames until done() is true (checked before each frame); false if maxFrames ran out.
        public static bool RunUntil(Func<bool> done, int maxFrames = 1000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                RunFrame();
            }
            return done();
        }

        // Destroys every scene object (running OnDisable/OnDestroy) and clears the engine's state:
        // lifecycle lists, coroutines, queued work, time, loaded resources, cached prefs, quit flag.
        public static void Reset()
        {
            Engine.Clear();
            lock (s_lock)
            {
                s_generation++;
                s_pending = 0;
                s_posted.Clear();
            }
            Resources.Clear();
            Time.Reset();
            PlayerPrefs.Unload();
            Application.Reset();
            QuitRequested = false;
            OpenedUrls.Clear();
            AudioListener.volume = 1f;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            EventSystem.current = null;
        }

        // ---- main-thread work ----

        // Runs action on the main thread at the start of the next frame; callable from any thread.
        public static void Post(Action action)
        {
            lock (s_lock)
            {
                s_posted.Enqueue(action);
                Monitor.PulseAll(s_lock);
            }
        }

        // Runs work on a background thread; the action it returns is then run on the main thread at the
        // start of a frame. Frames wait for it (see BackgroundWaitSeconds).
        public static void Background(Func<Action> work)
        {
            int generation;
            lock (s_lock)
            {
                generation = s_generation;
                s_pending++;
            }
            Task.Run(() =>
            {
                Action done;
                try
                {
                    done = work();
                }
                catch (Exception e)
                {
                    done = () => Debug.LogException(e);
                }
                lock (s_lock)
                {
                    if (generation != s_generation) return;
                    s_pending--;
                    if (done != null) s_posted.Enqueue(done);
                    Monitor.PulseAll(s_lock);
                }
            });
        }

        static void WaitForBackground()
        {
            lock (s_lock)
            {
                if (BackgroundWaitSeconds <= 0f) return;
                DateTime deadline = DateTime.UtcNow.AddSeconds(BackgroundWaitSeconds);
                while (s_pending > 0 && s_posted.Count == 0)
                {
                    TimeSpan left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) break;
                    Monitor.Wait(s_lock, left);
                }
            }
        }

        static void RunPosted()
        {
            Action[] batch;
            lock (s_lock)
            {
                batch = s_posted.ToArray();
                s_posted.Clear();
            }
            foreach (Action a in batch)
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        // What a Java plug-in calls to reach the game: on the next frame, the method of the active
        // scene object of that name gets the message.
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Post(() =>
            {
                GameObject go = GameObject.Find(objectName);
                if (go == null) Debug.LogError("SendMessage: object " + objectName + " not found!");
                else go.SendMessage(methodName, message);
            });
        }

        // ---- log, application ----

        // Every Debug message: (message, stack trace, type).
        public static event Action<string, string, LogType> LogMessage;

        // Whether Debug messages are also written to standard error.
        public static bool LogToConsole { get; set; } = true;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            Action<string, string, LogType> handler = LogMessage;
            if (handler != null) handler(condition, stackTrace, type);
            Application.RaiseLog(condition, stackTrace, type);
        }

        // Set by Application.Quit.
        public static bool QuitRequested { get; set; }

        // The addresses given to Application.OpenURL.
        public static readonly List<string> OpenedUrls = new List<string>();

        // The PlayerPrefs file; default "unity.prefs" in the working folder.
        public static string PrefsPath
        {
            get { return s_prefsPath ?? Path.Combine(Directory.GetCurrentDirectory(), "unity.prefs"); }
            set
            {
                s_prefsPath = value;
                PlayerPrefs.Unload();
            }
        }

        // ---- views ----

        // The game's src folder, which holds Views, Resources and StreamingAssets. Found by walking up
        // from the working folder, then from the program's folder; may be set instead.
        public static string SourceFolder
        {
            get
            {
                if (!s_searched)
                {
                    s_searched = true;
                    s_sourceFolder = Locate(Directory.GetCurrentDirectory()) ?? Locate(AppContext.BaseDirectory);
                }
                return s_sourceFolder;
            }
            set
            {
                s_sourceFolder = value;
                s_searched = true;
                Resources.Clear();
            }
        }

        static string Locate(string start)
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string src = Path.Combine(d.FullName, "src");
                if (Directory.Exists(Path.Combine(src, "Resources")) || Directory.Exists(Path.Combine(src, "Views"))
                    || Directory.Exists(Path.Combine(src, "StreamingAssets")))
                    return src;
            }
            return null;
        }

        // Builds a view file into a template (not in the scene, no lifecycle) named after the file.
        public static GameObject LoadView(string file)
        {
            return ViewLoader.Build(file, Path.GetFileNameWithoutExtension(file));
        }

        // Builds the panel of a class: src/Views/<className>.txt, or with no such file a bare object
        // named after the class carrying that component. The result is a template; see AddToScene.
        public static GameObject BuildPanel(string className)
        {
            Type type = TypeFinder.FindComponent(className);
            string file = SourceFolder == null ? null : Path.Combine(SourceFolder, "Views", className + ".txt");
            GameObject go;
            if (file != null && File.Exists(file)) go = ViewLoader.Build(file, className);
            else if (type != null) go = new GameObject(className, true, true);
            else throw new ArgumentException("No view file and no component type for " + className);
            if (type != null && go.GetComponent(type) == null) Cloner.FillDefaults(go.AddComponent(type));
            return go;
        }

        // Puts a template root into the scene: Awake and OnEnable run for what is active.
        public static void AddToScene(GameObject root)
        {
            Cloner.ClearTemplate(root);
            Engine.Refresh(root);
        }

        // ---- input ----

        // A click on target as Unity's input module sends it: pointer down to the nearest handler up the
        // hierarchy, pointer up to that object, then click if it is also the nearest click handler.
        // Only active, enabled components receive. Returns whether a click was delivered.
        public static bool Click(GameObject target)
        {
            if ((object)target == null || target.m_destroyed || !target.m_live) return false;
            Vector3 p = target.m_transform.position;
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = new Vector2(p.x, p.y);
            data.pressPosition = data.position;
            GameObject press = Handler<IPointerDownHandler>(target);
            if (press != null) Execute<IPointerDownHandler>(press, h => h.OnPointerDown(data));
            else press = Handler<IPointerClickHandler>(target);
            if (press == null) return false;
            Execute<IPointerUpHandler>(press, h => h.OnPointerUp(data));
            if (press != Handler<IPointerClickHandler>(target)) return false;
            Execute<IPointerClickHandler>(press, h => h.OnPointerClick(data));
            return true;
        }

        public static bool Click(Component target) { return (object)target != null && Click(target.m_gameObject); }

        // A touch dragging target by delta over frames, as Unity's input module sends it: pointer down,
        // begin drag to the nearest drag handler up the hierarchy, one drag a frame, end drag, pointer
        // up. Returns whether a drag handler got it.
        public static bool Drag(GameObject target, Vector2 delta, int frames = 10)
        {
            if ((object)target == null || target.m_destroyed || !target.m_live) return false;
            Vector3 p = target.m_transform.position;
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = new Vector2(p.x, p.y);
            data.pressPosition = data.position;
            GameObject press = Handler<IPointerDownHandler>(target);
            if (press != null) Execute<IPointerDownHandler>(press, h => h.OnPointerDown(data));
            GameObject drag = Handler<IDragHandler>(target);
            if (drag != null) Execute<IBeginDragHandler>(drag, h => h.OnBeginDrag(data));
            for (int i = 0; i < frames && drag != null; i++)
            {
                data.delta = delta / frames;
                data.position += data.delta;
                Execute<IDragHandler>(drag, h => h.OnDrag(data));
                RunFrame();
            }
            if (drag != null) Execute<IEndDragHandler>(drag, h => h.OnEndDrag(data));
            if (press != null) Execute<IPointerUpHandler>(press, h => h.OnPointerUp(data));
            return drag != null;
        }

        static GameObject Handler<T>(GameObject go)
        {
            for (Transform t = go.m_transform; t != null; t = t.m_parent)
                foreach (Component c in t.m_gameObject.m_components)
                    if (c is T && Receives(c)) return t.m_gameObject;
            return null;
        }

        static bool Receives(Component c)
        {
            return !c.m_destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled);
        }

        static void Execute<T>(GameObject go, Action<T> call)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (!(c is T h) || !Receives(c)) continue;
                try { call(h); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        // Types text into an active, interactable input field (replacing its text, which raises
        // onValueChanged) and ends the edit (onEndEdit). Returns false if the field takes no input.
        public static bool Type(InputField field, string text)
        {
            if ((object)field == null || field.m_destroyed || !field.m_gameObject.m_live || !field.IsActive() || !field.IsInteractable())
                return false;
            try
            {
                field.text = text;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            EndEdit(field);
            return true;
        }

        // Ends an edit of the field: onEndEdit gets its text.
        public static void EndEdit(InputField field)
        {
            try { field.onEndEdit.Invoke(field.text); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
