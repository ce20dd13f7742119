using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class DoOnMainThread : MonoBehaviour
{
    /// <summary>
    /// Other threads enqueue actions here; a plain Queue has no locking.
    /// </summary>
    public static readonly Queue<Action> ExecuteOnMainThread = new Queue<Action>();
    //判断是否按时序执行队列中的action
    public virtual void Update()
    {
        // dispatch stuff on main thread
        while (ExecuteOnMainThread.Count > 0)
        {
            ExecuteOnMainThread.Dequeue().Invoke();
        }
    }
}
