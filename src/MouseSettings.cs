using UnityEngine;

/// <summary>
/// 鼠标设置
/// </summary>
public struct MouseSettings
{
    /// <summary>
    /// ID
    /// </summary>
    public int mouseButtonID;
    /// <summary>
    /// 移动距离
    /// </summary>
    public float pointerSensitivity;
    /// <summary>
    /// 滑轮距离
    /// </summary>
    public float wheelSensitivity;

    /// <summary>
    /// Holds values only. There are no range checks, so sensitivities may be zero or negative.
    /// </summary>
    public MouseSettings(int mouseButtonID, float pointerSensitivity, float wheelSensitivity)
    {
        this.mouseButtonID = mouseButtonID;
        this.pointerSensitivity = pointerSensitivity;
        this.wheelSensitivity = wheelSensitivity;
    }
}
