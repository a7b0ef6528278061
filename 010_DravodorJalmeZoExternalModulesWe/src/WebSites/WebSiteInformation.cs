/*
 * Serializable description of one hosted web site: name, port, physical path and virtual path.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.WebSites
{
	[Serializable()]
	public class WebSiteInformation
	{
		public string Name { get; set; }
		public int Port { get; set; }
		public string Path { get; set; }
		public string VirtualPath { get; set; }

		public override string ToString()
		{
			if (string.IsNullOrEmpty(Name))
			{
				return base.ToString();
			}
			// Example: Name Shop and a null VirtualPath give "Shop ()".
			return string.Format("{0} ({1})", Name, VirtualPath ?? string.Empty);
		}
	}
}
