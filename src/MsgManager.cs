/*
 * Message bus keyed by integer ids. Handlers register per id with AddMsgDelegate and leave with
 * RemoveMsgDelegate, and PostMsg queues an id together with its MsgParam. The handler table and
 * the queue are static and shared by every instance. The queue is drained only in LateUpdate of an
 * active MsgManager, which sends entries in posting order to every handler of their id.
 */
using System;
using System.Collections.Generic;   
using UnityEngine;

public class MsgManager : MonoBehaviour
{
    public delegate void MsgDelegate(MsgParam _mp);
    /// <summary>
    /// An id has a list only while it has at least one handler, because removing the last handler
    /// also removes the key.
    /// </summary>
    static Dictionary<int, List<MsgDelegate>> s_msgDelegates = new Dictionary<int, List<MsgDelegate>>();

    /// <summary>
    /// 添加消息分发的回调函数
    /// </summary>
    /// <param name="_msg">监听消息类型</param>
    /// <param name="_del">处理回调</param>
    /// <returns>添加消息回调是否成功</returns>
    public static bool AddMsgDelegate(int _msg, MsgDelegate _del)
    {
        List<MsgDelegate> dels = null;

        if (s_msgDelegates.ContainsKey(_msg))
        {
            dels = s_msgDelegates[_msg];
        }
        else
        {
            dels = s_msgDelegates[_msg] = new List<MsgDelegate>();
        }

        // Delegates are compared by equality, so registering the same method on the same target
        // again returns false, and each handler runs once per message.
        if (dels.Contains(_del))
        {//已经存在相同的消息回调函数
            return false;
        }

        dels.Add(_del);
        return true;
    }

    /// <summary>
    /// 移除消息回调函数
    /// </summary>
    /// <param name="_msg">消息类型</param>
    /// <param name="_del">处理回调</param>
    /// <returns></returns>
    public static bool RemoveMsgDelegate(int _msg, MsgDelegate _del)
    {
        if (!s_msgDelegates.ContainsKey(_msg))
        {//不存在该消息的回调
            return false;
        }

        List<MsgDelegate> dels = s_msgDelegates[_msg];
        if (!dels.Contains(_del))
        {//不存在相同的消息回调函数
            return false;
        }

        dels.Remove(_del);
        if (dels.Count == 0)
        {
            s_msgDelegates.Remove(_msg);
        }

        return true;
    }

    //发送指定消息
    //_msg:消息类型
    //_mp:传入消息处理回调中的参数
    //返回是否处理了该消息
    private bool SendMsg(int _msg, MsgParam _mp)
    {
        if (!s_msgDelegates.ContainsKey(_msg))
        {//没有该消息的回调函数
            return false;
        }

        List<MsgDelegate> dels = s_msgDelegates[_msg];
        for (int i = 0; i < dels.Count; ++i)
        {
            // Each handler runs in its own try block, so one that throws is logged and the
            // remaining handlers still run.
            if (dels[i] != null)
            {
                try
                {
                    dels[i](_mp);
                }
                catch (Exception ex)
                {
                    Debug.Log("MsgManager::SendMsg() delegate function run error : " + ex.ToString());
                }
            }
        }

        // Returns true whenever the id has a list, even if every handler threw.
        return true;
    }

    /*添加一个变量类型为结构体的容器，该结构体可以存放正在投递的信息和信息参数，最好能使用和消息参数相同类型的参数
        *将消息及消息参数投递到该容器中
        *在管理器中的LateUpdate()方法中设计一个遍历该容器的循环，发送消息，并且在该循环内部将容器中已发送的消息去掉
        *将去掉信息后的容器返回*/
    /// <summary>
    /// 实现对消息的异步处理
    /// 通过调用此方法，消息不会马上处理，而是在下一帧的sceneManager的LateUpdate()方法中才进行处理
    /// </summary>
    public static bool PostMsg(int _msg)
    {
        return PostMsg(_msg, MsgParam.Empty);
    }
    /// <summary>
    /// 实现对消息的异步处理
    /// 通过调用此方法，消息不会马上处理，而是在下一帧的sceneManager的LateUpdate()方法中才进行处理
    /// </summary>
    /// <param name="_msg">消息类型</param>
    /// <param name="_mp">消息处理回调函数所需的参数</param>
    public static bool PostMsg(int _msg, MsgParam _mp)
    {
        // Always returns true. Whether the id has handlers is checked only later, when the message
        // is sent.
        s_msgQueue.Add(new MsgEntity(_msg, _mp));
        return true;
    }

    private struct MsgEntity
    {
        public MsgEntity(int _msg, MsgParam _mp)
        {
            msg = _msg;
            mp = _mp;
        }
        public int msg;
        public MsgParam mp;
    }
    static List<MsgEntity> s_msgQueue = new List<MsgEntity>();
    private void LateUpdate()
    {
        //在LateUpdate()中处理异步投递的消息
        try
        {
            // Messages that handlers post during the drain join the end of the queue and are
            // handled in this same loop, within the same frame.
            while (s_msgQueue.Count > 0)
            {
                SendMsg(s_msgQueue[0].msg, s_msgQueue[0].mp);
                s_msgQueue.RemoveAt(0);
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("CEMsgManager::LateUpdate Exception: " + ex.ToString());
        }
    }
}
