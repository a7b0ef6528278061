/*
 * Imports the schema resources embedded in this assembly into the session's category and object
 * stores, then fills in defaults that are still unset. Deploy calls _ImportXMLData once per
 * resource, in a fixed order. Each call opens a manifest resource stream and, when a resource base
 * name is given, a resource manager for localized strings. A flag then sends the stream to the
 * category deployer or to the localizable object deployer. After the imports, Deploy writes
 * default DKIM settings on the mail server root and a start time for the logs archiving task, but
 * only where no value is present.
 */
using System;
using System.Reflection;

using DS;
using Dravodor.JalmeZo.ApplicationServer.IO;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema
{
	public class Deployer : IDisposable
	{
		/// <summary>
		/// Deploy reads this session holder for every import and property call. Dispose sets it to
		/// null, so Deploy must run before Dispose.
		/// </summary>
		private SessionHolder _Session;
		public Deployer(SessionHolder session)
		{
			_Session = session;
		}

		/// <summary>
		/// xmlFileName is a manifest resource name in the executing assembly. resourcesFileName may
		/// be null, in which case the import runs with a null resource manager. isCategories
		/// selects the category deployer instead of the object deployer.
		/// </summary>
		private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
		{
			System.IO.Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName);
			using (StreamEx xmlStreamEx = new StreamExWrapper(xmlStream))
			{
                // The resource manager is built from the base name and this assembly. The finally
                // below disposes it and clears the variable even when the import throws.
                ApplicationServer.Resources.ResourceManager resourceManager = resourcesFileName == null ? null
                    : new ApplicationServer.Resources.ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());

                try
				{
					if (isCategories)
					{
						_Session.CategoryManager.Deployer.Import(xmlStreamEx, resourceManager, false);
                    }
					else
					{
						_Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xmlStreamEx, resourceManager);
                    }
				}
				finally
				{
                    Disposable.TryDisposeAndClear(ref resourceManager);
                }
            }
		}

		public void Deploy()
		{
            // The imports run one after another in the order written here. An exception from any
            // of them propagates and skips the remaining imports and the default-setting steps.
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.DKIM.Category.xml", "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.DKIM.Category", true);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Categories.xml", "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Categories", true);

			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Objects.xml", 
                "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Objects", false);

            // This object resource has no localized resource set, so it is imported with a null
            // resource manager.
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Object.InternetMailServer.xml", null, false);
            
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Tasks.Schema.Tasks.xml", 
                "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Tasks.Schema.Tasks", false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.TemplateMessages.Objects.ErorrAuhenticationMessage.xml", "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.TemplateMessages.Objects.ErorrAuhenticationMessage", false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.TemplateMessages.Objects.SuccessfulAuhenticationMessage.xml", "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.TemplateMessages.Objects.SuccessfulAuhenticationMessage", false);
            
            // This is a category import with no localized resource set.
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.ObtelixCertificateSchema.OBTELIXCertificateCategorie.xml", null, true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.EventLogDictionary.InternetMailServerLogFolder.xml", "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.EventLogDictionary.InternetMailServerLogFolder", false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Tasks.Schema.LogsArchiver.LogsArchiver.xml", "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Tasks.Schema.LogsArchiver.LogsArchiver", false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.inethelp.xml", "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.inethelp", false);

            // Both DKIM attributes are read in one call. properties[0] and properties[1]
            // correspond to the two requested tags in that order.
            DS.ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(MailServer.Objects.MailServerRootOID, new DS.TPropertyTag[] { DKIM.Attributes.SignedHeadersList.Tag, DKIM.Attributes.SelectorSubdividingTheNamespace.Tag });
            if (properties != null)
            {
                System.Collections.Generic.List<DS.ObjectProperty> propsToUpdate = new System.Collections.Generic.List<DS.ObjectProperty>();
                // A returned tag that differs from the requested one means the property is not
                // set, and only then is the default header list written. An existing value is
                // never overwritten, so running Deploy again keeps values already stored.
                if (!DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, DKIM.Attributes.SignedHeadersList.Tag))
                {
                    string[] headerFields = new string[] { "mime-version", "from", "date", "message-id", "subject", "to" };
                    propsToUpdate.Add(ObjectPropertyBuilder.Create(headerFields, DKIM.Attributes.SignedHeadersList.Tag));
                }

                if (!DS.TPropertyTagExtensions.IsEquals(properties[1].PropertyTag, DKIM.Attributes.SelectorSubdividingTheNamespace.Tag))
                {
                    // The selector defaults to "dkim" under the same rule: it is written only when
                    // the stored tag does not match.
                    propsToUpdate.Add(ObjectPropertyBuilder.Create("dkim", DKIM.Attributes.SelectorSubdividingTheNamespace.Tag));
                }

                // SetProperties is called only when at least one of the two defaults is needed.
                if (propsToUpdate.Count > 0)
                {
                    _Session.ObjectDataManager.SetProperties(MailServer.Objects.MailServerRootOID, propsToUpdate.ToArray());
                }
            }

            DS.ObjectProperty[] propertiesLogArchivingTask = _Session.ObjectDataManager.GetProperties(Objects.InternetMailLogsArchivingTask, new DS.TPropertyTag[] { PropertyTags.StartTime });
		    // The start time is written only when it is present and null-typed. A missing result,
		    // or any non-null value, leaves it unchanged.
		    if (propertiesLogArchivingTask == null || propertiesLogArchivingTask.Length == 0 || propertiesLogArchivingTask[0].Value.Discriminator != DS.ptNull.ConstVal)
		        return;
            // DateTime.Today is the local date at midnight, so a run on day D schedules the first
            // archiving for midnight of D plus seven days.
            _Session.ObjectDataManager.SetProperties(
                Objects.InternetMailLogsArchivingTask, new DS.ObjectProperty[] {ObjectPropertyBuilder.Create(DateTime.Today.AddDays(7), PropertyTags.StartTime)});
        }

		/// <summary>
		/// Dispose only drops the session holder reference. It does not dispose the holder.
		/// </summary>
		public void Dispose()
		{
			_Session = null;
		}
	}
}
