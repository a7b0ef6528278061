namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически построителем классов StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Resources", typeof(Resources).Assembly);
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
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ready to update.
        /// </summary>
        internal static string BeginUpdateRegRecToVersion {
            get {
                return ResourceManager.GetString("BeginUpdateRegRecToVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cannot find the department for user.
        /// </summary>
        internal static string CannotFindDepartmentForUser {
            get {
                return ResourceManager.GetString("CannotFindDepartmentForUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not enough rights.
        /// </summary>
        internal static string CannotTakeCategory {
            get {
                return ResourceManager.GetString("CannotTakeCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на For category &apos;{0}&apos; category schema successfully created in the database..
        /// </summary>
        internal static string DeployCategorySchema_Finish {
            get {
                return ResourceManager.GetString("DeployCategorySchema_Finish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на For category &apos;{0}&apos; category schema creation in the database...
        /// </summary>
        internal static string DeployCategorySchema_Start {
            get {
                return ResourceManager.GetString("DeployCategorySchema_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на For object &apos;{0}&apos; object schema successfully created in the database..
        /// </summary>
        internal static string DeployObjectSchema_Finish {
            get {
                return ResourceManager.GetString("DeployObjectSchema_Finish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на For object &apos;{0}&apos; object schema creation in the database...
        /// </summary>
        internal static string DeployObjectSchema_Start {
            get {
                return ResourceManager.GetString("DeployObjectSchema_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document {0} already registered and it registration information can&apos;t be changed. For change glabal administrator rights is required..
        /// </summary>
        internal static string DOC_ALREADY_REGISTERED {
            get {
                return ResourceManager.GetString("DOC_ALREADY_REGISTERED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document with OID {0} was not registered.
        /// </summary>
        internal static string DOC_NOT_REGESTERED {
            get {
                return ResourceManager.GetString("DOC_NOT_REGESTERED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document doesn&apos;t exist.
        /// </summary>
        internal static string DocIsntExist {
            get {
                return ResourceManager.GetString("DocIsntExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document with categorz {0} cannot support numerator registration because the category supports autonumbering. To disable autonumbering, remove the property AutoNumbering from this property..
        /// </summary>
        internal static string DocumentCannotUseAutoNumberingAndRegistration {
            get {
                return ResourceManager.GetString("DocumentCannotUseAutoNumberingAndRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document has category {0}.  This category does not support registration.  Number was not taken for document. Contact your JalmeZo administrator.
        /// </summary>
        internal static string DocumentNotSupportsRegistration {
            get {
                return ResourceManager.GetString("DocumentNotSupportsRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Update is finished.
        /// </summary>
        internal static string EndUpdateRegRecToVersion {
            get {
                return ResourceManager.GetString("EndUpdateRegRecToVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Selected object {0} isn&apos;t numerator.
        /// </summary>
        internal static string ISNT_NUMERATOR {
            get {
                return ResourceManager.GetString("ISNT_NUMERATOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Found {0} numerators in this department.
        /// </summary>
        internal static string MORE_NUMERATORS_THEN_ONE {
            get {
                return ResourceManager.GetString("MORE_NUMERATORS_THEN_ONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Registration record hasn&apos;t category property..
        /// </summary>
        internal static string NOT_EXIST_PROP_CATEGORY {
            get {
                return ResourceManager.GetString("NOT_EXIST_PROP_CATEGORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Registration record hasn&apos;t department property.
        /// </summary>
        internal static string NOT_EXIST_PROP_DEPARTMENT {
            get {
                return ResourceManager.GetString("NOT_EXIST_PROP_DEPARTMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Registration record hasn&apos;t registration number property..
        /// </summary>
        internal static string NOT_EXIST_PROP_NUMBER {
            get {
                return ResourceManager.GetString("NOT_EXIST_PROP_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Required role not found.
        /// </summary>
        internal static string NotRegistrator {
            get {
                return ResourceManager.GetString("NotRegistrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You mast to take numerator first..
        /// </summary>
        internal static string NullRegRecMustBe {
            get {
                return ResourceManager.GetString("NullRegRecMustBe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Numerator with OID {0} locked, because activity of numerator hasn&apos;t date start or date end.
        /// </summary>
        internal static string NumeratorLockedForever {
            get {
                return ResourceManager.GetString("NumeratorLockedForever", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Object with OID {0} isn&apos;t document.
        /// </summary>
        internal static string ObjectForRegistartionIsntDocument {
            get {
                return ResourceManager.GetString("ObjectForRegistartionIsntDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Object has not created..
        /// </summary>
        internal static string ObjectHasntCreate {
            get {
                return ResourceManager.GetString("ObjectHasntCreate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document can&apos;t is modified if document is registered.
        /// </summary>
        internal static string ObjectHasntModification {
            get {
                return ResourceManager.GetString("ObjectHasntModification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Numerator did not issue number to document type &apos;{0}&apos; since the numerator is configured for another document type, or doesn&apos;t allow to issue number manually..
        /// </summary>
        internal static string REG_NUMBER_DOESNT_TAKE {
            get {
                return ResourceManager.GetString("REG_NUMBER_DOESNT_TAKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Registration information is empty..
        /// </summary>
        internal static string RegInfoIsEmpty {
            get {
                return ResourceManager.GetString("RegInfoIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Registration info for {0}.
        /// </summary>
        internal static string RegRecordDisplayName {
            get {
                return ResourceManager.GetString("RegRecordDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error occurred while update..
        /// </summary>
        internal static string UpgradeError {
            get {
                return ResourceManager.GetString("UpgradeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The user is not belongs the author&apos;s department and therefore cannot change the registration information..
        /// </summary>
        internal static string UserFromAnotheDepartmentChangeRegRec {
            get {
                return ResourceManager.GetString("UserFromAnotheDepartmentChangeRegRec", resourceCulture);
            }
        }
    }
}
