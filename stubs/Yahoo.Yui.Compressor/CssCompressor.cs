// Stand-in for Yahoo.Yui.Compressor.CssCompressor (YUI Compressor for .NET), written from part 009's callers;
// the minifying is NUglify's.
using NUglify;

namespace Yahoo.Yui.Compressor
{
    /// <summary>Minifies style sheets.</summary>
    public class CssCompressor
    {
        public string Compress(string source)
        {
            if (string.IsNullOrEmpty(source))
                return source;
            return Uglify.Css(source).Code;
        }
    }
}
