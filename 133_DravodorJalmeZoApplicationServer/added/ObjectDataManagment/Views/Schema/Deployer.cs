using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema
{
	/// <summary>
	/// Deploys the views schema (the view categories and their attributes) from the XML embedded
	/// in this assembly, like the other schema deployers run at server start.
	/// </summary>
	internal class Deployer
	{
		private readonly ISession _Session;

		public Deployer(ISession session)
		{
			_Session = session;
		}

		public void Deploy()
		{
			_ImportXMLData("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.Category.xml",
				"Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.Category");
		}

		private void _ImportXMLData(string xmlFileName, string resourcesFileName)
		{
			using (StreamEx xmlStream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
			using (ResourceManager resources = new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly()))
			{
				_Session.ObjectDataManager.CategoriesManager.Deployer.Import(xmlStream, resources, false);
			}
		}
	}
}
