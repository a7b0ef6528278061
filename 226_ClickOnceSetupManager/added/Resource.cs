// Written for this build: the part's string resource class (Resource) was missing; its strings are
// worked out from the messages SetupForm shows with them.
using System;

namespace ClickOnceSetupManager
{
    internal static class Resource
    {
        internal static String FileNotFoundPattern { get { return "File \"{0}\" not found."; } }
        internal static String FileNotFoundCaption { get { return "File not found"; } }
        internal static String NeedFill { get { return "This field must be filled in."; } }
        internal static String NetworkPrefix { get { return "The address must start with \"file://\", \"http://\" or \"https://\"."; } }
        internal static String MustEndWith { get { return "The address must end with \"{0}\"."; } }
        internal static String Success { get { return "The manifest has been updated and signed."; } }
        internal static String ErrorOccured { get { return "An error occurred while signing the manifest."; } }
    }
}
