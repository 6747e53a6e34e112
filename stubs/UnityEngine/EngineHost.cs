// Stand-in for the Unity engine's host side (the Unity engine cannot run here). Unity has no public form
// for these calls: run one frame, press and release keys and set axes, set a serialized field by name
// (what a scene file does), send a message or a pointer event to an object, and load an empty scene.
// Tests, the example and anybody driving the game use them. The rest is the engine's own bookkeeping:
// messages found by reflection, coroutines, Invoke timers, end-of-frame destroys and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal struct Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static int frameCount;

        private static readonly Type[] engineBases = { typeof(Object), typeof(GameObject), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform), typeof(ScriptableObject) };
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Start for new behaviours, Update, coroutines, Invoke timers, LateUpdate, end-of-frame destroys, then key-down flags cleared.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            frameCount++;
            List<MonoBehaviour> behaviours = GameObject.all.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && IsLive(b)))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && IsLive(b)))
            {
                Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.Where(c => c.frame != frameCount).ToList())
            {
                if (coroutines.Contains(coroutine) && (coroutine.owner == null || !coroutine.owner.gameObject.activeInHierarchy || !coroutine.routine.MoveNext()))
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (Invocation invocation in invokes.Where(i => i.due <= Time.time + 0.0001f).ToList())
            {
                invokes.Remove(invocation);
                if (invocation.target != null)
                {
                    Send(invocation.target, invocation.method);
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && IsLive(b)))
            {
                Send(behaviour, "LateUpdate");
            }
            FlushDestroys();
            Input.down.Clear();
        }

        /// <summary>Runs frames of the given length until the seconds have passed.</summary>
        public static void Frames(float seconds, float deltaTime = 0.1f)
        {
            for (float t = 0f; t < seconds - 0.0001f; t += deltaTime)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>The key is held, and down for the next frame.</summary>
        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        /// <summary>Sets a field by name, also a private one of a base class, and returns the target.</summary>
        public static T Set<T>(this T target, string field, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, Members);
                if (info != null)
                {
                    info.SetValue(target, value);
                    return target;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>Calls the named method on every behaviour of the object, as the engine does for physics and animation events.</summary>
        public static void SendMessage(GameObject gameObject, string methodName, object value)
        {
            // Unlike Unity's SendMessage, this also reaches inactive objects, stays silent when no
            // component has the method instead of logging an error by default, and passes a value
            // only to one-parameter methods, where Unity would also call a parameterless one.
            foreach (Behaviour behaviour in gameObject.components.OfType<Behaviour>().ToList())
            {
                Send(behaviour, methodName, value);
            }
        }

        /// <summary>The pointer enters, leaves or clicks the object: its handlers run, as the event system would call them.</summary>
        public static void Pointer(GameObject gameObject, EventTriggerType type)
        {
            PointerEventData data = new PointerEventData();
            // Only this object's own components are called, even disabled ones; Unity's event
            // system can also reach handlers on parent objects and calls only active, enabled
            // components.
            foreach (Component component in gameObject.components.ToList())
            {
                if (type == EventTriggerType.PointerEnter && component is IPointerEnterHandler enter)
                {
                    enter.OnPointerEnter(data);
                }
                else if (type == EventTriggerType.PointerExit && component is IPointerExitHandler exit)
                {
                    exit.OnPointerExit(data);
                }
                else if (type == EventTriggerType.PointerClick && component is IPointerClickHandler click)
                {
                    click.OnPointerClick(data);
                }
            }
        }

        /// <summary>Destroys every object of the scene and clears input, timers and what was drawn.</summary>
        public static void LoadEmptyScene()
        {
            foreach (GameObject gameObject in GameObject.all.Where(go => go.transform.parent == null).ToList())
            {
                Object.Destroy(gameObject);
            }
            FlushDestroys();
            coroutines.Clear();
            invokes.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.axes.Clear();
            Debug.Rays.Clear();
            Gizmos.Drawn.Clear();
        }

        private static bool IsLive(Behaviour behaviour)
        {
            return behaviour != null && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
            {
                foreach (GameObject gameObject in Tree(child.gameObject))
                {
                    yield return gameObject;
                }
            }
        }

        internal static void Send(Behaviour behaviour, string methodName, object value = null)
        {
            int count = value == null ? 0 : 1;
            for (Type type = behaviour.GetType(); type != null && !engineBases.Contains(type); type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(Members).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == count);
                if (method != null)
                {
                    // An exception from the message is rethrown with its own stack and stops the
                    // rest of Frame, while Unity logs it and goes on with the other scripts.
                    try
                    {
                        method.Invoke(behaviour, count == 0 ? null : new[] { value });
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return;
                }
            }
        }

        internal static void Wake(Component component)
        {
            if (component is Behaviour behaviour)
            {
                if (!behaviour.awoken)
                {
                    Send(behaviour, "Awake");
                    behaviour.awoken = true;
                }
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "OnEnable");
                }
            }
        }

        /// <summary>Awake and OnEnable, or OnDisable, for the objects whose activity the change reached.</summary>
        internal static void ActivationChanged(GameObject root, bool nowActive)
        {
            foreach (GameObject gameObject in Tree(root).Where(go => go == root || Reached(go, root)).ToList())
            {
                foreach (Component component in gameObject.components.ToList())
                {
                    if (nowActive)
                    {
                        Wake(component);
                    }
                    else if (component is Behaviour behaviour && behaviour.awoken && behaviour.enabled)
                    {
                        Send(behaviour, "OnDisable");
                    }
                }
            }
        }

        private static bool Reached(GameObject gameObject, GameObject root)
        {
            for (Transform t = gameObject.transform; t != root.transform; t = t.parent)
            {
                if (!t.gameObject.activeSelf)
                {
                    return false;
                }
            }
            return true;
        }

        internal static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object target = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (target.destroyed)
                {
                    continue;
                }
                if (target is GameObject root)
                {
                    List<GameObject> tree = Tree(root).ToList();
                    foreach (GameObject gameObject in tree)
                    {
                        gameObject.components.ToList().ForEach(Retire);
                    }
                    root.transform.SetParent(null, false);
                    foreach (GameObject gameObject in tree)
                    {
                        gameObject.components.ForEach(c => c.destroyed = true);
                        gameObject.destroyed = true;
                        GameObject.all.Remove(gameObject);
                    }
                }
                else if (target is Component component)
                {
                    Retire(component);
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
                else
                {
                    target.destroyed = true;
                }
            }
        }

        private static void Retire(Component component)
        {
            if (component is Behaviour behaviour && behaviour.awoken)
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "OnDisable");
                }
                Send(behaviour, "OnDestroy");
            }
        }

        /// <summary>Clones the object with its children and components; references inside the clone point at the clone's own parts.</summary>
        internal static T Clone<T>(T original, Transform parent, bool worldSpace, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is Component component ? component.gameObject : original as GameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            root.transform.SetParent(parent, false);
            if (worldSpace)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            root.SetActive(source.activeSelf);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject gameObject = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            gameObject.SetActiveQuietly(false);
            gameObject.layer = source.layer;
            map[source] = gameObject;
            map[source.transform] = gameObject.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component copy = gameObject.Attach(component.GetType());
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)copy).SetEnabledQuietly(behaviour.enabled);
                }
                map[component] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(gameObject.transform, false);
                childCopy.SetActiveQuietly(child.gameObject.activeSelf);
            }
            gameObject.transform.localPosition = source.transform.localPosition;
            gameObject.transform.localRotation = source.transform.localRotation;
            gameObject.transform.localScale = source.transform.localScale;
            return gameObject;
        }

        /// <summary>The serialized fields, as Unity copies them: public or [SerializeField]; the stand-ins' own fields all.</summary>
        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != null && !engineBases.Contains(type); type = type.BaseType)
            {
                bool standIn = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in type.GetFields(Members))
                {
                    // Public readonly fields count as serialized here and are copied, while Unity
                    // does not serialize readonly fields, so its clone keeps their initial values.
                    bool serialized = standIn || field.IsPublic || field.IsDefined(typeof(SerializeField));
                    if (serialized && !field.IsDefined(typeof(NonSerializedAttribute)) && TryCopy(field.GetValue(source), map, out object copy))
                    {
                        field.SetValue(target, copy);
                    }
                }
            }
        }

        private static bool TryCopy(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            // A null field stays null in the clone, while Unity's serializer gives a field of a
            // [Serializable] class type a new instance instead of null.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return true;
            }
            if (value is Object obj)
            {
                copy = map.TryGetValue(obj, out Object mapped) ? mapped : obj;
                return true;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(TryCopy(array.GetValue(i), map, out object element) ? element : null, i);
                }
                copy = arrayCopy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList listCopy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    if (TryCopy(item, map, out object element))
                    {
                        listCopy.Add(element);
                    }
                }
                copy = listCopy;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System") && !(value is Delegate))
            {
                copy = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return true;
            }
            return false;
        }
    }
}
