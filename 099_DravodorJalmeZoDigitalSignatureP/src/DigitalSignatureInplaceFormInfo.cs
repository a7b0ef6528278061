/*
 * Describes to the plugin host the in-place form for objects carrying digital signatures: the
 * Inplace context, a fixed priority, resource-based name and description, one category with its
 * single delegated attribute, and a factory for DigitalSignatureInplaceForm. ActionInfos merges
 * the standard object-container actions with six signature actions named by the public static
 * strings declared here, so any code that dispatches on an action name has to match those strings.
 * Every getter that returns an array builds it afresh on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
    /// <summary>
    /// UniqueName is derived from the form type that CreateInstance builds, so the registered name
    /// and the created instance always refer to the same class.
    /// </summary>
    public class DigitalSignatureInplaceFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoOnlineHelp
    {
        /// <summary>
        /// Уникальное имя.
        /// </summary>
        public static readonly string UniqueName = typeof(DigitalSignatureInplaceForm).ToString();

        /// <summary>
        /// Identifiers passed as the first ActionInfo argument below; they are public static fields
        /// without readonly, so reassigning one before ActionInfos is read changes the name that
        /// action registers under.
        /// </summary>
        public static string ActionSignWithKeyName = "SignWithKey";
        public static string ActionVerifySignatureWithKeyName = "VerifySignatureWithKey";
        public static string ActionExtractSignatureName = "ExtractSignature";
        public static string ActionImportDigitallySignedFile = "ImportDigitallySignedFile";
        public static string ActionSignAttachWithKeyName = "SignAttachWithKey";
        public static string ActionSignDeleteName = "SignDelete";
        
        #region IFormInfo Members

        /// <summary>
        /// Контекст формы документа. Определяет, когда можно показывать форму.
        /// </summary>
        public FormContext Context
        {
            // Inplace is the only context this form reports.
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get
            {
                // The priority is an integer cast to FormPriority rather than a named member; the
                // cast accepts any int, so the value need not match a defined enum name.
                return (FormPriority) 750;
            }
        }


        /// <summary>
        /// Создать экземпляр формы создания/открытия документа.
        /// </summary>
        /// <returns></returns>
        public IForm CreateInstance()
        {
            return new DigitalSignatureInplaceForm();
        }

        /// <summary>
        /// Клонирование плагина.
        /// </summary>
        /// <returns></returns>
        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Иконка.
        /// </summary>
        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        #endregion

        #region IExtensionContextInfo Members

        string IExtensionContextInfo.UniqueName
        {
            // The explicit interface member forwards to the static field, so the host reads the
            // name through IExtensionContextInfo while other code can use the static field
            // directly.
            get { return UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            get { return Resource.DigitalSignatureInplaceFormName; }
        }

        public string Description
        {
            get { return Resource.DigitalSignatureInplaceFormDescription; }
        }

        public string[] CategoryNames
        {
            // A new one-element array is returned on each read, so a caller that modifies it does
            // not affect later reads.
            get { return new string[] { "JalmeZo.System.Data.DigitalSignature.Object with digital signatures" }; }
        }

        /// <summary>
        /// номер раздела в помощнике для контекста;
        /// </summary>
        public string URL
        {
            get { return "00000004CE8C5767585B4055BAFC6DEE0C15BE60"; }
        }

        #endregion

        /// <summary>
        /// Получить делегированные атрибуты категории.
        /// </summary>
        /// <param name="categoryName">Имя категории.</param>
        /// <returns></returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // categoryName is ignored: whatever category is asked for, the answer is the one
            // DigitalSignatures attribute name from the application-server schema.
            return new string[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Name };
        }



        public IActionInfo[] ActionInfos
        {
            get
            {
                // The list is rebuilt on every read, so the returned array is never shared between
                // callers.
                System.Collections.Generic.List<IActionInfo> actionInfo = new System.Collections.Generic.List<IActionInfo>();
                // subscribe to object container actions 
                actionInfo.AddRange(ObjectContainerInplaceFormActions.ActionInfos);

                // sign object with key
                ActionInfo signWithKeyAction = new ActionInfo(ActionSignWithKeyName, Resource.SignWithKey, Resource.SignWithKey,
                    Resource.Lock, 
                    20,
                    ToolStripItemDisplayStyle.Image,
                    true,// isInMenu
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    0);
                // The last constructor argument of the six signature actions runs from 0 to 5 in
                // the order they are added to the list.
                actionInfo.Add(signWithKeyAction);

                // verify signatures of object
                ActionInfo verifySignature = new ActionInfo(ActionVerifySignatureWithKeyName, Resource.VerifySignWithKey, Resource.VerifySignWithKey,
                    Resource.VerifyDigital,
                    21,
                    ToolStripItemDisplayStyle.Image,
                    true,// isInMenu
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    1);
                actionInfo.Add(verifySignature);

                // extract signature
                ActionInfo extractSignatureAction = new ActionInfo(ActionExtractSignatureName, Resource.ExtractSignature, Resource.ExtractSignatureDescription,
                    Resource.SignExtract, 
                    22,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,// isInMenu
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    2);
                actionInfo.Add(extractSignatureAction);

                // import digitally signed file
                ActionInfo importDigitallySignedFileAction = new ActionInfo(ActionImportDigitallySignedFile, Resource.ImportDigitallySignedFile, Resource.ImportDigitallySignedFile,
                    Resource.Document_Up,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,// isInMenu
                    StandardMenuNames.MenuItemFile,
                    null,
                    false,
                    Shortcut.CtrlI,
                    3);
                // Unlike sign, verify, extract and delete, this action passes false for isInMenu
                // and the tenth argument, -1 as the fifth, and is the only one bound to Ctrl+I.
                actionInfo.Add(importDigitallySignedFileAction);

                // sign attach with key
                ActionInfo signWithKeyAttachAction = new ActionInfo(ActionSignAttachWithKeyName, Resource.SignWithKey, Resource.SignWithKey,
                    Resource.Lock,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,// isInMenu
                    null,
                    null,
                    true,
                    Shortcut.None,
                    4);
                // Reuses the text and Lock image of the first sign action under its own name, with
                // isInMenu false, -1 as the fifth argument and no menu name.
                actionInfo.Add(signWithKeyAttachAction);


                // Delete signature
                ActionInfo signDeleteAction = new ActionInfo(ActionSignDeleteName, Resource.DeleteSignatureText, Resource.DeleteSignatureText,
                    Resource.SignDelete,
                    23,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,// isInMenu
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    5);
                // Delete continues the fifth-argument sequence of the menu actions at 23, after
                // sign 20, verify 21 and extract 22.
                actionInfo.Add(signDeleteAction);

                // Container actions come first in the array, followed by the six signature actions
                // in the order added above.
                return actionInfo.ToArray();
            }
        }
    }
}
