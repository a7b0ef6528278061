/*
 * Accepts a function name, its work time and log lines.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.Client.Performance
{
    internal interface IFunctionLogger
    {
        void Log(string functionName, int workTime, List<string> logLines);
    }
}
