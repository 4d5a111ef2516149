/*
 * Pairs a float min and max; the constructor does not check their order.
 */
using System;

/// <summary>
/// 浮点数范围
/// </summary>
public struct Range
{
    public float min;
    public float max;

    public Range(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}
