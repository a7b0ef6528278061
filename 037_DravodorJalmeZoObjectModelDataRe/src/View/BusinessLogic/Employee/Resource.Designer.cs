namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee
{
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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

        internal static string AttributeProtectedRightsText {
            get {
                return ResourceManager.GetString("AttributeProtectedRightsText", resourceCulture);
            }
        }

        internal static string CreateText {
            get {
                return ResourceManager.GetString("CreateText", resourceCulture);
            }
        }

        internal static string DeleteFormCaption {
            get {
                return ResourceManager.GetString("DeleteFormCaption", resourceCulture);
            }
        }

        internal static string DeleteQuestionText {
            get {
                return ResourceManager.GetString("DeleteQuestionText", resourceCulture);
            }
        }

        internal static string DeleteText {
            get {
                return ResourceManager.GetString("DeleteText", resourceCulture);
            }
        }

        internal static string FieldCannotBeEmptyText {
            get {
                return ResourceManager.GetString("FieldCannotBeEmptyText", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap image_add {
            get {
                object obj = ResourceManager.GetObject("image_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap image_delete {
            get {
                object obj = ResourceManager.GetObject("image_delete", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap image_edit {
            get {
                object obj = ResourceManager.GetObject("image_edit", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string OpenText {
            get {
                return ResourceManager.GetString("OpenText", resourceCulture);
            }
        }

        internal static string PlanOfDistributionDelegationFormText {
            get {
                return ResourceManager.GetString("PlanOfDistributionDelegationFormText", resourceCulture);
            }
        }

        internal static string TaskOfCancelingDelegationText {
            get {
                return ResourceManager.GetString("TaskOfCancelingDelegationText", resourceCulture);
            }
        }

        internal static string TaskOfProvisionDelegationText {
            get {
                return ResourceManager.GetString("TaskOfProvisionDelegationText", resourceCulture);
            }
        }

        internal static string ValueMustBeGreaterCurrentDateText {
            get {
                return ResourceManager.GetString("ValueMustBeGreaterCurrentDateText", resourceCulture);
            }
        }

        internal static string ValueMustBeGreaterValueSpecifiedFieldFromDateText {
            get {
                return ResourceManager.GetString("ValueMustBeGreaterValueSpecifiedFieldFromDateText", resourceCulture);
            }
        }
    }
}
