/*
 * At start, tweens this object along a closed Catmull-Rom path through the Pos transforms'
 * positions over ten seconds.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class PathManager : MonoBehaviour
{
    /// <summary>
    /// Positions are read once in Start, so moving these transforms later does not change the path.
    /// </summary>
    public Transform[] Pos;
    void Start()
    {
        // 提取变换的坐标值
        Vector3[] posArray = Pos.Select(u => u.position).ToArray();
        // 将路径设置为闭合
        transform.DOPath(posArray, 10f, PathType.CatmullRom, PathMode.Full3D, 50, Color.yellow).SetOptions(true).SetLookAt(0);
    }


    void Update()
    {

    }
}
