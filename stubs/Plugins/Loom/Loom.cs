// Stand-in for Loom (the threading helper): runs work on thread-pool threads and hands actions back to the main thread's frame loop.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class Loom : MonoBehaviour
{
    /// <summary>At most this many RunAsync works run at once.</summary>
    public static int maxThreads = 8;

    static int numThreads;

    static readonly List<Action> actions = new List<Action>();

    /// <summary>Runs the work on a thread-pool thread; waits while maxThreads works are running.</summary>
    public static void RunAsync(Action a)
    {
        while (numThreads >= maxThreads)
        {
            Thread.Sleep(1);
        }
        Interlocked.Increment(ref numThreads);
        ThreadPool.QueueUserWorkItem(RunAction, a);
    }

    static void RunAction(object action)
    {
        try
        {
            ((Action)action)();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        finally
        {
            Interlocked.Decrement(ref numThreads);
        }
    }

    /// <summary>Queues an action to run in Loom's next Update, on the main thread.</summary>
    public static void QueueOnMainThread(Action action)
    {
        lock (actions)
        {
            actions.Add(action);
        }
    }

    List<Action> currentActions = new List<Action>();

    void Update()
    {
        lock (actions)
        {
            currentActions.Clear();
            currentActions.AddRange(actions);
            actions.Clear();
        }
        foreach (Action a in currentActions)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
