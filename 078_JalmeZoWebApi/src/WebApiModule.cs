using System;

using JalmeZo.Web.Modules;

namespace JalmeZo.WebApi
{
    /// <summary>
    /// JalmeZo webapi module
    /// </summary>
    public class WebApiModule : BaseModule, IApiControllerSupport
    {
        /// <summary>
        /// Title module
        /// </summary>
        public override string Title { get { return "WebApi"; } }

        /// <summary>
        /// Version module
        /// </summary>
        public override Version Version { get { return new Version(1, 0, 0, 0); } }
    }
}
