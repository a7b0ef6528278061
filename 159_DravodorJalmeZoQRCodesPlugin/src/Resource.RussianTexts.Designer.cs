namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    using System.Drawing;

    /// <summary>
    /// Класс ресурсов со строго типизированными параметрами, предназначен для поиска локализованных
    /// строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан с помощью StronglyTypedResourceBuilder.
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource()
        {
        }

        /// <summary>
        /// Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.QRCodes.Plugin.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Переопределяет свойство CurrentUICulture текущего потока для всех
        /// обращений к ресурсу с помощью этого класса ресурсов со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Доступ к файлу связи с внешним клиентом закрыт.
        /// </summary>
        internal static string AccessDeniedText
        {
            get
            {
                return ResourceManager.GetString("AccessDeniedText", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Ошибка доступа.
        /// </summary>
        internal static string AccessDeniedTittle
        {
            get
            {
                return ResourceManager.GetString("AccessDeniedTittle", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Печать QR-кода.
        /// </summary>
        internal static string ActionPrintText
        {
            get
            {
                return ResourceManager.GetString("ActionPrintText", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Actions_image
        {
            get
            {
                object obj = ResourceManager.GetObject("Actions_image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Вставка колонтитулов.
        /// </summary>
        internal static string CreatingFootersText
        {
            get
            {
                return ResourceManager.GetString("CreatingFootersText", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Создание листа регистрации.
        /// </summary>
        internal static string CreatingListApprovalCaption
        {
            get
            {
                return ResourceManager.GetString("CreatingListApprovalCaption", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Декодирование ЭЦП..
        /// </summary>
        internal static string DecodingDGCaption
        {
            get
            {
                return ResourceManager.GetString("DecodingDGCaption", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку с именем разработчика.
        /// </summary>
        internal static string DeveloperText
        {
            get
            {
                return ResourceManager.GetString("DeveloperText", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Нет файлов с расширением DOC.
        /// </summary>
        internal static string DocFilesNotFound
        {
            get
            {
                return ResourceManager.GetString("DocFilesNotFound", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Документ не является зарегистрированным..
        /// </summary>
        internal static string DocumentNotRegisteredError
        {
            get
            {
                return ResourceManager.GetString("DocumentNotRegisteredError", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Документ может подписывать только член ролей: {0}..
        /// </summary>
        internal static string DocumentSignGroupMembershipRequired
        {
            get
            {
                return ResourceManager.GetString("DocumentSignGroupMembershipRequired", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ecp_pdf
        {
            get
            {
                object obj = ResourceManager.GetObject("ecp_pdf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap file_pdf_image
        {
            get
            {
                object obj = ResourceManager.GetObject("file_pdf_image", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Заполнение шаблона = &gt;.
        /// </summary>
        internal static string FillingTemplateText
        {
            get
            {
                return ResourceManager.GetString("FillingTemplateText", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Поиск QR-кода.
        /// </summary>
        internal static string FindQR
        {
            get
            {
                return ResourceManager.GetString("FindQR", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Формирование формы согласования....
        /// </summary>
        internal static string FormationPDFCaption
        {
            get
            {
                return ResourceManager.GetString("FormationPDFCaption", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на ФИО.
        /// </summary>
        internal static string FullNameCaption
        {
            get
            {
                return ResourceManager.GetString("FullNameCaption", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Сохранить в PDF документ с колонтитулами документа на основе шаблона.
        /// </summary>
        internal static string GeneratePDFFromTemplate
        {
            get
            {
                return ResourceManager.GetString("GeneratePDFFromTemplate", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Сохранить в PDF документ c информацией из карточки документа (только для чтения).
        /// </summary>
        internal static string GeneratePDFWithInformationAboutDoc
        {
            get
            {
                return ResourceManager.GetString("GeneratePDFWithInformationAboutDoc", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Сохранить в PDF журнал данных ЭЦП документа.
        /// </summary>
        internal static string GeneratePDFWithSignaturesSheet
        {
            get
            {
                return ResourceManager.GetString("GeneratePDFWithSignaturesSheet", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Ссылка на файл связи с внешним клиентом не валидна.
        /// </summary>
        internal static string InvalidDocumentID
        {
            get
            {
                return ResourceManager.GetString("InvalidDocumentID", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на На компьюьтере должен быть установлен MS Word.
        /// </summary>
        internal static string MsOfficeErrorNotFound
        {
            get
            {
                return ResourceManager.GetString("MsOfficeErrorNotFound", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Ошибка при работе с MS Word.
        /// </summary>
        internal static string MsWordError
        {
            get
            {
                return ResourceManager.GetString("MsWordError", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Нет подходящих файлов для выбора..
        /// </summary>
        internal static string NoSuitableFilesFoundForPDFGeneration
        {
            get
            {
                return ResourceManager.GetString("NoSuitableFilesFoundForPDFGeneration", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Выбранная карточка не является документом.
        /// </summary>
        internal static string NotDocument
        {
            get
            {
                return ResourceManager.GetString("NotDocument", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Объект не найден.
        /// </summary>
        internal static string NotFoundError
        {
            get
            {
                return ResourceManager.GetString("NotFoundError", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Метаданные объекта не соответствуют данным документа.
        /// </summary>
        internal static string ObjectDamagedText
        {
            get
            {
                return ResourceManager.GetString("ObjectDamagedText", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Открыть.
        /// </summary>
        internal static string OpenTitle
        {
            get
            {
                return ResourceManager.GetString("OpenTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap pdf_document
        {
            get
            {
                object obj = ResourceManager.GetObject("pdf-document", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap pdf_file_list_image
        {
            get
            {
                object obj = ResourceManager.GetObject("pdf_file_list_image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Выполнение генерации PDF-документа = &gt;.
        /// </summary>
        internal static string PDFGenerationBegin
        {
            get
            {
                return ResourceManager.GetString("PDFGenerationBegin", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Выполнение действия....
        /// </summary>
        internal static string PerformingActionText
        {
            get
            {
                return ResourceManager.GetString("PerformingActionText", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Должность.
        /// </summary>
        internal static string PositionCaption
        {
            get
            {
                return ResourceManager.GetString("PositionCaption", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap preferences_16
        {
            get
            {
                object obj = ResourceManager.GetObject("preferences_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap Qr_code_image
        {
            get
            {
                object obj = ResourceManager.GetObject("Qr_code_image", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Подписать и сохранить PDF в карточку.
        /// </summary>
        internal static string SignAndAddPDFWithDigitalSign
        {
            get
            {
                return ResourceManager.GetString("SignAndAddPDFWithDigitalSign", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Signature_image
        {
            get
            {
                object obj = ResourceManager.GetObject("Signature_image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Статус.
        /// </summary>
        internal static string StatusCaption
        {
            get
            {
                return ResourceManager.GetString("StatusCaption", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap Word_image
        {
            get
            {
                object obj = ResourceManager.GetObject("Word_image", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
