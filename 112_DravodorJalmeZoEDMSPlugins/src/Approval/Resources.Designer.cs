namespace Dravodor.JalmeZo.EDMS.Plugins.Approval {
    /// <summary>
    ///   Класс ресурса со строгим типом для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Plugins.Approval.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ActionNotifyPointClosedText {
            get {
                return ResourceManager.GetString("ActionNotifyPointClosedText", resourceCulture);
            }
        }
        
        internal static string ActionToExecutionText {
            get {
                return ResourceManager.GetString("ActionToExecutionText", resourceCulture);
            }
        }
        
        internal static string ApprovalAutorForm_Description {
            get {
                return ResourceManager.GetString("ApprovalAutorForm_Description", resourceCulture);
            }
        }
        
        internal static string ApprovalAutorForm_Text {
            get {
                return ResourceManager.GetString("ApprovalAutorForm_Text", resourceCulture);
            }
        }
        
        internal static string ApprovalFormName {
            get {
                return ResourceManager.GetString("ApprovalFormName", resourceCulture);
            }
        }
        
        internal static string AssistCompleteActionDescription {
            get {
                return ResourceManager.GetString("AssistCompleteActionDescription", resourceCulture);
            }
        }
        
        internal static string AssistCompleteActionText {
            get {
                return ResourceManager.GetString("AssistCompleteActionText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap document_ToExecution_16x16 {
            get {
                object obj = ResourceManager.GetObject("document_ToExecution_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap image_Approval {
            get {
                object obj = ResourceManager.GetObject("image_Approval", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImageNotify {
            get {
                object obj = ResourceManager.GetObject("ImageNotify", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string LabelCoordinateText {
            get {
                return ResourceManager.GetString("LabelCoordinateText", resourceCulture);
            }
        }
        
        internal static string OnApproval {
            get {
                return ResourceManager.GetString("OnApproval", resourceCulture);
            }
        }
    }
}
