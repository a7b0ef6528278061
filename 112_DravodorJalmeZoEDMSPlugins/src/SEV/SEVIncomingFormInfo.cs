/*
 * Describes SEVIncomingForm to the plugin host: an in-place, high-priority form created by
 * CreateInstance for the single incoming SEV letter category. ActionInfos builds the Reject and
 * Search duplicates entries under the File menu, named with the constants that SEVIncomingForm
 * matches in ActionPerform. UserGroups lists the registers group and the administrators group. The
 * other members supply the form name, description and help address.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV
{
    public class SEVIncomingFormInfo :
        IFormInfo,
        IExtensionContextInfo,
        ICommandsInfo,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoUserGroup,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoOnlineHelp
    {
        public FormContext Context
        {
            get
            {
                return FormContext.Inplace;
            }
        }

        public FormPriority Priority
        {
            get { return FormPriority.High; }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm
            CreateInstance()
        {
            return new SEVIncomingForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Returns the static UniqueName below, the full type name of SEVIncomingForm, which equals
        /// SEVIncomingForm.UniqueName.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Название формы по умолчанию
        /// </summary>
        string IExtensionContextInfo.Name
        {
            get { return Resource.SEVFormName; }
        }

        /// <summary>
        /// Описание формы
        /// </summary>
        public string Description
        {
            // The description uses the same resource text as the form name.
            get { return Resource.SEVFormName; }
        }

        /// <summary>
        /// Category names of object, which support by this form
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // Only this one category name is declared as supported.
                return new string[] { "JalmeZo.SEV.Incoming letter" };
            }
        }

        /// <summary>
        /// Attribute names of category. Return null if this method unsupported
        /// or method unimplemented.
        /// </summary>
        /// <returns>Attribute names array</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public static readonly string UniqueName = typeof(SEVIncomingForm).FullName;

        /// <summary>
        /// Builds a new array on each read. The two entries differ in name, text and image, and in
        /// display order and position: 4 for Reject and 5 for Search duplicates.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                var actions = new List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();

                // Declared visible here, but SEVIncomingForm.UpdateActionsButtons hides it unless
                // the letter is saved, unregistered and has an SEV identifier.
                var actionReject = new ActionInfo(
                    SEVIncomingForm.ActionRejectName, //actionUniqueName
                    Resource.ActionRejectDocumentText, //text
                    Resource.ActionRejectDocumentText, //description
                    Resource.ImageRejectDocument, //image
                    4, //DisplayOrder
                    ToolStripItemDisplayStyle.ImageAndText, //DisplayStyle
                    true, //visible
                    StandardMenuNames.MenuItemFile, //menuPath
                    null, //menuitemSubItems
                    true, //DefaulItemInContextMenu
                    Shortcut.None, //shortcut
                    4); //position
                actions.Add(actionReject);

                // UpdateActionsButtons shows this only when both duplicate markers are set on the
                // object.
                var actionSearchDuplicates = new ActionInfo(
                    SEVIncomingForm.ActionSearchDuplicatesName, //actionUniqueName
                    Resource.ActionSearchDuplicatesText, //text
                    Resource.ActionSearchDuplicatesText, //description
                    Resource.ImageSearchDuplicates, //image
                    5, //DisplayOrder
                    ToolStripItemDisplayStyle.ImageAndText, //DisplayStyle
                    true, //visible
                    StandardMenuNames.MenuItemFile, //menuPath
                    null, //menuitemSubItems
                    true, //DefaulItemInContextMenu
                    Shortcut.None, //shortcut
                    5); //position
                actions.Add(actionSearchDuplicates);

                return actions.ToArray();
            }
        }

        public SEVIncomingFormInfo()
        {
        }

        #region IFormInfoUserGroup Members

        /// <summary>
        /// Объекты, представляющие собой группы пользователей, форму которым
        /// следует открывать в редактируемом состоянии, если объект в данной 
        /// объектной форме открывается вне группы ChangeState пользователей
        /// </summary>
        public DS.OID[] UserGroups
        {
            // The EDMS registers group and the administrators group.
            get { return new DS.OID[]{Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Registers,
                Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID};} // admins 
        }

        #endregion
        #region IFormInfoOnlineHelp Members

        /// <summary>
        /// URL
        /// </summary>
        public string URL
        {
            get { return "https://help.example/sev"; }
        }

        #endregion
    }
}
