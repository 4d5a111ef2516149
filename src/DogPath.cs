/*
 * Moves a model through an array of waypoints at speed units per second, turning it toward the
 * current one each frame. Update does nothing until Init has set both the waypoints and the model.
 */
using UnityEngine;

public class DogPath : MonoSingletion<DogPath>
{
    public float speed = 100;
    // 物体
    public Transform[] gos;
    // 方向编号
    private int i = 0;
    private float distance;
    private GameObject model;
public void Init(Transform[] _gos , GameObject _model)
    {
        model = _model;
        gos = _gos;
    }
    void Update()
    {
        if (gos==null||model==null)
        {
            return;
        }
        model.transform.LookAt(gos[i]);
        
         // The distance is taken before the move, so the index advances one frame after arrival;
         // at the last waypoint it stops and the model stays there. Init does not reset i.
         distance = Vector3.Distance(model.transform.position, gos[i].position);
        model.transform.position = Vector3.MoveTowards(model.transform.position, gos[i].position, Time.deltaTime * speed);
        if (distance < 0.1f && i < gos.Length - 1)
        {
            i++;
        }
    }
}
