/*
 * Declares contracts for queued processing: a queue that accepts and returns IQueueObject items, a
 * reloader that reports whether reloading is needed and loads items, a single-object processor, a
 * notifier for removal after error or success, a clock supplier and a trace sink.
 */
using System;

namespace Dravodor.TemplateLibrary.Queue {

    public interface IQueueReloader {
        bool ReloadRequired { get; }
        IQueueObject[] Load();
    }

    public interface IQueue : IDisposable {
        void AddToQueue(IQueueObject objectToAdd);
        IQueueObject[] GetObjects();
    }

    public interface IQueueProcessing {
        void ProcessQueue();
    }

    public interface IProcessingErrorNotify {
        void RemovedFromQueueOnError(IQueueObject queueObject);
        void RemovedFromQueueOnSuccess(IQueueObject queueObject);
    }

    public interface IDateSupplier {
        DateTime Now { get; }
    }

    /// <summary>
    /// Each queued object carries its last attempt time, attempt count, error message and a State
    /// value.
    /// </summary>
    public interface IQueueObject {
        DateTime LastAttemptProcessingTime { get; set; }
        int AttemptCount { get; set; }
        string ErrorMessage { get; set; }
        State ProcessingState { get; set; }
    }

    public interface IQueueObjectProcessor {
        void ProcessObject(IQueueObject objectToProcess);
    }

    /// <summary>
    /// Unspecified is first, so it is the default value of State.
    /// </summary>
    public enum State {
        Unspecified,
        Processing,
        Failed,
        Success
    }


    public interface ITrace
    {
        void Verbose(string message);
        void Verbose(string message, params object[] args);
        void Error(string message);
        void Error(string message, params object[] args);
    }
}
