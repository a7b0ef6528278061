/*
 * Trace source named "Categories.Deployer", shared through Instance; subclasses use the protected
 * constructor to extend the name as "Categories.Deployer.name".
 */
using ND = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Deployer
{
    internal class TraceSource : ND.TraceSource
    {
        private const string _Prefix = "Categories.Deployer";

        public static readonly TraceSource Instance = new TraceSource();

        private TraceSource()
            : base(_Prefix)
        {

        }

        protected TraceSource(string name)
            : base(_Prefix + "." + name)
        {
        }
    }
}
