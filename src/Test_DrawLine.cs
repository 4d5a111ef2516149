/*
 * Moves this object along a Bezier curve whose control points are the children of a scene object,
 * then destroys it. Init collects those children in sibling order and samples the curve at
 * pointCount evenly spaced parameters with the recursive Bezier helpers. It then enables movement,
 * and Update jumps the transform from one sample to the next each time the accumulated frame time
 * passes _time.
 */
using System.Collections.Generic;
using UnityEngine;

public class Test_DrawLine : MonoBehaviour
{
    [UnityEngine.Range(0, 1)]
    private float _time;//路线速度
    private List<Vector3> linePointList;//根据贝塞尔插值点
    public List<Transform> wayPoint = new List<Transform>();//预设点
    private Transform player;//要移动的赞
    private int pointCount = 25;//测试点数量
    /// <summary>
    /// Index of the next sample to jump to; starting at 1 lets Update read lineItem - 1 as the
    /// previous sample.
    /// </summary>
    private int lineItem = 1;//进度下标
    private bool isMove = false;//执行移动
    private float _curTimer = 0;//计时器
    private Transform PlayerGradePre;//玩家麾下的怪人
    private Transform points;//节点父物体

    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    private void Init()
    {
        player = this.transform;

        // Children of this object, in sibling order, become the curve's control points, so
        // reordering them reshapes the path; Find returns null if the path is absent.
        points = GameObject.Find("UICanvas/UIGoldPopout/parent").transform;

        foreach (var p in points)
        {
            wayPoint.Add((Transform)p);
        }

        linePointList = new List<Vector3>();//创建贝塞尔曲线列表
        // Samples t = i / 24, so t runs from 0 to 1 and the last sample is the last waypoint.
        for (int i = 0; i < pointCount; i++)
        {
            Vector3 pos = Bezier((float)i / (pointCount - 1), wayPoint);

            linePointList.Add(pos);
        }

        // Movement is enabled only once every sample is in the list.
        if (linePointList.Count == pointCount)
        {
            isMove = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isMove) return;
        _curTimer += Time.deltaTime;
        if (_curTimer > _time)
        {
            _curTimer = 0;
            // With an interpolation factor of 1, Lerp returns its second point, so the object
            // jumps straight to sample lineItem instead of sliding.
            player.position = Vector3.Lerp(linePointList[lineItem - 1], linePointList[lineItem], 1);//方向性移动
            lineItem++;
            // Reaching sample 24, the last of 25, makes lineItem 25, so movement stops and the
            // object is destroyed; the trip takes 24 jumps.
            if (lineItem >= linePointList.Count)
            {
                isMove = !isMove;
                DestroyXingXing();
            }
        }
    }

    /// <summary>
    /// 删除该星星
    /// </summary>
    private void DestroyXingXing()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 二阶链接法（n>1）
    /// </summary>
    Vector3 Bezier(Vector3 p0, Vector3 p1, float t)
    {
        return (1 - t) * p0 + t * p1;
    }

    /// <summary>
    /// 三阶
    /// </summary>
    Vector3 Bezier(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        // Quadratic de Casteljau: for p0 (0,0,0), p1 (2,0,0), p2 (2,2,0) and t 0.5, pos is
        // (1,0,0), pos1 is (2,1,0) and the result is (1.5,0.5,0).
        Vector3 pos = (1 - t) * p0 + t * p1;
        Vector3 pos1 = (1 - t) * p1 + t * p2;
        return (1 - t) * pos + t * pos1;
    }


    /// <summary>
    /// 4阶
    /// </summary>
    Vector3 Bezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        // The cubic form is built the same way: three linear blends, then two, then one.
        Vector3 pos = (1 - t) * p0 + t * p1;
        Vector3 pos1 = (1 - t) * p1 + t * p2;
        Vector3 pos2 = (1 - t) * p2 + t * p3;

        Vector3 pos3 = (1 - t) * pos + t * pos1;
        Vector3 pos4 = (1 - t) * pos1 + t * pos2;

        return (1 - t) * pos3 + t * pos4;
    }

    /// <summary>
    /// 多阶
    /// </summary>
    public Vector3 Bezier(float t, List<Vector3> p)
    {
        // A single point is the curve's value; an empty list has no p[0] and throws.
        if (p.Count < 2)
        {
            return p[0];
        }
        // Each call blends neighbouring points, shrinking the list by one, and recurses until one
        // point remains; the yellow lines show every level's segments for one frame in the Scene
        // view.
        List<Vector3> newList = new List<Vector3>();
        for (int i = 0; i < p.Count - 1; i++)
        {
            Debug.DrawLine(p[i], p[i + 1], Color.yellow);
            Vector3 pos = (1 - t) * p[i] + t * p[i + 1];
            newList.Add(pos);
        }

        return Bezier(t, newList);
    }

    public Vector3 Bezier(float t, List<Transform> p)
    {
        if (p.Count < 2)
        {
            return p[0].position;
        }

        // Positions are read at call time, so moving the waypoints later does not change samples
        // already taken.
        List<Vector3> newList = new List<Vector3>();

        for (int i = 0; i < p.Count; i++)
        {
            newList.Add(p[i].position);
        }

        // MyBezier repeats the same recursion without the debug drawing.
        return MyBezier(t, newList);
    }

    public Vector3 MyBezier(float t, List<Vector3> p)
    {
        if (p.Count < 2)
        {
            return p[0];
        }
        List<Vector3> newList = new List<Vector3>();
        for (int i = 0; i < p.Count - 1; i++)
        {
            Vector3 pos = (1 - t) * p[i] + t * p[i + 1];
            newList.Add(pos);
        }

        return MyBezier(t, newList);
    }

    public void OnDrawGizmos()
    {
    }
}
