/*
 * Installs the module's schema into the application server by importing XML files embedded in this
 * assembly. _ImportXMLData opens a manifest resource stream and sends it either to the category
 * deployer or to the object deployer, passing a resource manager for localized text when a
 * resources name is given. Deploy runs the six imports in a fixed order, with each object import
 * coming after the category imports listed before it.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema
{
	public class Deployer : IDisposable
	{
		Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder _Session;
		System.Diagnostics.TraceSource _TraceSource;
		const String ResourceFileName_BasePath = "Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema.";
		public Deployer(Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder session, System.Diagnostics.TraceSource traceSource)
		{
			this._Session = session;
			this._TraceSource = traceSource;
		}

		/// <summary>
		/// The resource manager is disposed in the finally block even when the import throws; a
		/// null resources name skips localization.
		/// </summary>
		private void _ImportXMLData(string xmlFileName, String resourcesFileName, bool isCategories)
		{
			using (var Stream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
			{
				var Res = resourcesFileName == null ? null : new Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager(resourcesFileName, System.Reflection.Assembly.GetExecutingAssembly());
				try
				{
					if (isCategories)
						this._Session.CategoryManager.Deployer.Import(Stream, Res, false);
					else
						this._Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(Stream, Res);
				}
				finally
				{
					Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref Res);
				}
			}
		}

		public void Deploy()
		{
			// Resource names are the base namespace plus the file name, so they must match the
			// embedded resource names exactly, including spaces.
			_ImportXMLData(ResourceFileName_BasePath + "Category.TicketSystem.xml", ResourceFileName_BasePath + "Category.TicketSystem", true);
			_ImportXMLData(ResourceFileName_BasePath + "Object.TicketSystem.xml", ResourceFileName_BasePath + "Object.TicketSystem", false);

			_ImportXMLData(ResourceFileName_BasePath + "Category.Ticket Access record.xml", ResourceFileName_BasePath + "Category.Ticket Access record", true);
			_ImportXMLData(ResourceFileName_BasePath + "Category.Ticket.xml", ResourceFileName_BasePath + "Category.Ticket", true);
			_ImportXMLData(ResourceFileName_BasePath + "Category.Ticket.Dictionary.xml", ResourceFileName_BasePath + "Category.Ticket.Dictionary", true);
			_ImportXMLData(ResourceFileName_BasePath + "Objects.Ticket.Dictionary.xml", ResourceFileName_BasePath + "Objects.Ticket.Dictionary", false);
		}
		
		/// <summary>
		/// Only drops the references; the session and trace source are not disposed here.
		/// </summary>
		public void Dispose()
		{
			this._Session = null;
			this._TraceSource = null;
		}
	}
}
