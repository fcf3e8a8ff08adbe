using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Scenes 3..7 "Shop_1".."Shop_5": a level's objects — the player's side (LevelPlayer) and the
/// world's side (LevelWorld) — and the small builders both use.
/// </summary>
public static class Level
{
    public static void Build(int scene)
    {
        LevelPlayer.Build(scene);
        LevelWorld.Build(scene);
        LevelPlayer.BuildTutorial(scene);
    }

    /// <summary>The live scene objects carrying a T, read from the host's object list (what Unity's hierarchy window shows).</summary>
    public static List<T> All<T>() where T : Component
    {
        var found = new List<T>();
        foreach (GameObject go in EngineHost.Objects)
        {
            if (go.activeInHierarchy && go.GetComponent<T>() != null) found.Add(go.GetComponent<T>());
        }
        return found;
    }

    public static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    public static GameObject UI(string name, Transform parent, params Type[] components)
    {
        GameObject go = Obj(name, parent, typeof(RectTransform));
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    public static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = EngineHost.Prefab(name);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// The object a script reaches with a GetChild chain such as "0/4/1": missing links are made
    /// (UI objects under a RectTransform), and the last one gets the components it lacks.
    /// </summary>
    public static GameObject At(GameObject root, string path, params Type[] components)
    {
        Transform t = root.transform;
        foreach (string part in path.Split('/'))
        {
            int index = int.Parse(part);
            while (t.childCount <= index) Obj(t.name + "_" + t.childCount, t, t is RectTransform ? typeof(RectTransform) : typeof(Transform));
            t = t.GetChild(index);
        }
        foreach (Type c in components)
            if (!Array.Exists(t.gameObject.GetComponents<Component>(), x => c.IsInstanceOfType(x))) t.gameObject.AddComponent(c);
        return t.gameObject;
    }

    /// <summary>Missing art: every unset sprite, clip, material or texture field (single, array or list) gets blank placeholders.</summary>
    public static T Art<T>(T component, int count = 2) where T : Component
    {
        for (Type type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                Type art = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
                if (art != typeof(Sprite) && art != typeof(AudioClip) && art != typeof(Material) && art != typeof(Texture2D)) continue;
                object value = f.GetValue(component);
                if (f.FieldType == art && (UnityEngine.Object)value == null) f.SetValue(component, Blank(art, f.Name));
                else if (value is IList list && list.Count == 0)
                {
                    if (f.FieldType.IsArray) list = Array.CreateInstance(art, count);
                    for (int i = 0; i < count; i++)
                        if (f.FieldType.IsArray) list[i] = Blank(art, f.Name + i); else list.Add(Blank(art, f.Name + i));
                    f.SetValue(component, list);
                }
            }
        return component;
    }

    static UnityEngine.Object Blank(Type art, string name)
    {
        var asset = (UnityEngine.Object)Activator.CreateInstance(art);
        asset.name = name;
        return asset;
    }
}
