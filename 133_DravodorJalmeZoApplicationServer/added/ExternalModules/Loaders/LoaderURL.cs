using System;
using System.Collections.Generic;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules.Loaders
{
	/// <summary>
	/// A module URL of the form "scheme:path?name=value&amp;name=value": the scheme names the
	/// loader, the path is a file below the server's modules folder (or a full path), and
	/// each parameter name may appear once. The product's own connection strings (003's
	/// Utilities.ExternalModules.Helper, 037's module page) write "fdeem://path" for the embedded
	/// loader and "fdlem://path?url=..." for the local one.
	/// </summary>
	internal sealed class LoaderURL
	{
		public readonly string Path;
		public readonly Dictionary<string, string> Parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		static readonly Dictionary<string, string> _ProductPrefixes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ EmbeddedLoader.Scheme, Utilities.ExternalModules.Helper.FDEEMPrefix },
			{ LocalLoader.Scheme, Utilities.ExternalModules.Helper.FDLEMPrefix }
		};

		/// <summary>
		/// The server's modules folder: EM beside its assemblies, where the host probes and 090's
		/// ExternalModuleHelper looks for the modules' autoconfig.xml.
		/// </summary>
		public static string ModulesFolder
		{
			get { return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EM"); }
		}

		private LoaderURL(string path)
		{
			Path = path;
		}

		/// <summary>
		/// True when the URL starts with the scheme and its colon (case ignored).
		/// </summary>
		public static bool HasScheme(string url, string scheme)
		{
			return url != null && (url.StartsWith(scheme + ":", StringComparison.OrdinalIgnoreCase) || _ProductPrefix(url, scheme) != null);
		}

		static string _ProductPrefix(string url, string scheme)
		{
			string prefix;
			return _ProductPrefixes.TryGetValue(scheme, out prefix) && url.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? prefix : null;
		}

		public static LoaderURL Parse(string url, string scheme)
		{
			if (!HasScheme(url, scheme))
				throw new ArgumentException(string.Format(Resource.URLInvalid, url), "url");
			string rest = url.Substring((_ProductPrefix(url, scheme) ?? scheme + ":").Length);
			int query = rest.IndexOf('?');
			var result = new LoaderURL(query < 0 ? rest : rest.Substring(0, query));
			if (query >= 0)
			{
				foreach (string pair in rest.Substring(query + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
				{
					int equals = pair.IndexOf('=');
					if (equals <= 0)
						throw new ArgumentException(string.Format(Resource.URLParametersInvalid, url), "url");
					string name = pair.Substring(0, equals);
					if (result.Parameters.ContainsKey(name))
						throw new ArgumentException(string.Format(Resource.URLParameterNotUniq, name, url), "url");
					result.Parameters.Add(name, Uri.UnescapeDataString(pair.Substring(equals + 1)));
				}
			}
			return result;
		}

		/// <summary>
		/// The path as a full file name; a relative path is taken from the modules folder.
		/// </summary>
		public string FullPath
		{
			get
			{
				if (System.IO.Path.IsPathRooted(Path))
					return Path;
				return System.IO.Path.Combine(ModulesFolder, Path);
			}
		}
	}
}
