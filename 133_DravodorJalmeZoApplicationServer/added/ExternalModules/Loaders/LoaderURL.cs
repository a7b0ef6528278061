using System;
using System.Collections.Generic;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules.Loaders
{
	/// <summary>
	/// A module URL of the form "scheme:path?name=value&amp;name=value": the scheme names the
	/// loader, the path is a file below the server's ExternalModules folder (or a full path), and
	/// each parameter name may appear once.
	/// </summary>
	internal sealed class LoaderURL
	{
		public readonly string Path;
		public readonly Dictionary<string, string> Parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		private LoaderURL(string path)
		{
			Path = path;
		}

		/// <summary>
		/// True when the URL starts with the scheme and its colon (case ignored).
		/// </summary>
		public static bool HasScheme(string url, string scheme)
		{
			return url != null && url.StartsWith(scheme + ":", StringComparison.OrdinalIgnoreCase);
		}

		public static LoaderURL Parse(string url, string scheme)
		{
			if (!HasScheme(url, scheme))
				throw new ArgumentException(string.Format(Resource.URLInvalid, url), "url");
			string rest = url.Substring(scheme.Length + 1);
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
		/// The path as a full file name; a relative path is taken from the ExternalModules folder
		/// beside the server's assemblies.
		/// </summary>
		public string FullPath
		{
			get
			{
				if (System.IO.Path.IsPathRooted(Path))
					return Path;
				return System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExternalModules"), Path);
			}
		}
	}
}
