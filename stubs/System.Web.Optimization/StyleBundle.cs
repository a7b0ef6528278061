// Stand-in for System.Web.Optimization.StyleBundle (ASP.NET Web Optimization), written from part 009's callers.
namespace System.Web.Optimization
{
    /// <summary>A bundle of style sheets.</summary>
    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath)
        {
        }
    }
}
