// Stand-in for EcmaScript.NET.ErrorReporter (the EcmaScript.NET parser the YUI Compressor for .NET reports through),
// written from part 009's callers.
namespace EcmaScript.NET
{
    /// <summary>Receives the warnings and errors found in a script; RuntimeError gives the exception to throw.</summary>
    public interface ErrorReporter
    {
        void Warning(string message, string sourceName, int line, string lineSource, int lineOffset);

        void Error(string message, string sourceName, int line, string lineSource, int lineOffset);

        EcmaScriptRuntimeException RuntimeError(string message, string sourceName, int line, string lineSource, int lineOffset);
    }
}
