using System;
using Converters=Dravodor.JalmeZo.ApplicationServer.Converters;
using OM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
	/// <summary>
	/// Export view. 
	/// </summary>
	internal class View : BaseDependenceFeed
	{
		/// <summary>
		/// Create new instance of view object.
		/// </summary>
		/// <param name="session">Current session.</param>
		/// <param name="host">Export host</param>
		/// <param name="viewOID">View object ID.</param>
		public View(DS.OID viewOID, ApplicationServer.ISession session, IExportHost host)
			: base(viewOID,session, host)
		{
		}
		/// <summary>
		/// <see cref="BaseDependenceFeed._GetDependsOn"/>
		/// </summary>
		protected override void _GetDependsOn()
		{
			// A view always depends on its parent, so an exported parent is ordered first.
			DS.OID parent = _Session.ObjectDataManager.AccessControlManager.GetParent(ID);
			Object objParent = new Object(parent, _Session, _Host);
			DependsOn[parent] = objParent;
		}
		/// <summary>
		/// Views contribute no category or attribute names of their own.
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
				return ExportMethod.View;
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
