namespace Dravodor.JalmeZo.Cryptography.OBTELIX
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Cryptography.OBTELIX.Resources", typeof(Resources).Assembly);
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

        /// <summary>
        ///   Looks up a localized string similar to Для подписанной информации не возможно получить цифровую подпись, поскольку не вычислена хеш-сумма.
        /// </summary>
        internal static string SignatureErrorDueToHash {
            get {
                return ResourceManager.GetString("SignatureErrorDueToHash", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Не удалось получить цифровую подпись OBTELIX.
        /// </summary>
        internal static string SignatureError {
            get {
                return ResourceManager.GetString("SignatureError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Криптографический провайдер OBTELIX не проверяет подписи.
        /// </summary>
        internal static string VerificationNotSupported {
            get {
                return ResourceManager.GetString("VerificationNotSupported", resourceCulture);
            }
        }
    }
}
