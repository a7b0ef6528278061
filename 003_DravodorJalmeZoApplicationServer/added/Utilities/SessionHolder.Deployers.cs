namespace Dravodor.JalmeZo.ApplicationServer.Utilities
{
	/// <summary>
	/// The deployers of the held session, which schema loaders (230's Versioning.SchemaLoader, 134) reach through
	/// the holder.
	/// </summary>
	public partial class SessionHolder
	{
		public ObjectDataManagment.IXmlObjectDeployer XmlObjectDeployer
		{
			get { return Session.ObjectDataManager.XmlObjectDeployer; }
		}

		public ObjectDataManagment.Categories.IDeployer CategoryDeployer
		{
			get { return Session.ObjectDataManager.CategoriesManager.Deployer; }
		}
	}
}
