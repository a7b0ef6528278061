/*
 * Describes an in-place form that replaces the generic object container form for the nomenclature
 * dictionary category. It supplies the form's context, priority, category, display texts and
 * command list. CreateInstance builds the form itself. ActionInfos takes the shared
 * property-control actions and adds three nomenclature commands: choose, create and delete.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Drawing;

namespace Dravodor.JalmeZo.EDMS.Plugins.Nomenclature
{
    public class NomenklatureChooseInplaceFormInfo : IFormInfoOverride
    {
        #region IFormInfoOverride Members

        /// <summary>
        /// Reports FormContext.Inplace, so this form is registered for in-place display rather than
        /// as a standalone window.
        /// </summary>
        public FormContext Context
        {
            get
            {
                return FormContext.Inplace;
            }
        }

        public FormPriority Priority
        {
            get
            {
                return FormPriority.Normal;
            }
        }

        /// <summary>
        /// Each call constructs a new NomenklatureChooseInplaceForm; no instance is cached or
        /// reused between calls.
        /// </summary>
        public IForm CreateInstance()
        {
            return new NomenklatureChooseInplaceForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get
            {
                return null;
            }
        }

        public string Description
        {
            get
            {
                return Resources.NomenklatureChooseInplaceFormDescription;
            }
        }

        #endregion

        #region IContextsInfo Members


        /// <summary>
        /// Only the nomenclature dictionary category is listed. The same string appears as the
        /// middle segment of the overridden form name below, so the two must be changed together.
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                return new string[]{
                    "JalmeZo.Business logic.Nomenclature.Dictionary",
                };
            }
        }

        #endregion

        #region IAttributeOverride Members

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region IOverride Memebers

        /// <summary>
        /// The entry is a backslash-separated path made of the base container form name, then the
        /// category, then "Objects". Its category segment has to match CategoryNames for the
        /// override to apply to the same category.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get 
            {
                return new string[]{
                    @"JalmeZo.System.Object.ObjectContainerInplaceForm\JalmeZo.Business logic.Nomenclature.Dictionary\Objects",
                };
            }
        }

        #endregion

        #region IClassInfo Members

/// <summary>
/// The unique name is the full type name of the form class, not of this info class, so renaming or
/// moving the form class changes the name.
/// </summary>
public static readonly string UniqueName = typeof(NomenklatureChooseInplaceForm).FullName;

        #endregion

        #region IExtensionContextInfo Members


        /// <summary>
        /// The explicit interface implementation returns the static field, so interface callers and
        /// static callers see the same value.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        string IExtensionContextInfo.Name
        {
            get
            {
                return Resources.NomenklatureChooseInplaceFormName;
            }
        }

        #endregion

        #region ICommandsAccessor Members

        public ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get 
            {
                // The shared base property-control actions are added first, so they come ahead of
                // the choose, create and delete actions in the returned array.
                List<ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo> actionInfos = new List<ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();
                actionInfos.AddRange( ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos );


                // The choose action uses the longer constructor: -1, image-and-text display, true,
                // and placement under the File menu. The create and delete actions below use the
                // four-argument constructor.
                var actionChoose = new ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(ActionNames.ActionChooseNomenclature, 
                         Resources.ActionChooseSelectedCaption, 
                         Resources.ActionChooseSelectedDesc, 
                         Resources.ImageChooseSelected, 
                         -1,
                         System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, 
                         true, 
                         StandardMenuNames.MenuItemFile, 
                         null);
                actionInfos.Add(actionChoose);

                var actionCreateNomenclature = new ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(ActionNames.ActionCreateNomenclature,
                                                Resources.ActionCreateNomenclatureCaption,
                                                Resources.ActionCreateNomenclatureDescription,
                                                Resources.image_CreateNew);
                actionInfos.Add(actionCreateNomenclature);

                // Despite its name, actionCreateDelete holds the delete action, registered under
                // ActionDeleteNomenclature.
                var actionCreateDelete = new ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(ActionNames.ActionDeleteNomenclature,
                                                Resources.ActionDeleteNomenklatureCaption,
                                                Resources.ActionDeleteNomenklatureDescription,
                                                Resources.image_Delete);
                actionInfos.Add(actionCreateDelete);

                // A new array is built on every read of the property, so changes a caller makes to
                // it do not carry over to later reads.
                return actionInfos.ToArray();
            }
        }

        #endregion
    }

}
