/*
 * Pairs an update strategy with a version string.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.WebSites
{
	[Serializable()]
	public class WebSiteUpdateConfiguration
	{
		public UpdateMethodType UpdateMethod { get; set; }
		public string Version { get; set; }

		public Version GetVersion()
		{
			Version result;
			// Null, "1" or "1.x" fails to parse, so the method returns null instead of throwing.
			if(System.Version.TryParse(Version, out result))
			{
				return result;
			}
			return null;
		}
	}
}
