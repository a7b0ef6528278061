namespace Dravodor.JalmeZo.Cryptography.Microsoft
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Cryptography.Microsoft.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string HashAlgorithmIsNotSupported {
            get {
                return ResourceManager.GetString("HashAlgorithmIsNotSupported", resourceCulture);
            }
        }

        internal static string InvalidCertificateSelected {
            get {
                return ResourceManager.GetString("InvalidCertificateSelected", resourceCulture);
            }
        }

        internal static string NoSertificateSet {
            get {
                return ResourceManager.GetString("NoSertificateSet", resourceCulture);
            }
        }

        internal static string NotMicrosoftSignature {
            get {
                return ResourceManager.GetString("NotMicrosoftSignature", resourceCulture);
            }
        }

        internal static string ProviderIsNotConfigured {
            get {
                return ResourceManager.GetString("ProviderIsNotConfigured", resourceCulture);
            }
        }

        internal static string SignatureErrorDueToCert {
            get {
                return ResourceManager.GetString("SignatureErrorDueToCert", resourceCulture);
            }
        }

        internal static string SignatureErrorDueToHash {
            get {
                return ResourceManager.GetString("SignatureErrorDueToHash", resourceCulture);
            }
        }
    }
}
