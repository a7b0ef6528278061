// Stand-in for Yahoo.Yui.Compressor.CompressionType (YUI Compressor for .NET), written from part 009's callers.
namespace Yahoo.Yui.Compressor
{
    /// <summary>Standard minifies; None gives the content back as it is.</summary>
    public enum CompressionType
    {
        Standard,
        None
    }
}
