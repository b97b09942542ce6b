// Stand-in for Loom (the threading helper): runs work on thread-pool threads.
using System;
using System.Threading;
using UnityEngine;

public class Loom : MonoBehaviour
{
    /// <summary>At most this many RunAsync works run at once.</summary>
    public static int maxThreads = 8;

    static int numThreads;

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
}
