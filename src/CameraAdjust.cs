/*
 * Stores a 1:1 default ratio, and its Awake has an empty body.
 */
using UnityEngine;


public class CameraAdjust : MonoBehaviour
{
    private float fDefaultRatio = 1; // 1:1

    void Awake()
    {
    }
}
