/*
 * Wraps a System.Threading.Thread so that it is listed in ThreadMonitor from construction until
 * its start delegate returns or throws. Each constructor stores one of the two delegate kinds and
 * points the thread at the matching private entry method. That method calls the delegate and
 * removes the thread from ThreadMonitor in a finally block. The remaining members pass straight
 * through to the wrapped thread.
 */
using System;
using System.Security;
using System.Threading;
using System.Globalization;


namespace Dravodor.JalmeZo.ThreadManagement
{
  public class MonitoredThread
  {
    readonly ParameterizedThreadStart _ParameterizedThreadStart;
    readonly ThreadStart _ThreadStart;
    readonly Thread _Thread;

    
    /// <summary>
    /// Only the parameterized delegate is stored here; the other stays null and is never called,
    /// because the thread runs StartThreadParameterized.
    /// </summary>
    public MonitoredThread(ParameterizedThreadStart start, string name)
    {
      this._ParameterizedThreadStart = start;
      this._Thread = new Thread(this.StartThreadParameterized) { Name = name };
      ThreadMonitor.Add(this._Thread);
    }

    public MonitoredThread(ThreadStart start, string name)
    {
      this._ThreadStart = start;
      this._Thread = new Thread(this.StartThread) { Name = name };
      ThreadMonitor.Add(this._Thread);
    }

    public MonitoredThread(ParameterizedThreadStart start, int maxStackSize, string name)
    {
      this._ParameterizedThreadStart = start;
      this._Thread = new Thread(this.StartThreadParameterized, maxStackSize) { Name = name };
      ThreadMonitor.Add(this._Thread);
    }

    public MonitoredThread(ThreadStart start, int maxStackSize, string name)
    {
      this._ThreadStart = start;
      this._Thread = new Thread(this.StartThread, maxStackSize) { Name = name };
      ThreadMonitor.Add(this._Thread);
    }


    public string Name { get { return this._Thread.Name; } }

    public bool IsBackground
    {
      get { return this._Thread.IsBackground; } 
      set { this._Thread.IsBackground = value; }
    }

    public void Start()
    {
      this._Thread.Start();
    }

    /// <summary>
    /// Thread.Start(object) throws InvalidOperationException when the thread was built from a
    /// ThreadStart, so use this only with the ParameterizedThreadStart constructors.
    /// </summary>
    public void Start(object parameter)
    {
      this._Thread.Start(parameter);
    }

    public ThreadPriority Priority
    {
      get { return this._Thread.Priority; }
      set { this._Thread.Priority = value; }
    }

    public void Join()
    {
      this._Thread.Join();
    }

    public bool Join(int millisecondsTimeout)
    {
      return this._Thread.Join(millisecondsTimeout);
    }

    public bool Join(TimeSpan timeout)
    {
      return this._Thread.Join(timeout);
    }

    public void Abort()
    {
      this._Thread.Abort();
    }

    public void Abort(object stateInfo)
    {
      this._Thread.Abort(stateInfo);
    }

    public CultureInfo CurrentCulture
    {
      get { return this._Thread.CurrentCulture; }
      set { this._Thread.CurrentCulture = value; }
    }

    public CultureInfo CurrentUICulture
    {
      get { return this._Thread.CurrentUICulture; }
      set { this._Thread.CurrentUICulture = value; }
    }

    public void Interrupt()
    {
      this._Thread.Interrupt();
    }

    public void SetApartmentState(ApartmentState state)
    {
      this._Thread.SetApartmentState(state);
    }

    /// <summary>
    /// Exposes the wrapped thread itself, the same object registered with ThreadMonitor.
    /// </summary>
    public Thread Thread { get { return this._Thread; } }

    void StartThreadParameterized(object obj)
    {
      try
      {
        this._ParameterizedThreadStart(obj);
      }
      finally
      {
        // Runs on the monitored thread as its last step, so an exception from the delegate still
        // removes the entry before it propagates.
        ThreadMonitor.Remove(this._Thread);
      }
    }

    void StartThread()
    {
      try
      {
        this._ThreadStart();
      }
      finally
      {
        ThreadMonitor.Remove(this._Thread);
      }
    }
  }
}
