// Stand-in for System.Web.Optimization.IBundleTransform (ASP.NET Web Optimization), written from part 009's callers.
namespace System.Web.Optimization
{
    /// <summary>Turns a bundle's files into (or changes) its response content.</summary>
    public interface IBundleTransform
    {
        void Process(BundleContext context, BundleResponse response);
    }
}
