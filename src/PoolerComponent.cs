/*
 * Per-type static queue of disabled components. Pool disables the component itself, not its
 * GameObject, and queues it. Get dequeues, skipping destroyed entries, and returns null when none
 * are left.
 */
using System.Collections.Generic;
using UnityEngine;
 
public static class PoolerComponent<T> where T : MonoBehaviour
{
    private static readonly Queue<T> Pooled = new Queue<T>();

    public static T Get ()
    {
        T t = default(T);
        while (Pooled.Count > 0)
        {
            t = Pooled.Dequeue();
            if (t != null) break;
        }
        return t;
    }

    public static void Pool (T t)
    {
        t.enabled = false;
        Pooled.Enqueue (t);
    }
}
