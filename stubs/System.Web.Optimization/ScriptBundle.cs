// Stand-in for System.Web.Optimization.ScriptBundle (ASP.NET Web Optimization), written from part 009's callers.
namespace System.Web.Optimization
{
    /// <summary>A bundle of scripts.</summary>
    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath)
        {
        }
    }
}
