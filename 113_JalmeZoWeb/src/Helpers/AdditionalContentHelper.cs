/*
 * Builds an app-relative URL by prefixing the path, so "a.png" becomes "/Content/Temp/a.png".
 */
namespace JalmeZo.Web.Helpers
{
	using System.Linq;

	public class AdditionalContentHelper
	{
		public static string GetAdditionalContentURL(string resourcePath)
		{
			return string.Concat(@"/Content/Temp/", resourcePath);
		}
	}
}
