// Helpers the scene and prefab builders use to put objects together the way the Unity editor
// would: children, components, serialized fields, and buttons with their colliders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
    internal static class Build
    {
        private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static GameObject Node(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.parent = parent.transform;
            go.SetActive(active);
            return go;
        }

        public static T Child<T>(string name, GameObject parent, bool active = true) where T : Component
        {
            return Widget<T>(Node(name, parent, active));
        }

        /// <summary>Adds the component; buttons and toggles get a collider to be tapped, a sprite and a label.</summary>
        public static T Widget<T>(GameObject go) where T : Component
        {
            if (typeof(T) == typeof(UIButton) || typeof(T) == typeof(UIToggle))
            {
                go.AddComponent<BoxCollider>();
                go.AddComponent<UISprite>().spriteName = "button";
            }
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        public static UIButton Button(string name, GameObject parent)
        {
            return Child<UIButton>(name, parent);
        }

        public static void Set(object target, string field, object value)
        {
            FindField(target.GetType(), field).SetValue(target, value);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)FindField(target.GetType(), field).GetValue(target);
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var field = t.GetField(name, InstanceFields);
                if (field != null)
                    return field;
            }
            throw new MissingFieldException(type.Name, name);
        }

        /// <summary>Fills every serialized object field still empty with a child of the field's name and type.</summary>
        public static T Fill<T>(T component) where T : Component
        {
            for (var t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var field in t.GetFields(InstanceFields))
                {
                    var serialized = field.IsPublic || field.GetCustomAttribute<SerializeField>() != null;
                    if (!serialized || field.IsInitOnly || field.GetValue(component) is Object existing && existing != null)
                        continue;
                    if (field.FieldType == typeof(GameObject))
                        field.SetValue(component, Node(field.Name, component.gameObject));
                    else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
                    {
                        var child = (Component)typeof(Build).GetMethod("Child").MakeGenericMethod(field.FieldType)
                            .Invoke(null, new object[] { field.Name, component.gameObject, true });
                        field.SetValue(component, child);
                        if (child is MonoBehaviour && child.GetType().Assembly == component.GetType().Assembly)
                            Fill(child);
                    }
                }
            return component;
        }

        /// <summary>A popup root: a panel, a backdrop sprite and a title label, as UIManager and UIContainerElement expect.</summary>
        public static GameObject Popup(string name, int depth)
        {
            var root = Node(name);
            root.AddComponent<UIPanel>().depth = depth;
            Child<UISprite>("Background", root).spriteName = "popup_background";
            Child<UILabel>("Caption", root);
            return root;
        }

        /// <summary>Sprites that a script switches on later start switched off, as in the prefab.</summary>
        public static void Hide(params Component[] components)
        {
            foreach (var c in components.Where(c => c != null))
                c.gameObject.SetActive(false);
        }
    }
}
