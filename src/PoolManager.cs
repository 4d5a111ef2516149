/*
 * Keeps one CatPool per prefab name behind a single lazily created instance. Spawn creates a pool
 * the first time a name is seen and takes an object from it. UnSpawn returns an object to the
 * first pool that reports containing it and does nothing if none does.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池管理器，这是对象池对外提供的接口
/// </summary>
public class PoolManager
{
    //单例设计模式
    private static PoolManager instance;
    //字典，用于存储游戏中的所有对象池
    private Dictionary<string, CatPool> poolDic = new Dictionary<string, CatPool>();

    //构造方法私有化，防止脚本在外部被实例化
    private PoolManager() { }

    //通过该属性调用该类的方法
    public static PoolManager Instance
    {
        get
        {
            if (instance == null)
                instance = new PoolManager();

            return instance;
        }
    }

    //用于向对象池管理器管理对象池
    private void Register(GameObject _obj)
    {
        //只有注册的时候才需要传递预设体
        GameObject prefab = _obj;
        //注册到对象池中
        CatPool pool = new CatPool(prefab);//new 池子
        //加入字典
        poolDic.Add(prefab.name, pool);
    }

    //用于生成预设体
    public GameObject Spawn(GameObject obj)
    {
        // Pools are keyed by name only, so two prefabs with the same name share one pool.
        if (!poolDic.ContainsKey(obj.name))
        {
            Register(obj);
        }
        return poolDic[obj.name].SubPoolSpawn();
    }

    //回收游戏对象
    public void UnSpawn(GameObject obj)
    {
        foreach (CatPool pool in poolDic.Values)//遍历poolDic字典
        {
            if (pool.SubPoolContains(obj))
            {
                pool.SubPoolUnSpawn(obj);
                return;
            }
        }
    }

    //清空游戏中的所有对象池
    public void ClearPool()
    {
        poolDic.Clear();
    }
}
