/*
 * Describes the document form to the host: inplace-container context, normal priority, a factory
 * for DocumentForm, the single category and attribute it serves, the user groups allowed to use it
 * and its action list. The action list's four custom entries reuse DocumentForm's action-name
 * constants, so the names DocumentForm receives in ActionPerform match the buttons defined here.
 */
namespace BrimeTro.Plugin 
{
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer.AccessControl;
	using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
	using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
	using Dravodor.JalmeZo.ObjectModel;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

	/// <summary>
    /// Информация о форме.
    /// </summary>
	public class DocumentFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoUserGroup, IFormInfoOnlineHelp
	{
		/// <summary>
		/// Same value as DocumentForm.UniqueName, so the info and the form resolve to one
		/// identifier.
		/// </summary>
		public static readonly string UniqueName = typeof(DocumentForm).FullName;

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
			return new DocumentForm();
		}

		/// <summary>
		/// Returning null is acceptable only while callers never cache or clone these info objects.
		/// </summary>
		public IFormInfo Clone()
		{
            // Clone не используется, т.к. экземпляры информации об объекте и соответствующих им форм не кэшируются
            return null;
		}

        public Image Icon
        {
			get { return null; }
        }
		#endregion
        #region IExtensionContextInfo Members

        /// <summary>
        /// Explicit implementations keep the extension-context name and unique name separate from
        /// the public members of the same shape.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return DocumentFormInfo.UniqueName; }
        }
		string IExtensionContextInfo.Name
        {
			get { return  Resource.OBTELIXPortalDocumentFormName; }
        }
        #endregion
        #region IFormInfoDescriptionSample Members

        /// <summary>
        /// Gets the form display name.
        /// </summary>
        public string Description
        {
			get { return Resource.OBTELIXPortalDocumentFormName; }
        }

		/// <summary>
		/// A new one-element array is returned on every read, so callers cannot alter a shared
		/// list.
		/// </summary>
		public string[] CategoryNames 
		{
			get
			{
				return new string[]{"BrimeTro.OBTELIXPortal.Document"};
		    }
		}
        #endregion

        #region IFormInfoCategoryAttributesSample Members

        /// <summary>
        /// Gets the document category attribute names (system name).
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new string[] { "Acknowledgements OBTELIX" };
        }
        #endregion

        #region IFormInfoUserGroup Members

        /// <summary>
        /// Only the registers group and the administrators group are listed, and both are returned
        /// on each read.
        /// </summary>
        public DS.OID[] UserGroups
        {
            get
            {
                return new DS.OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Registers, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID };
            }
        }
        #endregion
        #region IFormInfoOnlineHelp Members

        public string URL
        {
			get { return "https://docportal-help.example/"; }
        }

        #endregion

		/// <summary>
		/// Built fresh on every read: the standard inplace-form actions come first, then the four
		/// custom actions, all placed in the File menu; only the export action shows its image
		/// alone, the others show image and text.
		/// </summary>
		public IActionInfo[] ActionInfos 
		{
			get 
			{ 
				List<IActionInfo> infos = new List<IActionInfo>();
				
				infos.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos);
				
				var actSendToOBTELIX = new ActionInfo(DocumentForm.ActionSendName,
                   Resource.SendDocument, Resource.SendDocumentDescr, Resource.ImageSendDocument, 3, 
					ToolStripItemDisplayStyle.ImageAndText,
					true, StandardMenuNames.MenuItemFile, null, true, 
					Shortcut.None, 3);
				
				infos.Add(actSendToOBTELIX);
				
				var actSendRejectOBTELIX = new ActionInfo(DocumentForm.ActionRejectName,
                   Resource.RejectDocument, Resource.RejectDocumentDescr, Resource.ImageRejectDocument, 4, 
					ToolStripItemDisplayStyle.ImageAndText,
					true, StandardMenuNames.MenuItemFile, null, true, 
					Shortcut.None, 4);
				
				infos.Add(actSendRejectOBTELIX);
				
				var actCreateXMLFile = new ActionInfo(DocumentForm.ActionCreateXMLFile,
                   Resource.CreateXMLFile, Resource.CreateXMLFileDescr, Resource.ImageXMLCreate, 5, 
					ToolStripItemDisplayStyle.ImageAndText,
					true, StandardMenuNames.MenuItemFile, null, true, 
					Shortcut.None, 5);
				
				infos.Add(actCreateXMLFile);
				
				var actExportAcksXML = new ActionInfo(DocumentForm.ActionExportAcksXMLFiles,
                   Resource.ExportAcksXMLFiles, Resource.ExportAcksXMLFilesDescr, Resource.ImageExportAcks, 6, 
					ToolStripItemDisplayStyle.Image,
					true, StandardMenuNames.MenuItemFile, null, true, 
					Shortcut.None, 6);
				
				infos.Add(actExportAcksXML);
			 	
				return infos.ToArray();
			} 
		}
	}
}
