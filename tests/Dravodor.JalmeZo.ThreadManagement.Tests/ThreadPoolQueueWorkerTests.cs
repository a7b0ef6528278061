using System;
using System.Collections.Generic;
using System.Threading;
using Dravodor.JalmeZo.ThreadManagement;
using Xunit;

public class ThreadPoolQueueWorkerTests
{
    [Fact]
    public void RunsQueuedWorkInOrderAndReportsTheRunningItem()
    {
        var worker = new ThreadPoolQueueWorker();
        var done = new List<string>();
        var reports = new List<string>();
        var finished = new ManualResetEvent(false);
        foreach (var item in new[] { "first", "second", "third" })
        {
            string name = item;
            Assert.True(worker.EnqueueAction(() =>
            {
                lock (done) done.Add(name);
                reports.Add(ThreadMonitor.GetThreadInfo(Thread.CurrentThread.ManagedThreadId));
                if (name == "third") finished.Set();
            }, "Queue worker test"));
        }
        Assert.True(finished.WaitOne(10000));

        Assert.Equal(new[] { "first", "second", "third" }, done);
        Assert.All(reports, r => Assert.Contains("Name: Queue worker test", r));
    }

    [Fact]
    public void AQueueAtItsMaximumLengthRefusesAnotherAction()
    {
        var worker = new ThreadPoolQueueWorker(1);
        var running = new ManualResetEvent(false);
        var release = new ManualResetEvent(false);
        Assert.True(worker.EnqueueAction(() => { running.Set(); release.WaitOne(10000); }, "Queue length test"));
        Assert.True(running.WaitOne(10000));

        Assert.True(worker.EnqueueAction(() => { }, "Queue length test"));
        Assert.False(worker.EnqueueAction(() => { }, "Queue length test"));
        release.Set();
    }

    [Fact]
    public void WorkAddedToAnInvokerWithoutCulturesRuns()
    {
        var invoker = new DefferedInvoker("Invoker without cultures", null, null);
        var ran = new ManualResetEvent(false);
        invoker.AddWork(() => ran.Set());
        Assert.True(ran.WaitOne(10000));
        invoker.Shutdown();
    }

    [Fact]
    public void AnUnnamedTimerCallbackRegistersAndRuns()
    {
        bool ran = false;
        Exception error = null;
        var thread = new Thread(() =>
        {
            try { new TimerCallbackMonitor(state => ran = true, null).TimerCallback(null); }
            catch (Exception ex) { error = ex; }
        });
        thread.Start();
        thread.Join();

        Assert.Null(error);
        Assert.True(ran);
    }
}
