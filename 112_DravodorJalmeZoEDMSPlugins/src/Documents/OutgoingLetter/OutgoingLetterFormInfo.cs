/*
 * Registers OutgoingLetterForm as the in-place replacement for both the document card and the
 * project form, for the outgoing letter category named below. Its action list is exactly the
 * shared project form actions, with nothing added. CreateInstance builds a new form on each call,
 * and Clone and GetCategoryAttributeNames return null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.OutgoingLetter
{
    public class OutgoingLetterFormInfo : IFormInfoOverride
    {
        #region IFormInfoOverride Members

        /// <summary>
        /// Lists both base forms, matching OutgoingLetterForm's DocumentProjectForm base, so
        /// project-form behaviour is kept.
        /// </summary>
        public string[] OverridenFromsUniqueNames => new[]
                                                           {
                                                               DocumentCardInplaceForm.UniqueName, DocumentProjectForm.UniqueName
                                                           };

        #endregion

        #region IFormInfo Members

        public FormContext Context => FormContext.Inplace;

        public FormPriority Priority => FormPriority.Normal;

        public IForm CreateInstance()
        {
            return new OutgoingLetterForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        #endregion

        #region IExtensionContextInfo Members

        public Image Icon => null;

        public string UniqueName => OutgoingLetterForm.UniqueName;

        public string Name => Resources.DocumentFormName;

        public string Description => Resources.DocumentFormDescription;

        /// <summary>
        /// Matched as a category name, so it must equal the category's unique name exactly.
        /// </summary>
        public string[] CategoryNames => new[] { "Dravodor.Document.CA.OutgoingLetter" };

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        /// <summary>
        /// Builds a new array on each read, containing only the shared project form actions;
        /// OutgoingLetterForm handles none of its own.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> result = new List<IActionInfo>();

                result.AddRange(DocumentProjectFormActions.ActionInfos);

                return result.ToArray();
            }
        }
        #endregion
    }
}
