/*
 * Loads the GeoLocations schema into the held session from XML embedded in this assembly. Deploy
 * sends three manifest resources through _ImportXMLData in a fixed order. Each call routes its
 * stream to the category deployer or to the object deployer, chosen by its flag. The constructor
 * only stores the session and trace source, and Dispose drops them, so Deploy has to run before
 * Dispose.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.GeoLocations
{
    class Deployer:IDisposable
    {

        SessionHolder _Session;
        System.Diagnostics.TraceSource _TraceSource;
        
        
        public Deployer(SessionHolder session, System.Diagnostics.TraceSource traceSource)
		{
			_Session = session;
			_TraceSource = traceSource;
		}


		// Deploy methods
		private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
		{
			// The wrapped resource stream and the optional resource manager are both disposed when
			// this block ends. A null resourcesFileName gives a null rm, which is passed on
			// unchanged.
			using (var pStreamEx = new ApplicationServer.IO.StreamExWrapper(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
			using (var rm = (resourcesFileName == null) ? null : new ApplicationServer.Resources.ResourceManager(resourcesFileName, System.Reflection.Assembly.GetExecutingAssembly()))
			{
				if (isCategories)
					_Session.CategoryManager.Deployer.Import(
						pStreamEx /* streamEx - поток данных для deployer-а */
					 , rm
					 , false
						);
				else
					_Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(
					   pStreamEx /* streamEx - поток данных для deployer-а */
					 , rm /* ресурсы объектов */
						);
			}
		}
		


        public void Deploy()
        {
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.GeoLocations.categories.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.GeoLocations.Resource", true);
            // The objects file is imported between the two category files. All three imports share
            // one resource base name for their localized strings.
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.GeoLocations.objects.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.GeoLocations.Resource", false);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.GeoLocations.category.object_with_geo.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.GeoLocations.Resource", true);

        }

         public void Dispose()
        {
            _Session = null;
            _TraceSource = null;
            GC.SuppressFinalize(this);
        }
    }
}
