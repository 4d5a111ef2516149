/*
 * Lazy singleton for plain classes: the first read of instance constructs T, and later reads
 * return the same object.
 */
using UnityEngine;

public abstract class PureSingleton<T> where T : new()
{

    private static T _instance;
    public static T instance
    {
        get
        {
            if (_instance == null)
                _instance = new T();
            return _instance;
        }
    }
}
