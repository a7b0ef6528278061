/*
 * Records in the non-logical CallContext whether the current thread is handling a remoting
 * request. The token is a private object instance, so only this class can store a value that reads
 * as marked. IsCurrentMethodMarked adds a stack walk: it returns true only when the flag is set
 * and the chosen caller frame belongs to a System.Runtime.Remoting namespace.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.Remoting.Marker
{
  static class Context
  {
    public const string Key = "2C950C19-D3AA-4878-9065-2FD3F503A001";

    static readonly object _Marker = new object();

    public static bool Marked
    {
      get 
      { 
        // Uses a reference comparison with the private token; any other value stored under Key
        // reads as unmarked.
        return CallContext.GetData(Key) == _Marker; 
      }
      set 
      {
        if (value)
          CallContext.SetData(Key, _Marker);
        else
          CallContext.FreeNamedDataSlot(Key);
      }
    }

    public static void EnsureNotMarked()
    {
      if (Marked)
        throw new InvalidOperationException();
    }

    public static bool CurrentMethodMarked
    {
      // NoInlining keeps this getter as a real stack frame, so the frame offsets count correctly.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return Context.IsCurrentMethodMarked(1); }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void EnsureCurrentMethodNotMarked()
    {
      if (Context.IsCurrentMethodMarked(1))
        throw new InvalidOperationException();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsCurrentMethodMarked(int stackTraceOffset)
    {
      if (!Marked)
        return false;
      StackTrace stackTrace = new StackTrace();
      // Frame 0 is this method and frame 1 is its caller. When called through CurrentMethodMarked
      // with offset 1, frame 1 is the getter and frame 2 is the method that read the property.
      // Frame 3, the one examined, is whoever called that method.
      int targetFrameIndex = 2 + stackTraceOffset;
      if (targetFrameIndex < 0 || targetFrameIndex >= stackTrace.FrameCount)
        throw new InvalidOperationException("Target Stack Frame index is out of range.");
      StackFrame stackFrame = stackTrace.GetFrame(targetFrameIndex);
      try
      {
        // A frame without a method, declaring type or namespace throws here, and the catch below
        // turns that into false.
        return stackFrame.GetMethod().DeclaringType.Namespace.StartsWith("System.Runtime.Remoting");
      }
      catch (System.Threading.ThreadAbortException)
      {
        throw;
      }
      catch
      {
        return false;
      }
    }
  }
}
