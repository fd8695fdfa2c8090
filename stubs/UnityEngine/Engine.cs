// Stand-in for the Unity engine (not Unity's code): the host's side. Engine runs frames, clicks and
// scene files; Resources reads prefab and asset files (XML) from the program's Resources folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double next;
            internal float rate;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static int building, frameCount;
        internal static double time;
        internal static string activeScene = "Game", sceneToLoad;
        internal const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>One frame: Start, Update, Invoke timers, coroutines, then destroys and scene loads.</summary>
        public static void Frame(float deltaTime)
        {
            frameCount++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            var behaviours = Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours)
                if (b.isActiveAndEnabled && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (var b in behaviours)
                if (b.isActiveAndEnabled && b.started) Call(b, "Update");
            foreach (var t in invokes.ToArray())
                if (invokes.Contains(t) && t.owner.isActiveAndEnabled && time >= t.next - 1e-6)
                {
                    t.next += t.rate;
                    Call(t.owner, t.method);
                }
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.Ready) Run(c.Step);
            coroutines.RemoveAll(c => c.done);
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                Kill(o);
            }
            if (sceneToLoad != null)
            {
                foreach (var r in roots.ToArray()) if (!r.keep) Kill(r);
                activeScene = sceneToLoad;
                sceneToLoad = null;
            }
            invokes.RemoveAll(t => t.owner.destroyed);
        }

        /// <summary>Frames of 1/30 s.</summary>
        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds * 30 - 1e-3); i > 0; i--) Frame(1f / 30);
        }

        /// <summary>A UI click where the object has click handlers, else a tap: the mouse goes down on
        /// the object's position for one frame and up the next.</summary>
        public static void Click(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            // Only handlers on this object itself get the click, with a blank event. Unity's
            // EventSystem raycasts and sends it to the nearest object up the hierarchy that has a
            // handler.
            var handlers = go.GetComponents<IPointerClickHandler>();
            foreach (var h in handlers) Run(() => h.OnPointerClick(new PointerEventData()));
            if (handlers.Length > 0) return;
            Input.mousePosition = go.transform.position;
            Input.down = Input.held = true;
            Frame(1f / 30);
            Input.down = Input.held = false;
            Input.up = true;
            Frame(1f / 30);
            Input.up = false;
        }

        /// <summary>Builds a file of the prefab format into the scene and returns its root.</summary>
        public static GameObject Load(string file) => Prefab.Build(XElement.Load(file), true);

        /// <summary>Empties the scene, tweens, time and PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (var r in roots.ToArray()) Mark(r);
            roots.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            time = 0;
            sceneToLoad = null;
            PlayerPrefs.DeleteAll();
        }

        internal static List<GameObject> Objects()
        {
            var list = new List<GameObject>();
            foreach (var r in roots.ToArray()) Collect(r, list);
            return list;
        }

        static void Collect(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (Transform c in g.transform.children.ToArray()) Collect(c.gameObject, list);
        }

        internal static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;

        /// <summary>Awake, OnEnable and OnDisable for whatever became active or inactive; deactivation
        /// stops coroutines.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building > 0) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (go.activeInHierarchy && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                bool on = b.isActiveAndEnabled;
                if (on != b.onEnabled)
                {
                    b.onEnabled = on;
                    Call(b, on ? "OnEnable" : "OnDisable");
                }
                if (!go.activeInHierarchy) coroutines.RemoveAll(c => c.owner == b);
            }
            foreach (Transform c in go.transform.children.ToArray()) Refresh(c.gameObject);
        }

        /// <summary>
        /// Nothing destroyed here gets OnDestroy, which Unity calls on a destroyed MonoBehaviour
        /// that had run Awake.
        /// </summary>
        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                g.transform.Detach();
                Refresh(g);
                Mark(g);
            }
            else
            {
                // A component destroyed on its own gets no OnDisable here, unlike Unity, which
                // disables an enabled MonoBehaviour before destroying it.
                o.destroyed = true;
                (o as Component)?.gameObject.components.Remove((Component)o);
            }
        }

        static void Mark(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            foreach (Transform c in g.transform.children) Mark(c.gameObject);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a method by name, whatever its access.</summary>
        internal static void Call(object target, string name)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = key.Item1; m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, All, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            // A message method that returns IEnumerator, such as a coroutine Start, is invoked and
            // its result dropped, so its body never runs. Unity starts such a method as a
            // coroutine.
            if (m != null) Run(() => m.Invoke(target, null));
        }

        /// <summary>As Unity does, an exception in the game's code is logged and the frame goes on.</summary>
        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
            }
        }

        /// <summary>Clones a hierarchy with its serialized fields; references into it point at the
        /// clones; it is parented, then Awake and OnEnable run.</summary>
        internal static GameObject Clone(GameObject original, Transform parent, bool worldPositionStays)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            building++;
            try
            {
                copy = CloneTree(original, map);
                foreach (var pair in map)
                    if (pair.Key is Component)
                        foreach (var f in Serialized(pair.Key.GetType())) f.SetValue(pair.Value, Copy(f.GetValue(pair.Key), map));
                copy.transform.SetParent(parent, false);
                if (worldPositionStays) copy.transform.position = original.transform.position;
            }
            finally
            {
                building--;
            }
            copy.name = original.name + "(Clone)";
            Refresh(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject o, Dictionary<Object, Object> map)
        {
            var c = new GameObject(o.name) { layer = o.layer, tag = o.tag, activeSelf = o.activeSelf };
            map[o] = c;
            map[o.transform] = c.transform;
            foreach (var comp in o.components)
                if (!(comp is Transform)) map[comp] = c.Add(comp.GetType());
            foreach (Transform ch in o.transform.children) CloneTree(ch.gameObject, map).transform.SetParent(c.transform, false);
            return c;
        }

        static readonly Dictionary<Type, List<FieldInfo>> serialized = new Dictionary<Type, List<FieldInfo>>();

        static List<FieldInfo> Serialized(Type type)
        {
            if (!serialized.TryGetValue(type, out var list))
            {
                list = new List<FieldInfo>();
                // Public fields marked NonSerialized are copied into clones here as well; Unity
                // leaves them at their initial values.
                for (Type t = type; t != typeof(Object); t = t.BaseType)
                    list.AddRange(t.GetFields(All).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)));
                serialized[type] = list;
            }
            return list;
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object c) ? c : o;
                // A cloned UnityEvent loses its persistent listeners here; Unity's Instantiate
                // copies them.
                case Events.UnityEvent _:
                    return new Events.UnityEvent();
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(Copy(a.GetValue(i), map), i);
                    return array;
                case IList l:
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (object x in l) list.Add(Copy(x, map));
                    return list;
                // Other reference values, such as a serializable class, end up shared by the
                // original and the clone here; Unity gives the clone its own copy.
                default:
                    return value;
            }
        }
    }

    /// <summary>The prefab format: XML, a GameObject element holds child GameObjects and components;
    /// a component's attributes are its fields or properties.</summary>
    static class Prefab
    {
        internal static GameObject Build(XElement root, bool intoScene)
        {
            var made = new List<(XElement, object)>();
            GameObject go;
            Engine.building++;
            try
            {
                go = Make(root, made);
                foreach (var (x, o) in made)
                    foreach (var a in x.Attributes()) Set(o, a.Name.LocalName, a.Value, go);
                if (intoScene) go.transform.SetParent(null);
            }
            finally
            {
                Engine.building--;
            }
            if (intoScene) Engine.Refresh(go);
            return go;
        }

        static GameObject Make(XElement x, List<(XElement, object)> made)
        {
            var go = new GameObject((string)x.Attribute("name") ?? "GameObject")
            {
                tag = (string)x.Attribute("tag") ?? "Untagged",
                activeSelf = (string)x.Attribute("active") != "false"
            };
            string layer = (string)x.Attribute("layer");
            if (layer != null) go.layer = int.TryParse(layer, out int l) ? l : LayerMask.NameToLayer(layer);
            string pos = (string)x.Attribute("position");
            if (pos != null) go.transform.localPosition = (Vector3)Parse(typeof(Vector3), pos, go);
            foreach (var e in x.Elements())
            {
                if (e.Name == "GameObject")
                {
                    Make(e, made).transform.SetParent(go.transform, false);
                    continue;
                }
                Type t = TypeOf(e.Name.LocalName);
                made.Add((e, t == typeof(Transform) ? go.transform : go.Add(t)));
            }
            return go;
        }

        internal static ScriptableObject Asset(XElement x)
        {
            var o = (ScriptableObject)Activator.CreateInstance(TypeOf(x.Name.LocalName), true);
            o.name = x.Name.LocalName;
            foreach (var a in x.Attributes()) Set(o, a.Name.LocalName, a.Value, null);
            return o;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        static Type TypeOf(string name)
        {
            if (!types.TryGetValue(name, out Type t))
                types[name] = t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Object).IsAssignableFrom(x))
                    ?? throw new Exception("no class " + name);
            return t;
        }

        static void Set(object o, string name, string value, GameObject root)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Engine.All);
                if (f != null)
                {
                    f.SetValue(o, Parse(f.FieldType, value, root));
                    return;
                }
                var p = t.GetProperty(name, Engine.All);
                if (p != null)
                {
                    p.SetValue(o, Parse(p.PropertyType, value, root));
                    return;
                }
            }
            throw new Exception(o.GetType().Name + " has no field " + name);
        }

        static object Parse(Type t, string v, GameObject root)
        {
            if (t == typeof(string)) return v;
            if (t.IsEnum) return Enum.Parse(t, v);
            float[] n = t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Color)
                ? v.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray() : null;
            if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
            if (t == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (t == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
            bool isList = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
            if (t.IsArray || isList)
            {
                Type e = isList ? t.GetGenericArguments()[0] : t.GetElementType();
                var items = v.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries).Select(s => Parse(e, s, root)).ToArray();
                var array = Array.CreateInstance(e, items.Length);
                items.CopyTo(array, 0);
                return isList ? Activator.CreateInstance(t, array) : array;
            }
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                Transform tr = (v == "." ? root.transform : root.transform.Find(v)) ?? throw new Exception("no object " + v);
                return t == typeof(GameObject) ? tr.gameObject : t == typeof(Transform) ? tr : tr.gameObject.GetComponent(t);
            }
            if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(v, t);
            return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Finds Resources/&lt;path&gt;.* under the program's folder; the same path gives the same
    /// object. A loaded prefab stays outside the scene.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, string> files = new Dictionary<string, string>();

        public static Object Load(string path) => Load(path, null);

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        internal static Object Load(string path, Type type)
        {
            if (!files.TryGetValue(path, out string file))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                files[path] = file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            }
            if (file == null) return null;
            string ext = Path.GetExtension(file);
            type = type ?? (ext == ".prefab" ? typeof(GameObject) : ext == ".asset" ? typeof(ScriptableObject) : typeof(TextAsset));
            string key = path + "|" + type;
            if (cache.TryGetValue(key, out Object o)) return o;
            // For any type besides GameObject, ScriptableObject and TextAsset, such as Sprite or
            // AudioClip, a blank new instance comes back whenever a file of that name exists,
            // whatever the file holds. Unity loads the stored asset instead.
            if (type == typeof(GameObject)) o = ext == ".prefab" ? Prefab.Build(XElement.Load(file), false) : null;
            else if (typeof(ScriptableObject).IsAssignableFrom(type)) o = ext == ".asset" ? Prefab.Asset(XElement.Load(file)) : null;
            else if (type == typeof(TextAsset)) o = new TextAsset(File.ReadAllText(file));
            else o = (Object)Activator.CreateInstance(type, true);
            if (o != null && !type.IsInstanceOfType(o)) o = null;
            if (o != null && !(o is ScriptableObject)) o.name = Path.GetFileName(path);
            return cache[key] = o;
        }
    }
}
