using log4net;

namespace JalmeZo.Web.Logs
{
    /// <summary>
    /// The web client's diagnostic log (notify objects and their manager write their steps here),
    /// written through log4net as configured by the host site.
    /// </summary>
    public static class Logger
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(Logger));

        public static void Debug(string message)
        {
            _Log.Debug(message);
        }
    }
}
