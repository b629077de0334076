// Stand-in for Unity: the engine loop that the host program drives (scenes, frames, lifecycle messages, coroutines,
// destruction at the end of the frame, pointer events and triggers). Not Unity's code; internal to the host and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly a sixtieth of a second here, so Time.deltaTime is always
        /// FrameTime times timeScale; Unity measures each frame's real duration instead.
        /// </summary>
        internal const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<string> errors = new List<string>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static bool loading;
        internal static string sceneName;
        private static string pendingScene;
        private static AsyncOperation pendingOperation;
        internal static int frameCount;
        private static long waits;
        internal static float unscaledTime;
        internal static System.Random random = new System.Random();

        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static readonly HashSet<int> mouseDown = new HashSet<int>();
        internal static readonly HashSet<int> mouseUp = new HashSet<int>();
        private static readonly HashSet<KeyCode> keysQueued = new HashSet<KeyCode>();
        private static readonly HashSet<int> mouseQueued = new HashSet<int>();

        internal static void registerScene(string name, Action build)
        {
            scenes[name] = build;
        }

        internal static void seed(int value)
        {
            random = new System.Random(value);
        }

        // Forgets everything: scenes' objects, time, input and cached PlayerPrefs (for tests).
        internal static void reset()
        {
            foreach (GameObject go in roots.ToList())
            {
                markDestroyed(go);
            }
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            touching.Clear();
            errors.Clear();
            prefabs.Clear();
            keysQueued.Clear();
            mouseQueued.Clear();
            keysDown.Clear();
            keysUp.Clear();
            mouseDown.Clear();
            mouseUp.Clear();
            pendingScene = null;
            pendingOperation = null;
            sceneName = null;
            frameCount = 0;
            unscaledTime = 0f;
            Time.time = 0f;
            Time.timeScale = 1f;
            PlayerPrefs.forget();
        }

        // Destroys the current scene's objects and builds the registered scene; then wakes its active objects
        // in the order they were created.
        internal static void loadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in roots.ToList())
            {
                markDestroyed(go);
            }
            roots.Clear();
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.Clear();
            touching.Clear();
            destroyQueue.Clear();
            sceneName = name;
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    awaken(behaviour);
                }
            }
        }

        internal static void requestScene(string name, AsyncOperation operation)
        {
            pendingScene = name;
            pendingOperation = operation;
        }

        internal static IEnumerable<GameObject> allObjects()
        {
            foreach (GameObject root in roots.ToList())
            {
                foreach (GameObject go in subtree(root))
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<GameObject> subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
            {
                foreach (GameObject d in subtree(child.gameObject))
                {
                    yield return d;
                }
            }
        }

        // One frame: time, input, Start, triggers, Update, coroutines, then destruction and scene loads.
        internal static void frame()
        {
            frameCount++;
            unscaledTime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            keysUp.Clear();
            keysUp.UnionWith(keysDown);
            keysDown.Clear();
            keysDown.UnionWith(keysQueued);
            keysQueued.Clear();
            mouseUp.Clear();
            mouseUp.UnionWith(mouseDown);
            mouseDown.Clear();
            mouseDown.UnionWith(mouseQueued);
            mouseQueued.Clear();

            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (b.awoken && !b.started && isLive(b))
                {
                    b.started = true;
                    object result = send(b, "Start");
                    if (result is IEnumerator routine)
                    {
                        startCoroutine(b, routine);
                    }
                }
            }

            checkTriggers();

            // This frame sends only Start and Update to behaviours, whereas Unity also sends
            // FixedUpdate and LateUpdate each frame.
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (b.started && isLive(b))
                {
                    send(b, "Update");
                }
            }

            // As Unity's delayed calls: the wait that ends first resumes first, and of equal ones the one made first.
            foreach (Coroutine c in coroutines.OrderBy(c => c.due).ThenBy(c => c.order).ToList())
            {
                if (!c.done && c.ready())
                {
                    step(c);
                }
            }
            coroutines.RemoveAll(c => c.done);

            endOfFrame();
        }

        internal static void wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 0.001f));
            for (int i = 0; i < frames; i++)
            {
                frame();
            }
        }

        private static void endOfFrame()
        {
            // Destruction here only marks and unlinks objects and stops their coroutines, sending
            // no OnDisable or OnDestroy, whereas Unity sends OnDestroy to each destroyed
            // MonoBehaviour that was awoken.
            foreach (Object obj in destroyQueue.ToList())
            {
                if (obj is GameObject go)
                {
                    if (go.transform.parentTransform != null)
                    {
                        go.transform.parentTransform.children.Remove(go.transform);
                    }
                    roots.Remove(go);
                    markDestroyed(go);
                }
                else if (obj is Component c && !(c is Transform))
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                    stopCoroutines(c);
                }
            }
            destroyQueue.Clear();
            behaviours.RemoveAll(b => b.destroyed);

            if (pendingOperation != null)
            {
                // Progress jumps straight to 0.9, and once activation is allowed the scene loads
                // at this same end of frame; in Unity the load runs over several frames, with
                // progress rising gradually.
                pendingOperation.progress = 0.9f;
                if (!pendingOperation.allowSceneActivation)
                {
                    return;
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation operation = pendingOperation;
                pendingScene = null;
                pendingOperation = null;
                loadScene(name);
                if (operation != null)
                {
                    operation.progress = 1f;
                    operation.isDone = true;
                }
            }
        }

        private static bool isLive(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static void markDestroyed(GameObject go)
        {
            foreach (GameObject d in subtree(go).ToList())
            {
                d.destroyed = true;
                foreach (Component c in d.components)
                {
                    c.destroyed = true;
                    stopCoroutines(c);
                }
            }
        }

        internal static void destroy(Object obj)
        {
            if (obj && !destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        internal static void awaken(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken && !loading)
            {
                behaviour.awoken = true;
                send(behaviour, "Awake");
            }
        }

        // Called after a change of activeSelf or parent: wakes what became active, stops the coroutines of what didn't stay.
        internal static void activeChanged(GameObject go, bool wasActive)
        {
            bool active = go.activeInHierarchy;
            if (active && !wasActive)
            {
                foreach (GameObject d in subtree(go).ToList())
                {
                    foreach (Component c in d.components.ToList())
                    {
                        if (c is MonoBehaviour b && d.activeInHierarchy)
                        {
                            awaken(b);
                        }
                    }
                }
            }
            else if (!active && wasActive)
            {
                foreach (GameObject d in subtree(go))
                {
                    foreach (Component c in d.components)
                    {
                        stopCoroutines(c);
                    }
                }
            }
        }

        // ---- messages ----

        private static MethodInfo findMessage(Type type, string name, int arguments)
        {
            if (messages.TryGetValue((type, name), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
            }
            messages[(type, name)] = found;
            return found;
        }

        internal static object send(MonoBehaviour target, string message, params object[] arguments)
        {
            MethodInfo method = findMessage(target.GetType(), message, arguments.Length);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                logException(e.InnerException ?? e);
                return null;
            }
        }

        internal static void sendToObject(GameObject go, string message, params object[] arguments)
        {
            foreach (Component c in go.components.ToList())
            {
                if (c is MonoBehaviour b && !b.destroyed && go.activeInHierarchy)
                {
                    send(b, message, arguments);
                }
            }
        }

        internal static void logException(Exception e)
        {
            string text = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
            errors.Add(text);
            Console.Error.WriteLine(text);
        }

        // ---- coroutines ----

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            coroutines.Add(c);
            step(c);
            return c;
        }

        private static void stopCoroutines(Component owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == owner)
                {
                    c.done = true;
                }
            }
        }

        // Runs a coroutine until its next wait, entering nested IEnumerators and going back to the outer one when they end.
        private static void step(Coroutine c)
        {
            c.waitFrame = -1;
            c.waitUntil = -1f;
            c.waitFor = null;
            c.waitOperation = null;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    logException(e);
                    c.done = true;
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                    }
                    continue;
                }
                object current = top.Current;
                c.due = Time.time;
                c.order = ++waits;
                if (current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds w)
                {
                    c.waitUntil = Time.time + w.seconds;
                    c.due = c.waitUntil;
                }
                else if (current is Coroutine other)
                {
                    c.waitFor = other;
                }
                else if (current is AsyncOperation operation)
                {
                    c.waitOperation = operation;
                }
                else
                {
                    c.waitFrame = frameCount + 1;
                }
                return;
            }
        }

        // ---- Instantiate ----

        internal static T instantiate<T>(T original, Vector3? position) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An original that is neither a GameObject nor a Component is handed back itself
            // rather than copied, whereas Unity's Instantiate clones any UnityEngine.Object, such
            // as a ScriptableObject.
            if (source == null)
            {
                return original;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject clone = cloneTree(source, map, pairs);
            foreach ((Component from, Component to) in pairs)
            {
                copyFields(from, to, map);
            }
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = source.transform.position;
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
            }
            clone.isAsset = false;
            roots.Add(clone);
            foreach ((Component _, Component to) in pairs)
            {
                if (to is MonoBehaviour b)
                {
                    behaviours.Add(b);
                }
            }
            activeChanged(clone, false);
            return (T)map[original];
        }

        private static GameObject cloneTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject go = new GameObject(source.name, true);
            go.tag = source.tag;
            go.activeSelf = source.activeSelf;
            map[source] = go;
            foreach (Component c in source.components)
            {
                Component copy;
                if (c is Transform)
                {
                    copy = go.transform;
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.attach(go);
                    go.components.Add(copy);
                }
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = cloneTree(child.gameObject, map, pairs);
                childCopy.isAsset = false;
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        // Unity copies serialized fields (public ones and [SerializeField]); the engine's own components copy their whole state.
        private static void copyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = engineType
                        || (f.IsPublic && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly)
                        || f.GetCustomAttribute<SerializeField>() != null;
                    if (serialized && !(from is Transform && f.Name.Contains("parent")) && !f.Name.Contains("children"))
                    {
                        f.SetValue(to, remap(f.GetValue(from), map));
                    }
                }
            }
            if (from is Behaviour fromBehaviour)
            {
                ((Behaviour)to).enabled = fromBehaviour.enabled;
            }
            if (from is RectTransform fromRect)
            {
                RectTransform toRect = (RectTransform)to;
                toRect.sizeDelta = fromRect.sizeDelta;
                toRect.localScale = fromRect.localScale;
            }
        }

        private static object remap(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(remap(item, map));
                }
                return copy;
            }
            if (value is Events.UnityEventBase unityEvent)
            {
                return unityEvent.copy();
            }
            // Any other reference, such as an instance of a plain [Serializable] class, is shared
            // between original and clone, whereas Unity's serializer gives the clone its own copy.
            return value;
        }

        // ---- pointer events, mouse messages and triggers ----

        internal static void pressKey(KeyCode key)
        {
            keysQueued.Add(key);
        }

        internal static void pressMouse(int button)
        {
            mouseQueued.Add(button);
        }

        private static bool handles(Component c, EventTriggerType kind)
        {
            switch (kind)
            {
                case EventTriggerType.PointerDown: return c is EventTrigger || c is Button || c is IPointerDownHandler;
                case EventTriggerType.PointerUp: return c is EventTrigger || c is Button || c is IPointerUpHandler;
                case EventTriggerType.PointerEnter: return c is EventTrigger || c is Button || c is IPointerEnterHandler;
                case EventTriggerType.PointerExit: return c is EventTrigger || c is Button || c is IPointerExitHandler;
                // Other kinds, including PointerClick, reach only an EventTrigger or a Button
                // here; in Unity any component implementing the matching handler interface, such
                // as IPointerClickHandler, receives them.
                default: return c is EventTrigger || c is Button;
            }
        }

        // As Unity's event system: the event goes to the nearest object, from the pointed one up through its parents,
        // that handles it, and to every handler on that object.
        private static bool pointerEvent(GameObject target, EventTriggerType kind)
        {
            for (Transform t = target.transform; t != null; t = t.parentTransform)
            {
                List<Component> handlers = t.gameObject.components.Where(c => handles(c, kind)).ToList();
                if (handlers.Count == 0)
                {
                    continue;
                }
                PointerEventData data = new PointerEventData();
                foreach (Component c in handlers)
                {
                    if (c is EventTrigger trigger)
                    {
                        foreach (EventTrigger.Entry entry in trigger.triggers.ToList())
                        {
                            if (entry.eventID == kind)
                            {
                                guard(() => entry.callback.Invoke(data));
                            }
                        }
                    }
                    else if (c is Button button)
                    {
                        if (kind == EventTriggerType.PointerClick && button.IsInteractable())
                        {
                            guard(() => button.onClick.Invoke());
                        }
                    }
                    else if (c is IPointerDownHandler down && kind == EventTriggerType.PointerDown)
                    {
                        guard(() => down.OnPointerDown(data));
                    }
                    else if (c is IPointerUpHandler up && kind == EventTriggerType.PointerUp)
                    {
                        guard(() => up.OnPointerUp(data));
                    }
                    else if (c is IPointerEnterHandler enter && kind == EventTriggerType.PointerEnter)
                    {
                        guard(() => enter.OnPointerEnter(data));
                    }
                    else if (c is IPointerExitHandler exit && kind == EventTriggerType.PointerExit)
                    {
                        guard(() => exit.OnPointerExit(data));
                    }
                }
                return true;
            }
            return false;
        }

        private static void guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                logException(e);
            }
        }

        // A mouse click on an object: pointer down, up and click, and the OnMouseDown/OnMouseUp messages of a Collider.
        internal static bool click(GameObject target)
        {
            // No raycast picks the target as Unity's event system would, so objects in front of
            // it, or the lack of a camera or raycaster, never block the click.
            if (!target.activeInHierarchy)
            {
                return false;
            }
            pressMouse(0);
            bool handled = pointerEvent(target, EventTriggerType.PointerDown);
            handled |= pointerEvent(target, EventTriggerType.PointerUp);
            handled |= pointerEvent(target, EventTriggerType.PointerClick);
            if (target.GetComponent<Collider>() != null)
            {
                sendToObject(target, "OnMouseDown");
                // Unity also sends OnMouseUpAsButton when the button is released over the same
                // collider; only these two messages are sent here.
                sendToObject(target, "OnMouseUp");
                handled = true;
            }
            return handled;
        }

        internal static bool hover(GameObject target, bool enter)
        {
            if (!target.activeInHierarchy)
            {
                return false;
            }
            bool handled = pointerEvent(target, enter ? EventTriggerType.PointerEnter : EventTriggerType.PointerExit);
            if (target.GetComponent<Collider>() != null)
            {
                sendToObject(target, enter ? "OnMouseEnter" : "OnMouseExit");
                handled = true;
            }
            return handled;
        }

        // Trigger contacts by distance: a pair touches when its centres are within the sum of the radii; one of the
        // pair must be a trigger and one must be moved by physics (Unity's rigidbody), as in Unity.
        private static void checkTriggers()
        {
            List<Collider> colliders = allObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider>()).ToList();
            touching.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || !(a.rigidbody || b.rigidbody))
                    {
                        continue;
                    }
                    if (a.GetHashCode() > b.GetHashCode())
                    {
                        (a, b) = (b, a);
                    }
                    Vector3 d = a.transform.position - b.transform.position;
                    bool near = Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) <= a.radius + b.radius;
                    if (near && touching.Add((a, b)))
                    {
                        sendToObject(a.gameObject, "OnTriggerEnter", b);
                        sendToObject(b.gameObject, "OnTriggerEnter", a);
                    }
                    else if (!near)
                    {
                        // Separation sends no OnTriggerExit, and a pair that stays in contact gets
                        // no OnTriggerStay, though Unity sends both.
                        touching.Remove((a, b));
                    }
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly Component owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal float due;
        internal long order;
        internal int waitFrame = -1;
        internal float waitUntil = -1f;
        internal Coroutine waitFor;
        internal AsyncOperation waitOperation;

        internal Coroutine(Component owner, IEnumerator routine)
        {
            this.owner = owner;
            this.stack.Push(routine);
        }

        internal bool ready()
        {
            if (this.waitFor != null)
            {
                return this.waitFor.done;
            }
            if (this.waitOperation != null)
            {
                return this.waitOperation.isDone;
            }
            if (this.waitUntil >= 0f)
            {
                return Time.time >= this.waitUntil;
            }
            return Engine.frameCount >= this.waitFrame;
        }
    }
}
