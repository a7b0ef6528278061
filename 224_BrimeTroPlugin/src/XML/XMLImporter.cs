/*
 * Imports a document by getting a document importer from the external modules manager and copying
 * an XML file into the stream returned by its ImportFromXML.
 */
using System;
using System.IO;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace BrimeTro.Plugin.XML
{
	internal class XMLImporter
	{
		ISession _Session;

		/// <summary>
		/// A null session is rejected because every import goes through it.
		/// </summary>
		public XMLImporter(ISession session)
		{
			if (session == null)
				throw new ArgumentNullException("session");
			_Session = session;
		}

		public void ImportFromFile(string fileName)
		{
	
			using (IDocumentImporter2 docImporter = (IDocumentImporter2)
				_Session.ExternalModulesManager.GetExternalModuleInterface(
				 "BrimeTro",
				typeof(IDocumentImporter2).ToString()))
			{
				using (Stream src = StreamAccessOptimizer.WrapStream(docImporter.ImportFromXML()))		
				{
					// The file is opened read-only and must already exist; both streams are
					// disposed before the importer.
					using (Stream dest = File.Open(fileName, FileMode.Open, FileAccess.Read))
					{
						Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy.Perform(dest, src, 262144);
					}
				}
			}
		}
	} // end of class XMLImporter
} // end of namespace
