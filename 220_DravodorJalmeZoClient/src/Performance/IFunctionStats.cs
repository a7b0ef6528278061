using System.Collections.Generic;

namespace Dravodor.JalmeZo.Client.Performance
{
    public interface IFunctionStats
    {
        /// <summary>
        /// Does some stat of current method or ...
        /// </summary>
        void DoStat(string methodName);
        /// <summary>
        /// Does a stat of current method or ...
        /// </summary>
        void DoStat(string methodName, System.Collections.Generic.List<string> logLines);
        /// <summary>
        /// Does some stat of current method or ...
        /// </summary>
        void DoStat(string methodName, System.Action action);
        /// <summary>
        /// Does a stat of current method or ...
        /// </summary>
        void DoStat(string methodName, List<string> logLines, System.Action action);

        void Report();
    }
}
