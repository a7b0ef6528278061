using System;

namespace Dravodor.TemplateLibrary.Queue
{
    /// <summary>
    /// The timer that drives a queue; disposing it stops further runs.
    /// </summary>
    public interface IQueueTimer : IDisposable
    {
    }
}
