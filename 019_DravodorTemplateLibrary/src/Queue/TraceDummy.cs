namespace Dravodor.TemplateLibrary.Queue
{
    /// <summary>
    /// An ITrace that writes nothing, used where the caller passes no trace.
    /// </summary>
    public class TraceDummy : ITrace
    {
        public void Verbose(string message)
        {
        }

        public void Verbose(string message, params object[] args)
        {
        }

        public void Error(string message)
        {
        }

        public void Error(string message, params object[] args)
        {
        }
    }
}
