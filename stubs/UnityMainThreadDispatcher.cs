// Stand-in for UnityMainThreadDispatcher, a third-party Unity script: what any thread enqueues runs
// on the main thread in the next Update, as a routine.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    static UnityMainThreadDispatcher instance;
    readonly Queue<Action> queue = new Queue<Action>();

    public static UnityMainThreadDispatcher Instance() => instance;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        lock (queue)
        {
            while (queue.Count > 0) queue.Dequeue()();
        }
    }

    public void Enqueue(IEnumerator action)
    {
        lock (queue)
        {
            queue.Enqueue(() => StartCoroutine(action));
        }
    }

    public void Enqueue(Action action) => Enqueue(Run(action));

    IEnumerator Run(Action action)
    {
        action();
        yield return null;
    }
}
