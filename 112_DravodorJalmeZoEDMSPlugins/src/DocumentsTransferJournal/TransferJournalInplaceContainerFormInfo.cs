/*
 * Registers the transfer-journal inplace container form with the plugin framework. It declares the
 * form's context, priority and factory, the category and attribute it attaches to, and the user
 * groups it is offered to. It also lists its commands: the standard object-container actions plus
 * one WritingInAffair action. UniqueName is taken from the form class, so the descriptor and the
 * form share one identifier.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;


namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal
{
    public class TransferJournalInplaceContainerFormInfo :
        IFormInfo,
        IExtensionContextInfo,
        ICommandsInfo,
        IFormInfoUserGroup,
        IFormInfoOnlineHelp
    {
        #region Константы

        /// <summary>
        /// Must match the form's own unique name, since this descriptor is looked up by it.
        /// </summary>
        public static readonly string UniqueName =
            TransferJournalInplaceContainerForm.UniqueName;

        #endregion
        #region IFormInfo


        public FormContext Context
        {
            get { return FormContext.InplaceContainer; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Returns a new, separate form instance on each call.
        /// </summary>
        public IForm CreateInstance()
        {
            return new TransferJournalInplaceContainerForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        #endregion
        #region IExtensionContextInfo


        public Image Icon
        {
            get { return null; }
        }

        #endregion
        #region IExtensionContextInfo Members

        /// <summary>
        /// Explicit implementations keep these two members off the class's public surface, while
        /// UniqueName still returns the shared constant.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            get { return Resources.TransferJournalInplaceContainerFormName; }
        }

        public string Description
        {
            get { return Resources.TransferJournalInplaceContainerFormDescription; }
        }

        #endregion
        #region ICategoryRestrictedFormInfo


        /// <summary>
        /// The form attaches only to this single category name, and GetCategoryAttributeNames
        /// returns the transfer journal attribute whatever category name it is given.
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                return new[]
                           {
                               "JalmeZo.Business logic.Documents transfer journal.Documents with transfer journal"
                           };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new[]
                       {
                           ExternalModules.EDMS.DocumentsTransferJournal.Schema
                               .DocumentsWithTransferJournal.Attributes.TransferJournal.
                               Name
                       };
        }

        #endregion
        #region IFormInfoUserGroup

        /// <summary>
        /// Three groups are listed: the transfer journal operators and the two Nomenklature
        /// operator groups, including the department-level one.
        /// </summary>
        public DS.OID[] UserGroups
        {
            get
            {
                return new DS.OID[]
                           {
                               ExternalModules.EDMS.DocumentsTransferJournal.Schema.Groups
                                   .DocumentsTransferJournalOperators.OID,
                               ExternalModules.EDMS.Nomenklature.Schema.Groups.UserGroupOperators,
                               ExternalModules.EDMS.Nomenklature.Schema.Groups.
                                   UserGroupOperatorsInDepartment,
                           };
            }
        }

        #endregion
        #region IFormInfoOnlineHelp

        public string URL
        {
            get { return @"00000004983D935AB80B4305A4B3E43296B514CF"; }
        }

        #endregion


        #region Команды

        /// <summary>
        /// Builds a new array on each read: the standard container actions, followed by the
        /// WritingInAffair action, which is placed under the File menu with its image and text.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                var res = new List<IActionInfo>();
                res.AddRange(ObjectModel.DataRepresentation.View.ObjectContainer.
                                 ObjectContainerInplaceFormActions.ActionInfos);


                res.Add
                    (
                        new ActionInfo(
                            ActionNames.WritingInAffair,
                            Resources.ActionWritingInAffair_Text,
                            Resources.ActionWritingInAffair_Description,
                            Resources.image_WritingInAffair,
                            21,
                            ToolStripItemDisplayStyle.ImageAndText,
                            true,
                            StandardMenuNames.MenuItemFile,
                            null,
                            true,
                            Shortcut.None,
                            4)
                    );

                return res.ToArray();
            }
        }

        #endregion
    }
}
