// Stand-in for Yahoo.Yui.Compressor.JavaScriptCompressor (YUI Compressor for .NET), written from part 009's callers;
// the minifying is NUglify's.
using EcmaScript.NET;
using NUglify;
using NUglify.JavaScript;

namespace Yahoo.Yui.Compressor
{
    /// <summary>
    /// Minifies scripts. Local names are renamed only with ObfuscateJavascript, code is reordered and
    /// trimmed only without DisableOptimizations, and eval is left alone with IgnoreEval. Errors go to
    /// ErrorReporter; the exception its RuntimeError gives for the first one is thrown.
    /// </summary>
    public class JavaScriptCompressor
    {
        public JavaScriptCompressor()
        {
            ObfuscateJavascript = true;
        }

        public CompressionType CompressionType { get; set; }

        public bool DisableOptimizations { get; set; }

        public bool ObfuscateJavascript { get; set; }

        public bool IgnoreEval { get; set; }

        public LoggingType LoggingType { get; set; }

        public ErrorReporter ErrorReporter { get; set; }

        public string Compress(string source)
        {
            if (CompressionType == CompressionType.None || string.IsNullOrEmpty(source))
                return source;

            var settings = new CodeSettings
            {
                LocalRenaming = ObfuscateJavascript ? LocalRenaming.CrunchAll : LocalRenaming.KeepAll,
                EvalTreatment = IgnoreEval ? EvalTreatment.Ignore : EvalTreatment.MakeImmediateSafe,
                ReorderScopeDeclarations = !DisableOptimizations,
                RemoveUnneededCode = !DisableOptimizations,
                CollapseToLiteral = !DisableOptimizations
            };
            var result = Uglify.Js(source, settings);

            EcmaScriptRuntimeException failure = null;
            foreach (var error in result.Errors)
            {
                if (ErrorReporter == null)
                    continue;
                if (!error.IsError)
                {
                    ErrorReporter.Warning(error.Message, error.File, error.StartLine, null, error.StartColumn);
                    continue;
                }
                ErrorReporter.Error(error.Message, error.File, error.StartLine, null, error.StartColumn);
                if (failure == null)
                    failure = ErrorReporter.RuntimeError(error.Message, error.File, error.StartLine, null, error.StartColumn);
            }
            if (failure != null)
                throw failure;
            return result.Code;
        }
    }
}
