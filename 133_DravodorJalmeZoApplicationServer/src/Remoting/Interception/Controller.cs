/*
 * Process-wide registry of interceptors keyed by string, guarded by a reader-writer lock.
 * AddInterceptor stores an interceptor and puts its key into the current logical call context
 * under InterceptorKey. Interception.ChannelSink reads that slot from incoming messages to choose
 * the interceptor. RemoveInterceptor deletes the entry and clears the slot.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Threading;


namespace Dravodor.JalmeZo.ApplicationServer.Remoting.Interception
{
  static class Controller
  {
    /// <summary>
    /// A new GUID is generated each time the type initializes, so the slot name differs between app
    /// domains and between runs.
    /// </summary>
    internal readonly static string InterceptorKey = "FDIR-" + Guid.NewGuid().ToString();
    static Dictionary<string, IInterceptor> _Interceptors = new Dictionary<string, IInterceptor>();
    static ReaderWriterLock _InterceptorsReaderWriterLock = new ReaderWriterLock();

    public static void AddInterceptor(string key, IInterceptor interceptor)
    {
      if (key == null)
        throw new ArgumentNullException("key");
      if (interceptor == null)
        throw new ArgumentNullException("interceptor");
      // A timeout of -1 waits indefinitely for the lock.
      _InterceptorsReaderWriterLock.AcquireWriterLock(-1);
      try
      {
        // A duplicate key makes Add throw, and the call context is then left unchanged.
        _Interceptors.Add(key, interceptor);
      }
      finally
      {
        _InterceptorsReaderWriterLock.ReleaseWriterLock();
      }
      CallContext.LogicalSetData(InterceptorKey, key);
    }

    public static bool RemoveInterceptor(string key)
    {
      if (key == null)
        throw new ArgumentNullException("key");
      bool result = false;
      _InterceptorsReaderWriterLock.AcquireWriterLock(-1);
      try
      {
        result = _Interceptors.Remove(key);
      }
      finally
      {
        _InterceptorsReaderWriterLock.ReleaseWriterLock();
      }
      if (result)
        CallContext.LogicalSetData(InterceptorKey, null);
      return result;
    }

    public static IInterceptor GetInterceptor(string key)
    {
      // A null key returns null without taking the lock, so the parameterless overload returns
      // null when the call context carries no key.
      if (key == null)
        return null;
      _InterceptorsReaderWriterLock.AcquireReaderLock(-1);
      try
      {
        IInterceptor interceptor;
        _Interceptors.TryGetValue(key, out interceptor);
        return interceptor;
      }
      finally
      {
        _InterceptorsReaderWriterLock.ReleaseReaderLock();
      }
    }

    public static IInterceptor GetInterceptor()
    {
      return GetInterceptor(CallContext.LogicalGetData(InterceptorKey) as string);
    }
  }
}
