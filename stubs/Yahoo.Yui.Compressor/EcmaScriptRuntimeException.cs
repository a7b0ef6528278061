// Stand-in for EcmaScript.NET.EcmaScriptRuntimeException (the EcmaScript.NET parser the YUI Compressor for .NET
// reports through), written from part 009's callers.
using System;

namespace EcmaScript.NET
{
    /// <summary>A script that could not be compressed.</summary>
    public class EcmaScriptRuntimeException : Exception
    {
        public EcmaScriptRuntimeException(string message) : base(message)
        {
        }
    }
}
