/*
 * An empty BaseWnd window with nothing beyond an empty constructor.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIGuideMask : BaseWnd
{
    public UIGuideMask()
    {
    }
}
