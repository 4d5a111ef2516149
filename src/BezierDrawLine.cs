/*
 * Moves this object along a Catmull-Rom path with DOTween, and schedules a follow-up through
 * TimerManager for when the move ends. The waypoints come from the object's current position, the
 * children of note, and an optional target. Init chooses one of six layer modes, which differ in
 * duration, start point, scaling and facing, and in which callback runs afterwards. The callbacks
 * return the object to the pool, spawn a one-shot jinbibaofa effect at _target plus an offset, or
 * add mood and remove a tracked effect. _target is the state Init hands to those callbacks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 贝塞尔移动
/// </summary>
public class BezierDrawLine : MonoSingletion<BezierDrawLine>
{
    /// <summary>
    /// Cleared at the start of each Init, so points from an earlier call are not kept.
    /// </summary>
    private List<Vector3> wayPoint = new List<Vector3>();
    /// <summary>
    /// Read by SuoXiaoMove and RaceJInbiMove when their timers fire; layers 4 and 5 point it at
    /// this object's own transform.
    /// </summary>
    private Transform _target;
    /// <summary>
    /// Added to _target.position when placing the burst, e.g. a target at (3,4,0) puts the effect
    /// at (3,4,-20).
    /// </summary>
    private Vector3 offect = new Vector3(0, 0, -20);

    /// <summary>
    /// For layers 0 to 3 the children of note are the middle waypoints; for layers 4 and 5 note
    /// itself is the single end point. Layers 0, 3, 4 and 5 read note without a null check. Any
    /// other layer value only clears wayPoint and stores target.
    /// </summary>
    public void Init(int layer = 0, Transform note = null, Transform target = null)
    {
        wayPoint.Clear();
        _target = target;

        if (layer == 0)
        {
            wayPoint.Add(transform.position);
            // Iterating a Transform visits its direct children in sibling order.
            foreach (Transform item in note)
            {
                wayPoint.Add(item.position);
            }
            // DOPath takes an array; the Select copy just turns the list into one.
            var path = wayPoint.Select(u => u).ToArray();
            // The tween lasts 1.1 s with a path resolution of 50, and SetLookAt(0) turns the
            // object to face along the path as it moves.
            transform.DOPath(path, 1.10f, PathType.CatmullRom, PathMode.Ignore, 50).SetOptions(false, AxisConstraint.None, AxisConstraint.None).SetLookAt(0);
            // Fires at 1500 ms, 400 ms after the 1.1 s tween ends, and returns the object to the
            // pool.
            PureSingleton<TimerManager>.instance.doOnce(1500, Delay);
        }
        else if (layer == 1)
        {
            wayPoint.Add(transform.position);

            // With a null note the path runs from the current position straight to the target.
            if (note != null)
            {
                foreach (Transform item in note)
                {
                    wayPoint.Add(item.position);
                }
            }
            // If both note and target are null, the path holds only the start point.
            if (target != null)
            {
                wayPoint.Add(target.position);
            }
            var path = wayPoint.Select(u => u).ToArray();
            transform.DOPath(path, 0.60f, PathType.CatmullRom, PathMode.Ignore, 50).SetOptions(false, AxisConstraint.None, AxisConstraint.None);
            // Grows or shrinks to unit scale over the same 0.6 s as the path.
            transform.DOScale(Vector3.one, 0.60f);
            // 600 ms matches the 0.6 s tween, so the burst appears as the move ends. target must
            // be non-null here, because SuoXiaoMove reads _target.position.
            PureSingleton<TimerManager>.instance.doOnce(600, SuoXiaoMove);
        }
        else if (layer == 2)//路径
        {
            wayPoint.Add(transform.position);

            if (note != null)
            {
                foreach (Transform item in note)
                {
                    wayPoint.Add(item.position);
                }
            }
            if (target != null)
            {
                wayPoint.Add(target.position);
            }
            // Same path as layer 1, but no callback is scheduled afterwards.
            var path = wayPoint.Select(u => u).ToArray();
            transform.DOPath(path, 0.60f, PathType.CatmullRom, PathMode.Ignore, 50).SetOptions(false, AxisConstraint.None, AxisConstraint.None);

            transform.DOScale(Vector3.one, 0.60f);
        }
        else if (layer == 3)//爱心
        {
            // Unlike the other layers, this path does not start at the current position; the
            // object jumps toward the first child of note.
            foreach (Transform item in note)
            {
                wayPoint.Add(item.position);
            }
            if (target != null)
            {
                wayPoint.Add(target.position);
            }
            var path = wayPoint.Select(u => u).ToArray();
            transform.DOPath(path, 0.8f, PathType.CatmullRom, PathMode.Ignore, 50).SetOptions(false, AxisConstraint.None, AxisConstraint.None);

            // 800 ms matches the 0.8 s tween.
            PureSingleton<TimerManager>.instance.doOnce(800, AixinMove);
        }
        else if (layer == 4)//竞赛屋路径
        {
            // Self as target, so RaceJInbiMove places the burst where this object ends its move.
            _target = this.transform;

            wayPoint.Add(transform.position);
            // A two-point path from here to note, with a resolution of 100.
            wayPoint.Add(note.position);

            var path = wayPoint.Select(u => u).ToArray();
            transform.DOPath(path, 1f, PathType.CatmullRom, PathMode.Ignore, 100).SetOptions(false, AxisConstraint.None, AxisConstraint.None).SetLookAt(0);

            // Fires at 1000 ms, matching the 1 s tween.
            PureSingleton<TimerManager>.instance.doOnce(1000, RaceJInbiMove);
        }
        else if (layer == 5)//竞赛屋路径
        {
            _target = this.transform;

            wayPoint.Add(transform.position);
            wayPoint.Add(note.position);

            var path = wayPoint.Select(u => u).ToArray();
            // A slower 2.5 s move with no follow-up callback.
            transform.DOPath(path, 2.5f, PathType.CatmullRom, PathMode.Ignore, 100).SetOptions(false, AxisConstraint.None, AxisConstraint.None).SetLookAt(0);
        }
    }

    private void Delay()
    {
        PoolManager.Instance.UnSpawn(this.gameObject);
    }

    private void SuoXiaoMove()
    {
        // Destroyed after 0.5 s, parented under the UI canvas, at size 1.
        var jinbibaofa = PureSingleton<EffectAction>.instance.CreatEffectOnce("jinbibaofa", 0.5f, true, 1.0f);
        // Set after creation, replacing the zero local position that CreatEffectOnce applies.
        jinbibaofa.transform.position = _target.position + offect;
    }

    private void ZuanShiMove()
    {
        // Removes the first tracked effect named zuanshiyidong.
        PureSingleton<EffectAction>.instance.DestroyEffect("zuanshiyidong");
    }
    //爱心移动完
    private void AixinMove()
    {
        // Adds mood first, then removes the first tracked aixinyidong effect.
        MonoSingletion<PlayDogManger>.Instance.AddMood();
        PureSingleton<EffectAction>.instance.DestroyEffect("aixinyidong");
    }
    /// <summary>
    /// 竞技屋
    /// </summary>
    private void RaceJInbiMove()
    {
        var jinbibaofa = PureSingleton<EffectAction>.instance.CreatEffectOnce("jinbibaofa", 0.5f, true, 1.0f);
        // Here _target is this object's own transform, as set by layer 4.
        jinbibaofa.transform.position = _target.position + offect;
    }
}
