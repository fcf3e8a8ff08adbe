// Stand-in for the GameObjectPool script: Spawn reuses an unspawned copy of the prefab or instantiates one; Unspawn deactivates a copy and keeps it for reuse.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameObjectPool : MonoBehaviour
{
    // Unspawned copies per prefab; each copy carries a GameObjectPool component naming its prefab.
    static readonly Dictionary<GameObject, List<GameObject>> free = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
    GameObject prefab;
    bool spawned;

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        List<GameObject> list = Free(prefab);
        list.RemoveAll(c => c == null);
        GameObject obj = list.LastOrDefault(c => !c.activeSelf);
        if (obj != null)
        {
            list.Remove(obj);
            obj.transform.position = position;
            obj.transform.rotation = rotation;
        }
        else obj = Instantiate(prefab, position, rotation);
        GameObjectPool mark = obj.GetComponent<GameObjectPool>();
        if (mark == null) mark = obj.AddComponent<GameObjectPool>();
        mark.prefab = prefab;
        mark.spawned = true;
        obj.SetActive(true);
        return obj;
    }

    // Objects that did not come from Spawn are only deactivated; a repeated Unspawn does nothing more.
    public static void Unspawn(GameObject obj)
    {
        if (obj == null) return;
        obj.SetActive(false);
        GameObjectPool mark = obj.GetComponent<GameObjectPool>();
        if (mark == null || !mark.spawned) return;
        mark.spawned = false;
        Free(mark.prefab).Add(obj);
    }

    // A prefab's list of unspawned copies; pools of destroyed prefabs are dropped when a new one starts.
    static List<GameObject> Free(GameObject prefab)
    {
        if (free.TryGetValue(prefab, out List<GameObject> list)) return list;
        foreach (GameObject dead in free.Keys.Where(k => k == null).ToList()) free.Remove(dead);
        return free[prefab] = new List<GameObject>();
    }
}
