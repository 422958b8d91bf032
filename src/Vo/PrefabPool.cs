/*
 * Reuses instances of one prefab, parented under this object. Spawn reactivates the first inactive
 * instance and clones the prefab only when none is free. DespawnAll deactivates every instance
 * without destroying it. GetAll returns T from each active instance, in creation order.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabPool : MonoBehaviour
{
    public GameObject prefab;

    readonly List<GameObject> instances = new List<GameObject>();

    public T Spawn<T>()
    {
        var instance = instances.Find(item => !item.activeSelf);
        if (instance == null)
        {
            instance = Instantiate(prefab, transform);
            instances.Add(instance);
        }

        instance.SetActive(true);
        return instance.GetComponent<T>();
    }

    public void DespawnAll()
    {
        foreach (var instance in instances)
        {
            instance.SetActive(false);
        }
    }

    public List<T> GetAll<T>()
    {
        return instances.FindAll(item => item.activeSelf).ConvertAll(item => item.GetComponent<T>());
    }
}
