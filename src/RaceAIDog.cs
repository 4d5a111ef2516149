/*
 * At start, copies the pos transforms' positions into wps and tweens this object linearly through
 * them over three seconds.
 */
using DG.Tweening;
using UnityEngine;

public class RaceAIDog : MonoBehaviour
{
    Vector3[] wps = new Vector3[6];
    public DOTweenPath dopath;
    public Transform[] pos;

    void Start()
    {
        //获取点坐标
        for (int i = 0; i < pos.Length; i++)
        {
            // Positions are copied once, so moving the pos transforms after Start leaves the path
            // unchanged.
            wps[i] = pos[i].position;
        }

        //移动狗到达终点
        DoMovePath();
    }

    //移动路径
    void DoMovePath()
    {
        //需要移动的物体，DOTweenPath的Wps路径点，持续时间，路径类型，LookAt方式，经过的路径点
        transform.DOPath(wps, 3, PathType.Linear, PathMode.Full3D, 10);
    }
}
