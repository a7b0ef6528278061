namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentSignature {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }

        #region Класс Resource, сгенерированнный при помощи Visual Studio.
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentSignatur" +
                                "e.Resource", typeof(Resource).Assembly);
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
        #endregion

        /// <summary>
        ///   Описание кнопки добавления подписей для подписания.
        /// </summary>
        internal static string ActionAddDescription {
            get {
                return ResourceManager.GetString("ActionAddDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Текст кнопки добавления подписей для подписания.
        /// </summary>
        internal static string ActionAddText {
            get {
                return ResourceManager.GetString("ActionAddText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Описание кнопки удаления подписи из подписей для подписания.
        /// </summary>
        internal static string ActionDeleteDescription {
            get {
                return ResourceManager.GetString("ActionDeleteDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Текст кнопки удаления подписи из подписей для подписания.
        /// </summary>
        internal static string ActionDeleteText {
            get {
                return ResourceManager.GetString("ActionDeleteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Описание кнопки для пописания записей.
        /// </summary>
        internal static string ActionSignDescription {
            get {
                return ResourceManager.GetString("ActionSignDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Текст кнопки для подписания записей.
        /// </summary>
        internal static string ActionSignText {
            get {
                return ResourceManager.GetString("ActionSignText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Сообщение о том, что идет добавление записей о подписях в базу.
        /// </summary>
        internal static string AddingEntries {
            get {
                return ResourceManager.GetString("AddingEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Документ/атрибут уже подписан текущим пользователем.
        /// </summary>
        internal static string AlreadySigned {
            get {
                return ResourceManager.GetString("AlreadySigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Сообщение о том, что идет удаление записей о подписях из базу.
        /// </summary>
        internal static string DeletingEntries {
            get {
                return ResourceManager.GetString("DeletingEntries", resourceCulture);
            }
        }

        #region Методы для доступа на форме DocumentSignatureInplaceContainerForm
        /// <summary>
        ///   Описание формы DocumentSignatureInplaceContainerForm.
        /// </summary>
        internal static string DocumentSignatureInplaceContainerFormDescription {
            get {
                return ResourceManager.GetString("DocumentSignatureInplaceContainerFormDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Имя формы DocumentSignatureInplaceContainerForm.
        /// </summary>
        internal static string DocumentSignatureInplaceContainerFormName {
            get {
                return ResourceManager.GetString("DocumentSignatureInplaceContainerFormName", resourceCulture);
            }
        }
        #endregion

        #region Методы для доступа на форме DocumentSignatureInplaceForm
        /// <summary>
        ///   Формат имени формы DocumentSignatureInplaceForm.
        /// </summary>
        internal static string DocumentSignatureInplaceForm_DisplayNameFormat {
            get {
                return ResourceManager.GetString("DocumentSignatureInplaceForm_DisplayNameFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Текст формы DocumentSignatureInplaceForm.
        /// </summary>
        internal static string DocumentSignatureInplaceForm_Text {
            get {
                return ResourceManager.GetString("DocumentSignatureInplaceForm_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Описание формы DocumentSignatureInplaceForm.
        /// </summary>
        internal static string DocumentSignatureInplaceFormDescription {
            get {
                return ResourceManager.GetString("DocumentSignatureInplaceFormDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Имя формы DocumentSignatureInplaceForm.
        /// </summary>
        internal static string DocumentSignatureInplaceFormName {
            get {
                return ResourceManager.GetString("DocumentSignatureInplaceFormName", resourceCulture);
            }
        }
        #endregion

        
        /// <summary>
        ///   Возвращает изображение, аналогичное (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap ImageAdd {
            get {
                object obj = ResourceManager.GetObject("ImageAdd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Возвращает изображение, аналогичное (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap ImageDelete {
            get {
                object obj = ResourceManager.GetObject("ImageDelete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Возвращает изображение, аналогичное (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap ImageSign {
            get {
                object obj = ResourceManager.GetObject("ImageSign", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Пользователю не разрешено удалять файл.
        /// </summary>
        internal static string NoRightsForDeleteRecordAboutSignatureDocument {
            get {
                return ResourceManager.GetString("NoRightsForDeleteRecordAboutSignatureDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Атрибуты для подписания не выбраны.
        /// </summary>
        internal static string OneOrMoreFiledsAreEmpty {
            get {
                return ResourceManager.GetString("OneOrMoreFiledsAreEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Возвращает изображение, аналогичное (Растровое изображение).
        /// </summary>
        internal static System.Drawing.Bitmap scroll_view {
            get {
                object obj = ResourceManager.GetObject("scroll_view", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
