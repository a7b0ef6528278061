/*
 * Registers the publication-in-folder route point form with the form framework as an in-place,
 * high-priority form under a fixed string key, bound to the publication-of-document-in-folder
 * route category. It replaces both the collaborators in-place form and the executors container
 * form for route points. It exposes exactly the generic route point control actions, copied into a
 * new array on each read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using DS;
using Dravodor.JalmeZo.EDMS.Plugins.Routes.AccompliceInplaceForm;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.PublicationOfDocumentInFolderPoint
{
    public class PublicationOfDocumentInFolderFormInfo : IFormInfoOverride
    {
        #region Constants

        /// <summary>
        /// This is a literal, not derived from the form type, so renaming the form class leaves the
        /// key unchanged.
        /// </summary>
        public static readonly string UniqueName = "PublicationOfDocumentInFolderForm";

        #endregion

        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.High; }
        }

        public IForm CreateInstance()
        {
            return new PublicationOfDocumentInFolderForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return null; }
        }

        string ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName
        {
            get { return PublicationOfDocumentInFolderFormInfo.UniqueName; }
        }

        public string Name
        {
            get { return Resources.PublicationOfDocumentInFolderForm_Text; }
        }

        public string Description
        {
            get { return Resources.PublicationOfDocumentInFolderForm_Description; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.EDMS.Route.Publication of document in folder" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public string[] OverridenFromsUniqueNames
        {
            // The second entry is written as a literal that joins a container form name, the route
            // point category and the executors attribute with backslashes. The first entry, by
            // contrast, comes from the collaborators form's info class.
            get { return new string[] {CollaboratorsInplaceFormInfo.UniqueName, "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Routes.Route point\\Executors"}; }
        }
        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> result = new List<IActionInfo>();
                result.AddRange(RoutePointControlActions.ActionInfos);
                return result.ToArray();
            }
        }
        #endregion
    }
}
