using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the BaseWnd popups by type; at most one window of a type is open. _windows
/// holds the open ones, keyed by type name (= prefab name), so its Count is the number of popups
/// on screen, backdrops included.
/// </summary>
public class WindowManager
{
    private static WindowManager instance;
    public static Dictionary<string, BaseWnd> _windows = new Dictionary<string, BaseWnd>();

    private WindowManager()
    {

    }

    public static WindowManager GetInstance()
    {
        if (instance == null)
        {
            instance = new WindowManager();
        }
        return instance;
    }

    /// <summary>
    /// 每个场景开始时调用：windows of the previous scene were destroyed with it, so forget them.
    /// </summary>
    public void Initialize()
    {
        _windows.Clear();
    }

    /// <summary>
    /// Returns the open window of type T, or opens one under layer (the scene's "UICanvas" when
    /// layer is null).
    /// </summary>
    public T Open<T>(Transform layer = null) where T : BaseWnd, new()
    {
        string name = typeof(T).Name;
        BaseWnd wnd;
        if (_windows.TryGetValue(name, out wnd) && wnd.transform != null)
        {
            return (T)wnd;
        }
        T win = new T();
        win.Open(layer != null ? layer : GameObject.Find("UICanvas").transform, name);
        _windows[name] = win;
        return win;
    }

    /// <summary>
    /// The open window of type T, or null.
    /// </summary>
    public T Get<T>() where T : BaseWnd
    {
        BaseWnd wnd;
        _windows.TryGetValue(typeof(T).Name, out wnd);
        return wnd as T;
    }

    /// <summary>
    /// Destroys the window of type T if it is open. Windows call this from their own CloseWin, so
    /// it must not call CloseWin.
    /// </summary>
    public void Close<T>() where T : BaseWnd
    {
        string name = typeof(T).Name;
        BaseWnd wnd;
        if (_windows.TryGetValue(name, out wnd))
        {
            _windows.Remove(name);
            wnd.Close();
        }
    }

    public void CloseAll()
    {
        foreach (BaseWnd wnd in new List<BaseWnd>(_windows.Values))
        {
            wnd.Close();
        }
        _windows.Clear();
    }

    /// <summary>
    /// Lets every open window run its own CloseWin (timers, menus, backdrops). A CloseWin may close
    /// other windows, which are then skipped.
    /// </summary>
    public void CloseAllCloseWin()
    {
        foreach (BaseWnd wnd in new List<BaseWnd>(_windows.Values))
        {
            if (_windows.ContainsValue(wnd))
            {
                wnd.CloseWin();
            }
        }
    }
}
