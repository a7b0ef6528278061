#pragma warning disable 1591

namespace Dravodor.JalmeZo.ApplicationServer.Connection.Properties
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    internal class LocalizableResources
    {
        
        /// <summary>
        /// No lock guards the lazy creation, so threads racing on first access may each build a
        /// manager; the last assignment is kept.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizableResources()
        {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    // The base name must match the embedded resource's manifest name; if the
                    // namespace or resource file is renamed, lookups throw
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.Connection.Properties.LocalizableResources", typeof(LocalizableResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            // Static, so a value set here changes the culture of every later lookup in the
            // process.
            set
            {
                resourceCulture = value;
            }
        }
        
        internal static string AccessDenied
        {
            get
            {
                // Returns null when the key is absent from the neutral and any fallback resources,
                // so the key text must match the resource entry exactly.
                return ResourceManager.GetString("AccessDenied", resourceCulture);
            }
        }
        
        internal static string AccountDisabled
        {
            get
            {
                return ResourceManager.GetString("AccountDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        /// A new ResourceManager has IgnoreCase false, so keys are matched case-sensitively.
        /// </summary>
        internal static string AuthenticationAlgorithmNotSpecified
        {
            get
            {
                return ResourceManager.GetString("AuthenticationAlgorithmNotSpecified", resourceCulture);
            }
        }
        
        internal static string HashedPasswordValueOutOfRange
        {
            get
            {
                return ResourceManager.GetString("HashedPasswordValueOutOfRange", resourceCulture);
            }
        }
        
        internal static string InvalidConnectionParameters
        {
            get
            {
                return ResourceManager.GetString("InvalidConnectionParameters", resourceCulture);
            }
        }

        /// <summary>
        /// Like every property here, this reads through ResourceManager, so the first call of any
        /// of them creates the manager.
        /// </summary>
        internal static string ServerUnavailable
        {
            get
            {
                return ResourceManager.GetString("ServerUnavailable", resourceCulture);
            }
        }

        internal static string URLNotSpecified
        {
            get
            {
                return ResourceManager.GetString("URLNotSpecified", resourceCulture);
            }
        }
        
        internal static string UserLoginNotSpecified
        {
            get
            {
                return ResourceManager.GetString("UserLoginNotSpecified", resourceCulture);
            }
        }
        
        internal static string UserPasswordNotSpecified
        {
            get
            {
                return ResourceManager.GetString("UserPasswordNotSpecified", resourceCulture);
            }
        }
    }
}
