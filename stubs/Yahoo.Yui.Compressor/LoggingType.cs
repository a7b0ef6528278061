// Stand-in for Yahoo.Yui.Compressor.LoggingType (YUI Compressor for .NET), written from part 009's callers.
namespace Yahoo.Yui.Compressor
{
    /// <summary>How much the compressor logs; this stand-in logs nothing.</summary>
    public enum LoggingType
    {
        None
    }
}
