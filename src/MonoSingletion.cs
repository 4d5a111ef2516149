/*
 * Singleton base for components: Awake stores the component as Instance, and GetInstance returns
 * it, creating a new T only when nothing has been stored.
 */
using UnityEngine;



public class MonoSingletion<T> : MonoBehaviour where T : class, new()
{
    public static T Instance;
    public static T GetInstance()   //返回唯一实例的方法
    {
        if (Instance == null)             //若实例不存在，则初始化此实例
        {
            Instance = new T();
        }
        return Instance;                  //返回存在的实例
    }
    protected virtual void Awake()         //MonoBehavior必须用Awake（）函数来给Instance进行赋值，不能新建
    {
        Instance = this as T;
    }

}
