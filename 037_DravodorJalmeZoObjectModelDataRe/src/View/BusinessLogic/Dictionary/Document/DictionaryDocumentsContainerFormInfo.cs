/*
 * Describes the in-place container form that lists a dictionary folder's documents, so the form
 * framework can create it and place it by context, priority, category and tag. It gives the
 * Documents attribute tag of the schema Folder as its container tag and passes on the generic
 * object-container actions unchanged.
 */
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary.Document
{

    internal class DictionaryDocumentsContainerFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoContainerTag
    {
        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.InplaceContainer; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new DictionaryDocumentsContainerForm( );
        }

        /// <summary>
        /// Clone returns null rather than a copy, so a caller that clones form infos gets no second
        /// instance from this one.
        /// </summary>
        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return null; }
        }

        #region IExtensionContextInfo Members

        /// <summary>
        /// Implemented explicitly, so the unique name can be read only through an
        /// IExtensionContextInfo reference; it reuses the form's own constant.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return DictionaryDocumentsContainerForm.UniqueName; }
        }

		public string Name { get { return Resources.DictionaryDocumentsContainerFormName; } }

		/// <summary>
		/// Description returns the same resource as Name.
		/// </summary>
		public string Description
        {
			get { return Resources.DictionaryDocumentsContainerFormName; }
        }

		public string[] CategoryNames { get { return new string[] { "JalmeZo.Business logic.Dictionary" }; } }

		/// <summary>
		/// The category name argument is ignored, so every category gives the single attribute name
		/// Documents.
		/// </summary>
		public string[] GetCategoryAttributeNames( string categoryName )
        {
			return new string[] { "Documents" };
        }

        #endregion

        #region IFormInfoContainerTag Members

		public DS.TPropertyTag ContainerTag { get { return Schema.Folder.Attributes.Documents.Tag; } }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                System.Collections.Generic.List<IActionInfo> actions =
                    new System.Collections.Generic.List<IActionInfo>( );
                // The container actions are copied into a new list and then into a new array, so
                // each read returns a fresh array.
                actions.AddRange( ObjectContainerInplaceFormActions.ActionInfos );
                return actions.ToArray( );
            }
        }

        #endregion

        #endregion
    }
}
