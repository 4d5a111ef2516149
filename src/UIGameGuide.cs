/*
 * Declares an empty window type with only an empty constructor.
 */
using DG.Tweening;
using UnityEngine;

public class UIGameGuide : BaseWnd
{
    public UIGameGuide()
    {
    }
}
