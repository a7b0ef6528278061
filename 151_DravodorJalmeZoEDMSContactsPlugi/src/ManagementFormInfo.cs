/*
 * Descriptor that lets the plugin host create and place ManagementForm. It declares an in-place
 * form of normal priority, builds a new ManagementForm on request, takes its caption from the
 * ManagementFormName resource and lists the forms it overrides. The static UniqueName is the same
 * key ManagementForm returns as FormUniqueName, so the descriptor and the form are linked through
 * that one value.
 */
namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using System.Drawing;

    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder;

    public class ManagementFormInfo : IFormInfoOverride, IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        public static readonly string UniqueName = "EDMSContactsLibrary.ManagementForm";

        public FormContext Context { get { return FormContext.Inplace; } }

        public FormPriority Priority { get { return FormPriority.Normal; } }
        
        public IForm CreateInstance()
        {
            return new ManagementForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon { get { return null; } }

        public string Description { get { return Resource.ManagementFormName; } }

        public string[] CategoryNames { get { return new string[] { "JalmeZo.EDMS.Counteragents library" }; } }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// Explicit interface member that returns the static UniqueName, keeping one identifier for
        /// both uses.
        /// </summary>
        string IExtensionContextInfo.UniqueName { get { return UniqueName; } }

        public string Name { get { return Resource.ManagementFormName; } }

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // Three forms replaced by this one: two named by their own UniqueName constants
                // and one by a literal path-like name.
                return new string[] 
                { 
                    DocumentTypeContainerForm.UniqueName,
                    FolderAccessForm.UniqueName,
                    "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Publication\\Access"
                };
            }
        }

        public IActionInfo[] ActionInfos
        {
            get
            {
                // A fresh array is built on every read; it holds only the standard actions of
                // BasePropertiesControl, with none added here.
                List<IActionInfo> actionInfos = new List<IActionInfo>();

                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

                return actionInfos.ToArray();
            }
        }
    }
}
