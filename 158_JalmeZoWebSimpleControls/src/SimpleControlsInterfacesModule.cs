/*
 * Describes this controls module to BaseModule with a fixed title and version 1.0.0.0.
 */
using JalmeZo.Web.Modules;
using System;

namespace JalmeZo.Web.SimpleControls
{
    public class SimpleControlsInterfacesModule : BaseModule
    {
        public override string Title {
            get { return "SimpleControlsInterfacesModule"; }
        }

        public override Version Version
        {
            // A new Version instance is created on every read.
            get { return new Version(1, 0, 0, 0); }
        }
    }
}
