// Stand-in for the Unity engine (UnityEngine): blank placeholders for missing assets, asset loading, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        // How many blank entries a null or empty serialized list/array of components gets on a placeholder.
        public const int BlankListCount = 8;

        // Placeholders nested deeper than this get no blank fields (stops self-referring types).
        private const int MaxBlankDepth = 6;

        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(string, Type), Object> s_Assets = new Dictionary<(string, Type), Object>();
        private static readonly Dictionary<(Type, string), Type> s_BlankTypes = new Dictionary<(Type, string), Type>();
        private static Type[] s_AllTypes;

        // Loads an asset: no asset files exist, so it is a blank placeholder named after the path's last
        // segment, made once per path: a GameObject (prefab) for GameObject and untyped loads, else a
        // blank object of the asked type (material, sprite).
        internal static Object LoadAsset(string path, Type type)
        {
            bool prefab = type == typeof(Object) || type == typeof(GameObject);
            Type kind = prefab ? typeof(GameObject) : type;
            if (!s_Assets.TryGetValue((path, kind), out Object asset) || !asset)
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (prefab)
                {
                    var go = new GameObject(name, true) { m_BlankName = name };
                    go.AddComponent<Collider>();
                    asset = go;
                }
                else
                {
                    asset = (Object)Activator.CreateInstance(type, true);
                    asset.name = name;
                }
                s_Assets[(path, kind)] = asset;
            }
            return asset;
        }

        // A placeholder answers GetComponent(type) with the subclass named like it, else type itself.
        internal static Component AddBlankComponent(GameObject go, Type type)
        {
            if (!s_BlankTypes.TryGetValue((type, go.m_BlankName), out Type t))
            {
                s_AllTypes ??= LoadTypes();
                t = Array.Find(s_AllTypes, x => x.Name == go.m_BlankName && !x.IsAbstract && type.IsAssignableFrom(x) && typeof(Component).IsAssignableFrom(x));
                if (t == null && !type.IsAbstract && typeof(Component).IsAssignableFrom(type))
                {
                    t = type;
                }
                s_BlankTypes[(type, go.m_BlankName)] = t;
            }
            return t == null ? null : AddComponent(go, t);
        }

        private static Type[] LoadTypes()
        {
            var list = new List<Type>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    list.AddRange(a.GetTypes());
                }
                catch (ReflectionTypeLoadException e)
                {
                    list.AddRange(Array.FindAll(e.Types, x => x != null));
                }
            }
            return list.ToArray();
        }

        private static bool IsObjectRef(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);

        // Fills unset [SerializeField] GameObject/component fields (and empty lists of them) with blank children.
        private static void FillFields(Component c)
        {
            int depth = 0;
            for (Transform t = c.transform; t != null; t = t.m_Parent)
            {
                depth += t.gameObject.m_BlankName != null ? 1 : 0;
            }
            if (depth > MaxBlankDepth)
            {
                return;
            }
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!f.IsDefined(typeof(SerializeField)))
                    {
                        continue;
                    }
                    Type ft = f.FieldType;
                    object value = f.GetValue(c);
                    if (IsObjectRef(ft) && !(value as Object))
                    {
                        // A NavMeshAgent moves the object it is on, so a blank agent sits on the
                        // component's own object.
                        f.SetValue(c, ft == typeof(AI.NavMeshAgent) ? c.gameObject.GetComponent(ft) : BlankChild(Frame(c.gameObject, f.Name), f.Name, ft));
                    }
                    else if (ft.IsArray && IsObjectRef(ft.GetElementType()) && (value == null || ((Array)value).Length == 0))
                    {
                        Array a = Array.CreateInstance(ft.GetElementType(), BlankListCount);
                        GameObject frame = Frame(c.gameObject, f.Name);
                        for (int i = 0; i < BlankListCount; i++)
                        {
                            a.SetValue(BlankChild(frame, f.Name + i, ft.GetElementType()), i);
                        }
                        f.SetValue(c, a);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsObjectRef(ft.GetGenericArguments()[0])
                        && (value == null || ((IList)value).Count == 0))
                    {
                        var list = (IList)(value ?? Activator.CreateInstance(ft));
                        GameObject frame = Frame(c.gameObject, f.Name);
                        for (int i = 0; i < BlankListCount; i++)
                        {
                            list.Add(BlankChild(frame, f.Name + i, ft.GetGenericArguments()[0]));
                        }
                        f.SetValue(c, list);
                    }
                }
            }
        }

        // A field's blank object sits in a blank frame of its own, as a prefab's parts sit in their
        // own containers: hiding a part's parent hides that part only.
        private static GameObject Frame(GameObject parent, string fieldName) => (GameObject)BlankChild(parent, fieldName + "Frame", typeof(GameObject));

        internal static object BlankChild(GameObject parent, Type type) => BlankChild(parent, "Child" + parent.transform.childCount, type);

        private static object BlankChild(GameObject parent, string name, Type type)
        {
            var go = new GameObject(name, parent.m_IsAsset) { m_BlankName = name };
            go.transform.SetParent(parent.transform, false);
            return type == typeof(GameObject) ? go : go.GetComponent(type);
        }

        // Instantiate: copies the (GameObject) hierarchy, remapping references into the copy.
        internal static Object Clone(Object original, Transform parent)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<Object, Object>();
            // Only GameObjects can be cloned here: a component or other Object fails this cast.
            // Unity instead clones a component's object and returns the copied component.
            var src = (GameObject)original;
            var made = new List<GameObject>();
            GameObject root = CopyTree(src, map, made);
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            root.name = src.name + "(Clone)";
            if (src.transform.m_Parent != null && parent == null)
            {
                root.transform.m_LocalPosition = src.transform.position;
                root.transform.m_LocalRotation = src.transform.rotation;
            }
            foreach (GameObject go in made)
            {
                go.m_IsAsset = false;
                Register(go);
                foreach (Component c in go.m_Components)
                {
                    if (c is Behaviour b)
                    {
                        s_Behaviours.Add(b);
                    }
                }
            }
            root.m_ActiveSelf = false;
            root.transform.SetParent(parent, false);
            root.SetActive(src.m_ActiveSelf);
            return root;
        }

        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> made)
        {
            var go = new GameObject(src.name, true) { m_ActiveSelf = src.m_ActiveSelf, layer = src.layer, tag = src.tag, m_BlankName = src.m_BlankName };
            made.Add(go);
            map[src] = go;
            go.m_Components.Clear();
            foreach (Component c in src.m_Components)
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = go;
                go.m_Components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                Transform t = CopyTree(child.gameObject, map, made).transform;
                t.m_Parent = go.transform;
                go.transform.m_Children.Add(t);
            }
            return go;
        }

        // Copies what Unity serializes: public and [SerializeField] fields of scripts, all state of engine types.
        private static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)
                        || (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))))
                    {
                        continue;
                    }
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                // Unlike Unity, the copy gets an empty event, so listeners set up on the
                // original's event are not carried over.
                case UnityEvent:
                    return new UnityEvent();
                case Array a:
                    // Values that are not Objects, arrays or List<> fall to the default case and
                    // keep the same reference. A [Serializable] class field therefore ends up
                    // shared by the original and the clone, unlike Unity, which copies such
                    // values.
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        array.SetValue(CopyValue(a.GetValue(i), map), i);
                    }
                    return array;
                case IList l when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in l)
                    {
                        list.Add(CopyValue(item, map));
                    }
                    return list;
                default:
                    return value;
            }
        }
    }
}
