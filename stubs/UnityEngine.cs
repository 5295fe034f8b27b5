/*
 * Stand-in for the Unity engine's object model (not Unity itself): Object, GameObject, Component,
 * Behaviour, MonoBehaviour and Transform, with the messages the scripts rely on (Awake, OnEnable,
 * Start, Update, OnDisable, OnDestroy...) sent by name through reflection, and the attributes the
 * scripts are marked with. Frames, scenes and the rest of the runtime are in UnityRuntime.cs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// The tooltip text is dropped in this stub; Unity's TooltipAttribute keeps it in its tooltip
    /// field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type[] Types;
        public RequireComponent(Type type) { Types = new[] { type }; }
        public RequireComponent(Type type, Type type2) { Types = new[] { type, type2 }; }
        public RequireComponent(Type type, Type type2, Type type3) { Types = new[] { type, type2, type3 }; }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Comes from the runtime's identity hash, which two live objects can share, while Unity
        /// gives every live object its own instance ID.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return GetInstanceID(); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        /// <summary>
        /// Gives the name alone; Unity's ToString also puts the type in parentheses after the name.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        /// <summary>
        /// A Transform passed here is only flagged destroyed, so it compares equal to null while
        /// its GameObject lives on; Unity refuses to destroy a Transform and logs an error.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, Time.time + t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object here takes its whole root hierarchy along; Unity applies
            // DontDestroyOnLoad only to root objects and warns about any other.
            if (go != null) go.transform.root.gameObject.sceneHandle = Engine.DontDestroyHandle;
        }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Transform parent) { return Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool isAsset;
        internal int sceneHandle;
        private Transform transformComponent;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tag = "Untagged";
            isAsset = Engine.BuildingAsset;
            sceneHandle = Engine.ActiveHandle;
            bool rect = components.Contains(typeof(RectTransform));
            transformComponent = rect ? new RectTransform() : new Transform();
            transformComponent.Attach(this);
            this.components.Add(transformComponent);
            Engine.Register(this);
            foreach (var t in components)
                if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }

        public Transform transform { get { return transformComponent; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag in this stub; Unity throws when the tag is not defined
        /// in the project.
        /// </summary>
        public string tag { get; set; }
        /// <summary>
        /// No range check in this stub; Unity reports an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            if (wasActive && !activeInHierarchy) Engine.Deactivate(this);
            else if (!wasActive && activeInHierarchy) Engine.Activate(this);
        }

        // Types whose required components are being added, so that a cycle of them adds each once.
        private static readonly List<Type> adding = new List<Type>();
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            // Asking for either transform type returns the existing transform in this stub, even a
            // plain Transform when RectTransform was asked; Unity replaces a plain Transform when
            // a RectTransform is asked, and otherwise logs an error and gives null.
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            adding.Add(type);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var needed in req.Types)
                    if (!needed.IsAbstract && !needed.IsInterface && GetComponent(needed) == null && !adding.Contains(needed)) AddComponent(needed);
            adding.Remove(type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            Engine.FillSerializedDefaults(c);
            components.Add(c);
            if (!isAsset && activeInHierarchy && !Engine.DeferAwake) Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        private static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToList()) Collect(child.gameObject, includeInactive, list);
        }
        /// <summary>
        /// Inactive objects are searched too in this stub; Unity's GetComponentInParent without
        /// includeInactive returns only components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        /// <summary>
        /// Messages reach an inactive object in this stub; Unity sends no messages to inactive
        /// objects.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in components.ToList())
                if (c is MonoBehaviour mb && !c.destroyed) received |= Engine.Send(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// The name is matched whole, so a name containing '/' is not walked as a hierarchy path as
        /// Unity does.
        /// </summary>
        public static GameObject Find(string name) { return Engine.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
        /// <summary>
        /// An undefined tag gives null here and an empty array from FindGameObjectsWithTag; Unity
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.LiveObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        private GameObject owner;
        internal void Attach(GameObject go) { owner = go; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        private bool enabledFlag = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (!awoken || !gameObject.activeInHierarchy || destroyed) return;
                Engine.Send(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartRoutine(this, routine);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
        public void StopCoroutine(IEnumerator routine) { Engine.StopRoutines(this, routine); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                if (newParent.gameObject.isAsset) gameObject.isAsset = true;
            }
            else
            {
                gameObject.sceneHandle = Engine.ActiveHandle;
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (gameObject.isAsset || Engine.DeferAwake) return;
            if (wasActive && !gameObject.activeInHierarchy) Engine.Deactivate(gameObject);
            else if (!wasActive && gameObject.activeInHierarchy) Engine.Activate(gameObject);
        }

        private static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                if (parentTransform == null) return s;
                Vector3 p = parentTransform.lossyScale;
                return new Vector3(s.x * p.x, s.y * p.y, s.z * p.z);
            }
        }

        internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            Vector3 v = Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (var part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        /// <summary>
        /// A root transform reports index 0 and ignores SetSiblingIndex in this stub; Unity orders
        /// root objects within their scene.
        /// </summary>
        public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            var list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        /// <summary>
        /// With no anchors or pivot, sizeDelta is plain offsetMax - offsetMin and is resized about
        /// the centre, which matches Unity only when both anchors coincide and the pivot is (0.5,
        /// 0.5). Example: offsets (-50,-20) and (50,20) give (100,40); setting (60,40) makes them
        /// (-30,-20) and (30,20).
        /// </summary>
        public Vector2 sizeDelta
        {
            get { return offsetMax - offsetMin; }
            set
            {
                Vector2 centre = (offsetMin + offsetMax) * 0.5f;
                offsetMin = centre - value * 0.5f;
                offsetMax = centre + value * 0.5f;
            }
        }
    }

    /// <summary>
    /// The object model's bookkeeping: live objects, message dispatch, activation, destruction and
    /// cloning. The frame loop lives in UnityRuntime.cs.
    /// </summary>
    internal static partial class Engine
    {
        internal const int DontDestroyHandle = -1;
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal static bool BuildingAsset;
        internal static bool DeferAwake;
        private static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        private static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();

        internal static void Register(GameObject go) { if (!go.isAsset) All.Add(go); }
        internal static IEnumerable<GameObject> LiveObjects() { return All.Where(g => !g.destroyed && !g.isAsset).ToList(); }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var cached)) return cached;
            MethodInfo found = null;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
            methodCache[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message on a behaviour; true when it has one.</summary>
        internal static bool Send(Behaviour mb, string message, object arg)
        {
            var m = FindMethod(mb.GetType(), message);
            if (m == null) return false;
            object result;
            try
            {
                result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (result is IEnumerator routine && mb is MonoBehaviour owner && mb.gameObject.activeInHierarchy) StartRoutine(owner, routine);
            return true;
        }

        internal static void Awaken(Component c)
        {
            if (!(c is Behaviour b) || b.awoken) return;
            b.awoken = true;
            Send(b, "Awake", null);
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable", null);
        }

        internal static void Activate(GameObject go)
        {
            if (go.isAsset) return;
            foreach (var c in go.components.ToList())
            {
                if (!go.activeInHierarchy) return;
                if (!(c is Behaviour b) || c.destroyed) continue;
                if (!b.awoken) Awaken(b);
                else if (b.enabled) Send(b, "OnEnable", null);
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            // Coroutines are stopped only for enabled behaviours, so a disabled behaviour's
            // coroutines keep running after its object is deactivated; Unity stops every coroutine
            // on an object that is deactivated.
            foreach (var c in go.components.ToList())
                if (c is Behaviour mb && mb.awoken && mb.enabled && !mb.destroyed)
                {
                    Send(mb, "OnDisable", null);
                    if (mb is MonoBehaviour owner) StopRoutines(owner, null);
                }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float at) { pendingDestroys.Add((obj, at)); }

        internal static void RunDestroys()
        {
            var due = pendingDestroys.Where(p => p.at <= Time.time + 1e-4f).ToList();
            foreach (var p in due) pendingDestroys.Remove(p);
            foreach (var p in due) DestroyNow(p.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (var c in go.components.ToList()) DestroyComponent(c, active);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                All.Remove(go);
            }
            else if (obj is Component comp && !(comp is Transform))
            {
                DestroyComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.components.Remove(comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c is Behaviour b && b.awoken && !b.destroyed)
            {
                if (active && b.enabled) Send(b, "OnDisable", null);
                if (b is MonoBehaviour mb)
                {
                    StopRoutines(mb, null);
                    CancelInvokes(mb, null);
                }
                Send(b, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        private static IEnumerable<FieldInfo> OwnFields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>As Unity's serializer: null serialized lists, arrays and strings become empty.</summary>
        internal static void FillSerializedDefaults(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            foreach (var f in OwnFields(c.GetType()))
            {
                if (!IsSerialized(f) || f.GetValue(c) != null) continue;
                var ft = f.FieldType;
                if (ft == typeof(string)) f.SetValue(c, string.Empty);
                else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
            }
        }

        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Instantiating an Object that is neither a GameObject nor a Component returns the
            // original itself in this stub; Unity returns a new copy.
            if (source == null) return original;
            var map = new Dictionary<object, object>();
            bool saved = BuildingAsset;
            BuildingAsset = false;
            bool defer = DeferAwake;
            DeferAwake = true;
            GameObject copy;
            try
            {
                copy = CopyHierarchy(source, map);
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                copy.name = source.name + "(Clone)";
                copy.transform.SetParent(parent, false);
                if (placed)
                {
                    copy.transform.position = position;
                    copy.transform.rotation = rotation;
                }
            }
            finally
            {
                BuildingAsset = saved;
                DeferAwake = defer;
            }
            if (!defer && copy.activeInHierarchy) Activate(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfFlag = source.activeSelfFlag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            CopyTransform(source.transform, copy.transform);
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.Attach(copy);
                copy.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in source.transform.children)
            {
                var cc = CopyHierarchy(child.gameObject, map);
                cc.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static void CopyTransform(Transform from, Transform to)
        {
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (from is RectTransform a && to is RectTransform b)
            {
                b.offsetMin = a.offsetMin;
                b.offsetMax = a.offsetMax;
            }
        }

        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            bool script = from is MonoBehaviour;
            foreach (var f in OwnFields(from.GetType()))
            {
                if (script && !IsSerialized(f)) continue;
                if (f.IsStatic || f.IsLiteral) continue;
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Events.UnityEvent) return Activator.CreateInstance(value.GetType());
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            var type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            // Any other reference, such as a plain serializable class instance, ends up shared by
            // the original and the clone in this stub; Unity's Instantiate gives the clone its own
            // copy of such serialized values.
            return value;
        }
    }
}
