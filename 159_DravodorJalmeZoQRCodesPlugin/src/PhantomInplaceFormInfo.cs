/*
 * Registers with the host an invisible inplace form and the document commands it offers. The host
 * gets a fixed Inplace context, a Low priority and a factory that builds a new PhantomInplaceForm
 * on each call. It also gets five document categories the form binds to and a list of commands.
 * The static UniqueName serves as both the extension's unique name and its Name. ActionInfos
 * rebuilds its list on every read, placing the base property-control actions before the five
 * plugin commands.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
    using System.Drawing;
    using System.Windows.Forms;
    using Form = System.Windows.Forms.Form;

    /// <summary>
    /// Информация о невидимой форме.
    /// </summary>
    public class PhantomInplaceFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        public static readonly string UniqueName = "Dravodor.JalmeZo.QRCodes.Plugin.PhantomInplaceForm";

        /// <summary>
        /// Возвращает контекст отображения формы.
        /// </summary>
        public FormContext Context
        {
            get
            {
                return FormContext.Inplace;
            }
        }

        /// <summary>
        /// Возвращает приоритет контекста формы. Чем меньше установлено, тем
        /// выше приоритет.
        /// </summary>
        public FormPriority Priority
        {
            get
            {
                return FormPriority.Low;
            }
        }

        /// <summary>
        /// Создает экземпляр формы.
        /// </summary>
        public IForm CreateInstance()
        {
            // No instance is cached, so each call returns a separate form.
            return new PhantomInplaceForm();
        }

        /// <summary>
        /// Скопировать информацию о контексте.
        /// </summary>
        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Возвращает изображение, соответствующее контексту.
        /// </summary>
        public Image Icon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// This is implemented explicitly because the class already has a static field named
        /// UniqueName, which cannot satisfy an instance property by itself. Through the interface
        /// it returns that same field.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        /// <summary>
        /// Возвращает имя приложения.
        /// </summary>
        public string Name
        {
            get
            {
                // Name returns the unique name, so the host sees the same string for both
                // properties.
                return UniqueName;
            }
        }

        /// <summary>
        /// Возвращает наименование приложения.
        /// </summary>
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// This array is static and shared by all instances, and CategoryNames returns this same
        /// array on every get rather than a copy.
        /// </summary>
        private static readonly string[] _CategoryNames = new string[]
        {
            "JalmeZo.Business logic.Document",
            "JalmeZo.Business logic.QR codes.Generate PDF with document information",
            "JalmeZo.Business logic.QR codes.Generate PDF with document information from template",
            "JalmeZo.Business logic.QR codes.Generate PDF with persons who digitally signed",
            "JalmeZo.Business logic.QR codes.Sign document and add signed PDF"
        };

        /// <summary>
        /// Возвращает категории документа
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                return _CategoryNames;
            }
        }

        /// <summary>
        /// Методов получения названия атрибуты документа в указанной категории
        /// документа.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// Возвращат набор групп команд по категориям.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                // A new list and new ActionInfo objects are built on every get, so no command
                // objects are shared between reads.
                System.Collections.Generic.List<IActionInfo> result = new System.Collections.Generic.List<IActionInfo>();
                result.AddRange(BasePropertiesControlActions.ActionInfos);

                // The five plugin commands below use the same constructor shape: one resource
                // string for both text arguments, an image, the actions menu, no shortcut and a
                // trailing number that rises from 6 to 10. The boolean after the null argument is
                // true only for this print command.
                ActionInfo printQrCodeAction = new ActionInfo("_ActionPrintQRCode", Resource.ActionPrintText, Resource.ActionPrintText, Resource.Qr_code_image, -1, ToolStripItemDisplayStyle.ImageAndText, false, StandardMenuNames.MenuItemActions, null, true, Shortcut.None, 6);
                result.Add(printQrCodeAction);

                // This command and the template command use the same file_pdf_image. They differ
                // only in identifier, text and trailing number, 7 versus 8.
                ActionInfo generatePdfWithDocumentInformationAction = new ActionInfo("_ActionGeneratePDFWithInformationAboutDocument", Resource.GeneratePDFWithInformationAboutDoc, Resource.GeneratePDFWithInformationAboutDoc, Resource.file_pdf_image, -1, ToolStripItemDisplayStyle.ImageAndText, false, StandardMenuNames.MenuItemActions, null, false, Shortcut.None, 7);
                result.Add(generatePdfWithDocumentInformationAction);

                ActionInfo generatePdfFromTemplateAction = new ActionInfo("_ActionGeneratePDFFromTemplate", Resource.GeneratePDFFromTemplate, Resource.GeneratePDFFromTemplate, Resource.file_pdf_image, -1, ToolStripItemDisplayStyle.ImageAndText, false, StandardMenuNames.MenuItemActions, null, false, Shortcut.None, 8);
                result.Add(generatePdfFromTemplateAction);

                ActionInfo generatePDFWithDigitalSignaturesListAction = new ActionInfo("_ActionGeneratePDFWithDocumentDigitalSignaturesList",
                    Resource.GeneratePDFWithSignaturesSheet, Resource.GeneratePDFWithSignaturesSheet, Resource.pdf_file_list_image, -1, ToolStripItemDisplayStyle.ImageAndText,
                    false, StandardMenuNames.MenuItemActions, null, false, Shortcut.None, 9);
                result.Add(generatePDFWithDigitalSignaturesListAction);

                ActionInfo SignAndAddPDFWithDigitalSignAction = new ActionInfo("_ActionSignAndAddPDFWithDigitalSign",
                    Resource.SignAndAddPDFWithDigitalSign, Resource.SignAndAddPDFWithDigitalSign, Resource.ecp_pdf, -1, ToolStripItemDisplayStyle.ImageAndText,
                    false, StandardMenuNames.MenuItemActions, null, false, Shortcut.None, 10);
                result.Add(SignAndAddPDFWithDigitalSignAction);
                // ToArray turns the list into the array the interface requires and keeps the
                // insertion order: base actions first, then commands 6 through 10.
                return result.ToArray();
            }
        }
    }
}
