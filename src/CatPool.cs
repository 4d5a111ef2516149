using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一个预设体的对象池：回收的对象隐藏起来，下次生成时再用
/// </summary>
public class CatPool
{
    private GameObject prefab;
    //池子里的所有对象（包括正在使用的）
    private List<GameObject> objects = new List<GameObject>();

    public CatPool(GameObject prefab)
    {
        this.prefab = prefab;
    }

    //生成：先用隐藏的对象，没有就新建
    public GameObject SubPoolSpawn()
    {
        // Objects destroyed by a scene load stay listed until ClearPool, so they are skipped.
        foreach (GameObject go in objects)
        {
            if (go != null && !go.activeSelf)
            {
                go.SetActive(true);
                return go;
            }
        }
        GameObject obj = Object.Instantiate(prefab);
        obj.SetActive(true);
        objects.Add(obj);
        return obj;
    }

    public bool SubPoolContains(GameObject go)
    {
        return objects.Contains(go);
    }

    //回收：隐藏
    public void SubPoolUnSpawn(GameObject go)
    {
        go.SetActive(false);
    }
}
