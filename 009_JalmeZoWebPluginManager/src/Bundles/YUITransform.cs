using System.IO;
using System.Web.Optimization;
using Yahoo.Yui.Compressor;

namespace JalmeZo.Web.PluginManager.Bundles
{
	/// <summary>
	/// Сжимает файлы для бандел окружения ASP.NET с помошью Yahoo Yui Compressor.
	/// </summary>
	/// <remarks>
	/// Сжимает JavaScript и CSS используя Yahoo Yui Compressor.
	/// </remarks>
	public class YUITransform : IBundleTransform
	{
		private readonly string _contentType = string.Empty;

		/// <summary>
		/// Задает тип контента, к которому применяеться трансформация.
		/// </summary>
		/// <param name="contentType">Тип кнтента.</param>
		public YUITransform(contentType contentType)
		{
			// Any value other than css, including undefined enum values, is treated as JavaScript.
			if (contentType == contentType.css) _contentType = "text/css"; else this._contentType = "text/javascript";
		}

		/// <summary>
		/// Обрабатывает трансформацию для текущей сессии.
		/// </summary>
		/// <param name="context">Контекст.</param>
		/// <param name="bundle">Значение бандела.</param>
		public void Process(BundleContext context, BundleResponse bundle)
		{
			bundle.ContentType = this._contentType;
			string str = string.Empty;
			// Files are joined with a separator, so a script not ending in a semicolon or newline
			// does not run into the next one before compression.
			foreach (BundleFile file in bundle.Files)
			{
				using (var reader = new StreamReader(file.VirtualFile.Open()))
				{
					str += reader.ReadToEnd() + (this._contentType == "text/javascript" ? "\n;\n" : "\n");
					reader.Close();
				}
			}

			bundle.Content = this.Compress(str);
		}

		private string Compress(string content)
		{
			if (this._contentType == "text/javascript")
			{
				// Identifiers are not renamed and optimizations are off, so the code is only
				// stripped of whitespace and comments; eval handling is unchanged.
				return new JavaScriptCompressor
				{
					CompressionType = CompressionType.Standard,
					DisableOptimizations = true,
					ObfuscateJavascript = false,
					IgnoreEval = true,
					LoggingType = LoggingType.None,
					ErrorReporter = new myErrors()
				}.Compress(content);
			}
			else
			{
				return new CssCompressor().Compress(content);
			}
		}
		/// <summary>
		/// Swallows parser warnings; errors are thrown as runtime exceptions carrying their details.
		/// </summary>
		private class myErrors : EcmaScript.NET.ErrorReporter
		{
			public void Error(string message, string sourceName, int line, string lineSource, int lineOffset)
			{
				throw new EcmaScript.NET.EcmaScriptRuntimeException(string.Format("{0} ({1}, line {2}, column {3})", message, sourceName, line, lineOffset));
			}

			public EcmaScript.NET.EcmaScriptRuntimeException RuntimeError(
				string message,
				string sourceName,
				int line,
				string lineSource,
				int lineOffset)
			{
				return new EcmaScript.NET.EcmaScriptRuntimeException(string.Format("{0} ({1}, line {2}, column {3})", message, sourceName, line, lineOffset));
			}

			public void Warning(string message, string sourceName, int line, string lineSource, int lineOffset)
			{
			}
		}
	}
}
