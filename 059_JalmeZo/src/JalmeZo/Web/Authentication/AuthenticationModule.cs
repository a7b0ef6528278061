using System;
using JalmeZo.Web.Modules;

namespace JalmeZo.Web.Authentication
{
    /// <summary>
    /// The sign-in module (added: the plug-in manager loads only assemblies with a module type, no part held one here).
    /// </summary>
    public class AuthenticationModule : BaseModule
    {
        public override string Title
        {
            get { return "Authentication"; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }
    }
}
