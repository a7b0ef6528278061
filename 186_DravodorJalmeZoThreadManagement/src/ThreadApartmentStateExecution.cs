/*
 * Runs a delegate under a requested COM apartment state and returns its result. If the calling
 * thread already has that state, the delegate runs inline. Otherwise a new MonitoredThread that
 * copies the caller's cultures, background flag and priority runs it while the caller blocks in
 * Join. An exception it threw is rethrown on the caller.
 */
using System;
using System.Threading;

namespace Dravodor.JalmeZo.ThreadManagement
{
  public static class ThreadApartmentStateExecution
  {
    public delegate T Executee<T>();

    public static T Execute<T>(ApartmentState desiredApartmentState, Executee<T> executee)
    {
      var current = Thread.CurrentThread;
      if (current.GetApartmentState() == desiredApartmentState)
      {
        return executee();
      }


      T result = default(T);
      Exception exception = null;

      var thread = new MonitoredThread(
        () =>
        {
          try
          {
            result = executee();
          }
          catch (Exception ex)
          {
            exception = ex;
          }
        },
        "TemplateLibrary -> ThreadApartmentStateExecution")
      {
        CurrentCulture = current.CurrentCulture,
        CurrentUICulture = current.CurrentUICulture
      };

      thread.SetApartmentState(desiredApartmentState);
      thread.IsBackground = current.IsBackground;
      thread.Priority = current.Priority;
      thread.Start();
      thread.Join();
      if (exception != null)
        throw exception;

      return result;
    }
  }
}
