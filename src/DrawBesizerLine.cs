using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves an object along a Catmull-Rom curve through basePoint, drawing the curve with a
/// LineRenderer.
/// </summary>
public class DrawBesizerLine : MonoBehaviour
{

    public GameObject[] basePoint;//基本点
    public Transform sphere;//沿轨迹运动的物体
    public int baseCount = 50;//贝塞尔曲线插值数
    public float speed = 60f;//小球运动速度
    /// <summary>
    /// 历史轨迹
    /// </summary>
    public List<Vector3> lsPoint = new List<Vector3>();
    private float length;
    /// <summary>
    /// 线轨迹
    /// </summary>
    private LineRenderer lineRender;

    // Use this for initialization
    void Start()
    {
        lineRender = this.gameObject.GetComponent<LineRenderer>();
        InitPoint();
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is measured in sampled points per second; 60 moves 60 samples each second.
        length += Time.deltaTime * speed;//距离随时间变换
        // Clamped to the last sample so the object comes to rest at the end of the path.
        if (length >= lsPoint.Count - 1)//轨迹走完了
        {
            length = lsPoint.Count - 1;
        }
        sphere.transform.localPosition = lsPoint[(int)length];
    }


    void InitPoint()//初始化基本点
    {
        Vector3[] points3 = new Vector3[basePoint.Length];
        //依次将自定义的点推进数组便于下一步的生成线的轨迹	
        for (int i = 0; i < points3.Length; i++)
        {
            points3[i] = basePoint[i].transform.position;
        }
        GetTrackPoint(points3);
    }

    /// <summary>
    /// 获得贝塞尔点，并将其依次连接
    /// </summary>
    /// <param name="track"></param>
    public void GetTrackPoint(Vector3[] track)
    {
        Vector3[] bezierPoint = PathControlPointGenerator(track);//得到贝塞尔控制的点
        // For example, 4 points × 50 gives 200 line positions, each set from 0 (the first base
        // point) on, and the same 200 points are added to lsPoint.
        int lineLenth = track.Length * baseCount;    //一段节点生成baseCount个点,其中的0号点为基本点
        lineRender.positionCount = lineLenth;//设置点数
        for (int i = 0; i < lineLenth; i++)
        {
            float rate = (float)i / lineLenth;//返回运动距离的比例
                                                     //获取这个比例下的贝塞尔点
            Vector3 pixel = Interp(bezierPoint, rate);
            lineRender.SetPosition(i, pixel);//连线
            lsPoint.Add(pixel);
        }
    }

    /// <summary>
    /// 获得贝塞尔控制点
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public Vector3[] PathControlPointGenerator(Vector3[] path)
    {
        Vector3[] suppliedPath;
        Vector3[] vector3s;
        //创造 可以支持贝塞尔方法的 点数组
        //由于 贝塞尔方法 要求必须至少有四个点 （头+主要+主要+尾） 所以人为的增加两个点
        //头部添加一个 尾部添加一个 点
        //必须增加两个 ，否则的话 贝塞尔的前两个点是 0，1 或者最后两点是 (l-2)，(l-1) ；
        //会有一个最大的点出现，多了一个点
        //必须为 -1，0，1，2 不能是 0，1，2，-1 ， 1，2，-1，0
        //头尾的 两个参考点 只是用来计算 头部和尾部的 曲线弧度的。
        suppliedPath = path;
        //新建一个数组来保存 头尾的参考点
        vector3s = new Vector3[suppliedPath.Length + 2];
        //将参考点数组的中间的 元素 换成给定的节点数组
        System.Array.Copy(suppliedPath, 0, vector3s, 1, suppliedPath.Length);
        //0的取值为：模仿1前面的与2点做对比的值
        vector3s[0] = vector3s[1] + (vector3s[1] - vector3s[2]);
        //尾部点：模仿倒数第二个元素与倒数第三个元素作对比
        vector3s[vector3s.Length - 1] = vector3s[vector3s.Length - 2] + (vector3s[vector3s.Length - 2] - vector3s[vector3s.Length - 3]);
        //如果节点的第一个点等于 倒数第二个，
        if (vector3s[1] == vector3s[vector3s.Length - 2])
        {
            Vector3[] tmpLoopSpline = new Vector3[vector3s.Length];
            System.Array.Copy(vector3s, tmpLoopSpline, vector3s.Length);
            tmpLoopSpline[0] = tmpLoopSpline[tmpLoopSpline.Length - 3];
            tmpLoopSpline[tmpLoopSpline.Length - 1] = tmpLoopSpline[2];
            vector3s = new Vector3[tmpLoopSpline.Length];
            System.Array.Copy(tmpLoopSpline, vector3s, tmpLoopSpline.Length);
        }
        return (vector3s);
    }

    /// <summary>
    /// 根据节点数组与，比例，来计算 中间点 的空间位置
    /// </summary>
    /// <param name="pos">节点数组</param>
    /// <param name="t">比例</param>
    /// <returns></returns>
    public Vector3 Interp(Vector3[] pos, float t)
    {
        //为什么是 3 主要是下面的三次贝塞尔曲线决定的， 如果是 两段的，那就是1；
        int numSections = pos.Length - 3;
        // Picks a segment from t. With 4 sections and t = 0.8, tSec is 3 and u is 0.2. The Min
        // keeps t = 1 inside the last section.
        int tSec = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
        //求比值 例如：0.8*4-3=0.2
        float u = t * numSections - tSec;

        // 拿到需要处理的四个点  比如：66%的下表为2，，。所以四个点分别为： 0,1，2，，,
        Vector3 a = pos[tSec + 0];//数组内容是：-1，0，1，2
        Vector3 b = pos[tSec + 1];
        Vector3 c = pos[tSec + 2];
        Vector3 d = pos[tSec + 3];
        // Catmull-Rom form: the curve passes through b at u = 0 and through c at u = 1.
        return 0.5f * (
                        (-a + 3f * b - 3f * c + d) * (u * u * u)
                        + (2f * a - 5f * b + 4f * c - d) * (u * u)
                        + (-a + c) * u
                        + 2f * b
                );
    }
}
