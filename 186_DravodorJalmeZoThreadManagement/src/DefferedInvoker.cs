/*
 * Runs submitted delegates one after another on a queue worker, under a fixed name and optionally
 * fixed cultures. AddWork wraps each delegate so the stored cultures are applied on the worker
 * thread and any exception it throws goes to ErrorTraceSource instead of escaping. Shutdown, also
 * reached through Dispose, detaches the worker so later AddWork calls throw
 * ObjectDisposedException, then waits for the queue to drain.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

namespace Dravodor.JalmeZo.ThreadManagement
{
  public class DefferedInvoker : IDisposable
  {
    public delegate void MethodToInvoke();

    TraceSource _ErrorTraceSource;
    volatile object _ErrorTraceSourceSync = new object();
    public TraceSource ErrorTraceSource
    {
      get
      {
        this._CheckDisposed();
        lock (this._ErrorTraceSourceSync)
        {
          return this._ErrorTraceSource;
        }
      }

      set
      {
        this._CheckDisposed();
        lock (this._ErrorTraceSourceSync)
        {
          this._ErrorTraceSource = value;
        }
      }
    }

    
    ThreadPoolQueueWorker _ThreadPoolQueueWorker = new ThreadPoolQueueWorker();
    CultureInfo _CurrentCulture;
    CultureInfo _CurrentUICulture;
    string _Name;

    
    /// <summary>
    /// A null worker marks the disposed state, which Shutdown sets; the name in the message tells
    /// instances apart.
    /// </summary>
    void _CheckDisposed()
    {
      if (this._ThreadPoolQueueWorker == null)
        throw new ObjectDisposedException(string.Format("{0} : {1}", this.GetType().FullName, this._Name));
    }


    /// <summary>
    /// A null culture leaves the worker thread's own setting untouched; a null or empty name
    /// throws.
    /// </summary>
    public DefferedInvoker(string name, CultureInfo cultureInfo, CultureInfo cultureUIInfo)
    {
      if (string.IsNullOrEmpty(name))
        throw new ArgumentNullException("name");

      this._Name = name;
      this._CurrentCulture = cultureInfo;
      this._CurrentUICulture = cultureUIInfo;
    }

    /// <summary>
    /// Captures the cultures of the thread running the constructor, not of the thread that later
    /// calls AddWork.
    /// </summary>
    public DefferedInvoker(string name)
      : this(name, Thread.CurrentThread.CurrentCulture, Thread.CurrentThread.CurrentUICulture)
    { }

    public void AddWork(MethodToInvoke work)
    {
      ThreadPoolQueueWorker threadPoolQueueWorker = null;
      lock (this)
      {
        // The worker is copied under the same lock Shutdown uses, so this call keeps a usable
        // reference even if Shutdown clears the field right after.
        threadPoolQueueWorker = this._ThreadPoolQueueWorker;
        this._CheckDisposed();
      }
      threadPoolQueueWorker.EnqueueAction(
        () =>
        {
          try
          {
            if (this._CurrentCulture != null)
              Thread.CurrentThread.CurrentCulture = this._CurrentCulture;
            if (this._CurrentUICulture != null)
              Thread.CurrentThread.CurrentUICulture = this._CurrentUICulture;
            work();
          }
          catch (Exception ex)
          {
            TraceSource eventSource;
            lock (this._ErrorTraceSourceSync)
              eventSource = this._ErrorTraceSource;
            // Without a trace source the exception is dropped silently.
            if (eventSource != null)
              eventSource.TraceInformation(ex.ToString());
          }
        },
        this._Name);
    }

    public void Dispose()
    {
      this.Shutdown();
    }


    public void Shutdown()
    {
      ThreadPoolQueueWorker threadPoolQueueWorker = null;
      lock (this)
      {
        threadPoolQueueWorker = this._ThreadPoolQueueWorker;
        this._ThreadPoolQueueWorker = null;
      }
      if (threadPoolQueueWorker != null)
      {
        // Polls every 100 ms while the worker is still draining and gives up after about 30
        // seconds; queued work is not cancelled and keeps running after a timeout.
        Stopwatch watch = Stopwatch.StartNew();
        while (threadPoolQueueWorker.ActionQueueThreadIsRunning)
        {
          Thread.Sleep(1000 / 10);
          if (watch.Elapsed.Seconds >= 30)
            break;
        }
      }
    }
  }
}
