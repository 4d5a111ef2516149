/*
 * Base for windows built from a Resources prefab: Open instantiates the prefab under a canvas and
 * keeps its Transform, Close destroys that object, and subclasses override the CloseWin and Update
 * hooks.
 */
using UnityEngine;

public abstract class BaseWnd
{
    protected Transform _transform;

    public Transform transform { get { return _transform; } }

    public string name;
    /// <summary>
    /// 弹窗打开
    /// </summary>
    public void Open(Transform canvas,string wndName) {
        name = wndName;
        _transform = (Object.Instantiate(Resources.Load("Prefab/" + wndName)) as GameObject).transform;
        _transform.SetParent(canvas, false);
        _transform.position = canvas.position;
        _transform.localScale = Vector3.one;
        // Renaming drops the "(Clone)" suffix that Instantiate adds, so the object is named
        // exactly wndName.
        _transform.name = wndName;
    }

    public virtual void Close() {
        if (_transform != null && _transform.gameObject != null)
        {
            GameObject.Destroy(_transform.gameObject);
        }
    }

    public virtual void CloseWin() { }

    public virtual void Update(float dt) { }
}
