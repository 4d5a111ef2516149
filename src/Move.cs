/*
 * Unity component that keeps an inspector-editable offset vector alongside private scale and
 * camera fields.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class Move : MonoBehaviour
{
    [SerializeField,Tooltip("看什么看")] private Vector3 offset;
    private Vector3 scale;
    private Camera Camera;
    void Awake()
    {
    }
}
