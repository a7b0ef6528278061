/*
 * Registers an in-place form for objects of the "JalmeZo.Vchasno.Multiside.Record" category and
 * builds MultisideRecordForm instances when the host asks for one. It declares that it overrides
 * the standard document card in-place form, so for that category this form is offered in its
 * place. Its identity key is the full type name of MultisideRecordForm, and its display name and
 * description both read the same resource string. Its commands are the base property-control
 * actions, copied into a new array on every read.
 */
using System.Collections.Generic;
using System.Linq;

using DS;

using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    /// <summary>
    /// Форма одного многосторонего отправления
    /// </summary>
    public class MultisideRecordFormInfo : IFormInfoOverride, IFormInfoOnlineHelp
    {
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Low; }
        }

        public IForm CreateInstance()
        {
            return new MultisideRecordForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Derived from MultisideRecordForm's namespace-qualified type name, so the key changes if
        /// that form type is renamed or moved.
        /// </summary>
        public static readonly string UniqueName = typeof(MultisideRecordForm).FullName;

        /// <summary>
        /// Explicit implementation that returns the static field, so the interface and direct
        /// access to the class give the same string.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            get { return Resource.MultisideRecordFormName; }
        }

        public string Description
        {
            get { return Resource.MultisideRecordFormName; }
        }
        
        public string[] CategoryNames
        {
            get
            {
                return new string[]
                 {
                    "JalmeZo.Vchasno.Multiside.Record"
                 };
            }
        }

        /// <summary>
        /// The categoryName argument is ignored, and the same null answer is returned for any
        /// category.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null; // Все
        }

        public string URL
        {
            get { return "https://docflow.example/"; }
        }

        /// <summary>
        /// Lists the unique name of the form this one replaces; it holds one entry, the standard
        /// document card in-place form.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new string[]
                {
                    DocumentCardInplaceForm.UniqueName
                };
            }
        }
        
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                // Each read builds a new list and array, so a caller that changes the result does
                // not change BasePropertiesControlActions.ActionInfos.
                List<ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo> list
                    = new List<ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();
                list.AddRange(BasePropertiesControlActions.ActionInfos);
                return list.ToArray();
            }
        }
    }
}
