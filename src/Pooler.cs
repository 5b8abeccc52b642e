/*
 * Per-type static queue of inactive MonoBehaviours. Pool deactivates an object's GameObject and
 * queues it. Get dequeues, skipping destroyed entries, returns null when nothing usable is left,
 * and leaves reactivation to the caller.
 */
using System.Collections.Generic;
using UnityEngine;
 
public static class Pooler<T> where T : MonoBehaviour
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
        t.gameObject.SetActive (false);
        Pooled.Enqueue (t);
    }
}
