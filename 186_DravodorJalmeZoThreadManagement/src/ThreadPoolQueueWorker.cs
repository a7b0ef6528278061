/*
 * Runs enqueued actions one at a time in arrival order on a pool thread, which is started on
 * demand through MonitoredThreadPoolLocalized and finishes once the queue is empty. The running
 * flag is read and changed only under the queue lock, apart from the volatile public getter. This
 * keeps at most one drain run active.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Dravodor.JalmeZo.ThreadManagement
{
  public sealed class ThreadPoolQueueWorker
  {
    public delegate void VoidInvoker();

    volatile bool _ActionQueueThreadIsRunning;
    readonly Queue<VoidInvoker> _ActionQueue = new Queue<VoidInvoker>();

    public ThreadPoolQueueWorker()
    {
    }

    /// <summary>
    /// A maximum of zero, the default, means the queue is unbounded.
    /// </summary>
    public ThreadPoolQueueWorker( int maximumQueueLength )
    {
      this.MaximumQueueLength = maximumQueueLength;
    }

    public Boolean ActionQueueThreadIsRunning
    {
      get { return _ActionQueueThreadIsRunning; }
    }

    public int MaximumQueueLength
    {
      get;
      set;
    }

    void ClearActionQueue()
    {
      lock (_ActionQueue)
        _ActionQueue.Clear();
    }

    void _ActionQueueThread(Object state)
    {
      while (true)
      {
        VoidInvoker action;
        lock (_ActionQueue)
        {
          // The emptiness check and the flag reset share one lock, so an action enqueued
          // afterwards sees false and starts a new run instead of being stranded.
          if (_ActionQueue.Count == 0)
          {
            _ActionQueue.TrimExcess();
            _ActionQueueThreadIsRunning = false;
            break;
          }
          action = _ActionQueue.Dequeue();
        }
        try
        {
          action.Invoke();
        }
        catch (Exception ex)
        {
          Trace.WriteLine(ex.ToString());
        }
        Thread.Sleep(0);
      }
    }
    /// <returns>Return True if the enqueued action will be invoked eventually, otherwise false.</returns>
    public bool EnqueueAction(VoidInvoker action,String name)
    {
      var actionQueueThreadIsRunning = false;
      lock (_ActionQueue)
      {
        // Example: with a maximum of 2 and two actions waiting, a third call returns false without
        // enqueuing.
        if (this.MaximumQueueLength != 0 && _ActionQueue.Count >= this.MaximumQueueLength)
          return false;

        _ActionQueue.Enqueue(action);
        actionQueueThreadIsRunning = this._ActionQueueThreadIsRunning;
      }
      if (!actionQueueThreadIsRunning)
      {
        lock (_ActionQueue)
        {
          // Rechecked under the lock because another caller may have started a run between the two
          // locks.
          if (_ActionQueueThreadIsRunning)
            return true;
          _ActionQueueThreadIsRunning = true;
        }
        try
        {
          MonitoredThreadPoolLocalized.QueueUserWorkItem(_ActionQueueThread,name);
        }
        catch
        {
          // The action stays queued and runs once a later call starts a drain run.
          lock (_ActionQueue)
            _ActionQueueThreadIsRunning = false;
          throw;
        }
      }
      return true;
    }
  }
}
