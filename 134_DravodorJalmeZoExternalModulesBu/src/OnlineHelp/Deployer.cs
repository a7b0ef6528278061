/*
 * Installs the online help content from XML resources embedded in this assembly. Deploy imports,
 * in order, the help categories, the objects and the help data, each through _ImportXMLData with a
 * resource set for localized strings.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

using RM = Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.OnlineHelp
{
	internal class Deployer : IDisposable
	{
		SessionHolder _Session;
		TraceSource _TraceSource;
		
		public Deployer (SessionHolder session, TraceSource traceSource)
		{
			_Session = session;
			_TraceSource = traceSource;
		}
		
		#region Utilities
		
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
		void _ImportXMLData (string xmlFileName, string resourcesFileName, bool isCategories)
		{
			// Category files go to the category deployer and other files to the localizable object
			// import. The resource manager is created only when a resource name is given, and the
			// finally block disposes it even if the import throws.
			using (StreamEx stream = new StreamExWrapper (Assembly.GetExecutingAssembly ().GetManifestResourceStream (xmlFileName)))
			{
				RM resources = resourcesFileName == null ? null : new RM (resourcesFileName, Assembly.GetExecutingAssembly ());
				try
				{
					if (isCategories)
						_Session.CategoryManager.Deployer.Import(stream, resources, false);
					else
						_Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport (stream, resources);
				}
				finally
				{
					Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear (ref resources);
				}
			}
		}
		
		#endregion
		#region Methods
		
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public void Deploy ()
		{
			// The category file is imported first, so the object imports that follow run against
			// categories already deployed.
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.BusinessLogic.OnlineHelp.categories.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.OnlineHelp.Resource", true);
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.BusinessLogic.OnlineHelp.objects.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.OnlineHelp.Resource", false);
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.BusinessLogic.OnlineHelp.help.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.OnlineHelp.help", false);
		}
		#endregion
		
		#region IDisposable Members
		
		/// <summary>
		/// Only drops the references; the session and trace source themselves are not disposed
		/// here.
		/// </summary>
		public void Dispose ()
		{
			_Session = null;
			_TraceSource = null;
			GC.SuppressFinalize (this);
		}
		#endregion
	}
}
