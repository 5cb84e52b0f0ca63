using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Prefabs and scenes are engine assets and are not written: this builds a placeholder for each, a
/// game object with the component and a blank child for each serialized reference. The start and the
/// tests share it.
/// </summary>
public static class Placeholders
{
    /// <summary>Arrays of references get one blank child per prize of the wheel.</summary>
    public const int ARRAY_LENGTH = 3;

    public static GameObject Prefab<T>(string path) where T : Component
    {
        GameObject prefab = new GameObject(typeof(T).Name);
        EngineHost.RegisterPrefab(path, prefab);
        Fill(prefab.AddComponent<T>());
        return prefab;
    }

    public static void Fill(Component component)
    {
        for (Type type = component.GetType(); type.Assembly != typeof(MonoBehaviour).Assembly; type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null)
                {
                    field.SetValue(component, Blank(field.FieldType, field.Name.Replace("m_", ""), component.transform));
                }
            }
        }
    }

    private static object Blank(Type type, string name, Transform parent)
    {
        if (type.IsArray && Blank(type.GetElementType(), name + "0", parent) is object first)
        {
            Array array = Array.CreateInstance(type.GetElementType(), ARRAY_LENGTH);
            array.SetValue(first, 0);
            for (int i = 1; i < ARRAY_LENGTH; i++)
            {
                array.SetValue(Blank(type.GetElementType(), name + i, parent), i);
            }
            return array;
        }
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent, false);
            return type == typeof(GameObject) ? child : type == typeof(Transform) ? child.transform : (object)child.AddComponent(type);
        }
        if (type.IsClass && type != typeof(string) && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
        {
            return Activator.CreateInstance(type);
        }
        return null;
    }
}
