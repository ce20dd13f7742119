using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System;
using UnityEngine;

public class DoOnMainThread : MonoBehaviour
{
    /// <summary>
    /// Other threads enqueue actions here, so the queue is a ConcurrentQueue.
    /// </summary>
    public static readonly ConcurrentQueue<Action> ExecuteOnMainThread = new ConcurrentQueue<Action>();
    //判断是否按时序执行队列中的action
    public virtual void Update()
    {
        // dispatch stuff on main thread
        Action action;
        while (ExecuteOnMainThread.TryDequeue(out action))
        {
            action.Invoke();
        }
    }
}
