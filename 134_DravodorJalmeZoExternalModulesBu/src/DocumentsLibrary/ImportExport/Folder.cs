using System;
using Converters=Dravodor.JalmeZo.ApplicationServer.Converters;
using OM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
	/// <summary>
	/// Export folder.
	/// </summary>
	internal class Folder : BaseDependenceFeed
	{
		/// <summary>
		/// Create new instance of folder object.
		/// </summary>
		/// <param name="session">Current session.</param>
		/// <param name="host">Export host.</param>
		/// <param name="folderOID">Folder object ID.</param>
		public Folder(DS.OID folderOID, ApplicationServer.ISession session, IExportHost host)
			: base(folderOID,session,host)
		{
		}
		/// <summary>
		/// <see cref="BaseDependenceFeed._GetDependsOn"/>
		/// </summary>
		protected override void _GetDependsOn()
		{
			// The folder's category must be ordered before the folder itself.
			Category categoryDependency = new Category(CategoryID, _Session, _Host);
			DependsOn[CategoryID] = categoryDependency;

			// The parent is always added as a dependency; when the parent is another exported
			// folder, it is placed ahead of this folder.
			DS.OID parent = _Session.ObjectDataManager.AccessControlManager.GetParent(ID);
			Object objParent = new Object(parent, _Session, _Host);
			DependsOn[parent] = objParent;
		}
		/// <summary>
		/// Folders contribute no category or attribute names of their own.
		/// </summary>
		public override OM.Categories.CategoryNameAndAttributeNames[] CategoryAndAttributeName
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Enum defines export method - is it filter, folder, library or universal object.
		/// </summary>
		public override ExportMethod ExportMethod
		{
			get
			{
				return ExportMethod.Folder;
			}
		}
		/// <summary>
		/// Flags which defines that will be export or import. 
		/// See <see cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags"/> for more information.
		/// </summary>
		public override JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags Flags
		{
			get
			{
				return JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags.ImplicitChildObjects |
						JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags.ParentObjects |
						JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags.ObjectsData |
						JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags.ObjectsBinaryData;
			}
		}
	}
}
