/*
 * Holds facts about one thread, captured on that thread when ProcessThreadMonitor registers it: a
 * name, start time, running stopwatch and the thread itself. IsBackground and Priority cache the
 * last value read while the thread was alive. They return that cache once the thread has stopped
 * or aborted, since the Thread properties throw ThreadStateException for a dead thread. ToString
 * writes one line per field.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace Dravodor.JalmeZo.ThreadManagement
{
  public class ProcessThreadInformation
  {
    internal ProcessThreadInformation(string name)
    {
      this._Name = name;
      // StartTime is local wall-clock time; Startwatch measures elapsed running time and is
      // stopped by ProcessThreadMonitor.UnregisterThread.
      this.StartTime = DateTime.Now;
      this.Startwatch = Stopwatch.StartNew();
      this._Thread = Thread.CurrentThread;
      // Reads both properties once so their caches hold real values even if the thread dies before
      // anyone else asks.
      Boolean bgn = this.IsBackground;
      var priority = this.Priority;
    }

    readonly Thread _Thread;
    readonly String _Name;
    bool _IsBackgroundLastState;
    ThreadPriority _PriorityLastState;

   
    public DateTime StartTime { get; private set; }

    public Stopwatch Startwatch { get; private set; }
    
    public bool IsBackground
    {
      get 
      {
        if ((this.ThreadState & (System.Threading.ThreadState.Stopped | System.Threading.ThreadState.Aborted)) != 0)
          return this._IsBackgroundLastState;
        return this._IsBackgroundLastState = this._Thread.IsBackground;
      }
    }

    public bool IsThreadPoolThread
    {
      get
      {
        return this._Thread.IsThreadPoolThread;
      } 
    }

    ThreadPriority Priority
    {
      get
      {
        if ((this.ThreadState & (System.Threading.ThreadState.Stopped | System.Threading.ThreadState.Aborted)) != 0)
          return this._PriorityLastState;

        return this._PriorityLastState = this._Thread.Priority;

      }
    }

    System.Threading.ThreadState ThreadState
    {
      get
      {
        return this._Thread.ThreadState;
      }
    }

    public string Name
    {
      get
      {
        // A null registration name falls back to the thread's own name, which may itself be null.
        return this._Name ?? this._Thread.Name;
      }
    }

    public int ThreadId
    {
      get
      {
        return this._Thread.ManagedThreadId;
      }
    }


    public  override string ToString()
    {
      var sb = new StringBuilder();
      sb.AppendLine("Id: " + this.ThreadId.ToString());
      sb.AppendLine("Name: " + this.Name);
      sb.AppendLine("StartTime: " + this.StartTime.ToString());
      sb.AppendLine("Startwatch: " + this.Startwatch.Elapsed.ToString());
      sb.AppendLine("ThreadState: " + this.ThreadState.ToString());
      sb.AppendLine("IsBackground: " + this.IsBackground.ToString());
      sb.AppendLine("IsThreadPoolThread: " + this.IsThreadPoolThread.ToString());
      sb.AppendLine("Priority: " + this.Priority.ToString());
      return sb.ToString();
    }
  }
}
