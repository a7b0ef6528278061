using System.Collections.Generic;
using System.Threading;
using Dravodor.TemplateLibrary.Queue;
using Xunit;

public class QueueTests
{
    class Record : BaseQueueRecord
    {
        public string Data;
    }

    class Handler : IQueueObjectProcessor, IProcessingErrorNotify, IQueueReloader
    {
        public readonly List<string> Done = new List<string>();
        public readonly ManualResetEvent TwoDone = new ManualResetEvent(false);
        public bool ReloadRequired { get { return false; } }
        public IQueueObject[] Load() { return null; }

        public void ProcessObject(IQueueObject objectToProcess)
        {
            lock (Done) Done.Add(((Record)objectToProcess).Data);
        }

        public void RemovedFromQueueOnSuccess(IQueueObject queueObject)
        {
            lock (Done) if (Done.Count == 2) TwoDone.Set();
        }

        public void RemovedFromQueueOnError(IQueueObject queueObject)
        {
        }
    }

    [Fact]
    public void TimerDrivenQueueProcessesItsRecords()
    {
        var handler = new Handler();
        using (var queue = new Queue(handler, handler, handler, new DateSupplier(), null, 10, 23, 3))
        using (new QueueTimer(queue, 1, 0, null))
        {
            queue.AddToQueue(new Record { Data = "first" });
            queue.AddToQueue(new Record { Data = "second" });

            Assert.True(handler.TwoDone.WaitOne(10000));
            Assert.Equal(new[] { "first", "second" }, handler.Done);
            Assert.Empty(queue.GetObjects());
        }
    }
}
