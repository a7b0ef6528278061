/*
 * Installs the module's schema on the server inside one transaction. Install imports the embedded
 * XML category definition with its localized resources, appends the user-group category as a
 * parent of the access-control group category, and then commits. Any failure is wrapped in an
 * installation error, traced and rethrown. UserGroupCategory holds the fixed identifiers of that
 * category and its two Unicode properties.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting.Lifetime;
using FDAC = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using FDR = Dravodor.JalmeZo.ApplicationServer.Resources;
using FDC = Dravodor.JalmeZo.ApplicationServer.Converters;
using FT = Dravodor.TemplateLibrary;


namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	internal static class SchemaValidator
	{
		/// <summary>
		/// xmlFileName is a manifest resource name in this assembly. A null resourcesFileName
		/// imports without localization resources. isCategories chooses the category deployer over
		/// the generic object deployer.
		/// </summary>
		public static void _ImportXMLData(FD.ISession session, string xmlFileName, string resourcesFileName, bool isCategories)
		{
			using (FD.IO.StreamEx xmlStream = new FD.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
			{
				FDR.ResourceManager resourceManager = (resourcesFileName == null) ? null : new FDR.ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
				try
				{
					if (isCategories)
						session.ObjectDataManager.CategoriesManager.Deployer.Import(xmlStream, resourceManager, false);
					else
						session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xmlStream, resourceManager);
				}
				finally
				{
					// The finally block releases the resource manager even when the import throws.
					FT.Disposable.TryDisposeAndClear(ref resourceManager);
				}
			}
		}


		public static void Install(FD.ISession session)
		{
			// The outer handler traces the wrapped installation error and rethrows that same
			// exception object unchanged.
			try
			{
				try
				{
					using (new FD.ExecutionTimeTrace(TraceSource.Instance, Resource.SchemaSplushing))
					using (FD.ITransaction transaction = session.TransactionManager.BeginTransaction())
					{
						// The ClientSponsor renews the remoting lease of the transaction while the
						// import runs. The double cast is needed because ITransaction is not
						// statically a MarshalByRefObject.
						ClientSponsor transactionSponsor = new ClientSponsor();
						transactionSponsor.Register((MarshalByRefObject)(object)transaction);

						_ImportXMLData(session, "Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Schema.xml", "Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Schema", true);

						session.ObjectDataManager.CategoriesManager.AppendParentCategories(FDAC.Schema.Categories.CategoryGroupOID, new DS.OID[] { UserGroupCategory.OID });

						// Commit is reached only if every import step succeeded. On an exception,
						// the using block disposes the transaction without committing it.
						transaction.Commit();
						transactionSponsor.Close();
					}
				}
				catch (Exception e)
				{
					throw new ApplicationException(Resource.InstallationSchemaError, e);
				}
			}
			catch (Exception ex)
			{
				TraceSource.Instance.TraceError(ex.ToString());
				throw;
			}
		}


		/// <summary>
		/// Schema
		/// </summary>
		public static class UserGroupCategory
		{
			public readonly static DS.OID OID = FDC.OID.FromString("00000004EFC73D71533343878DDAD0797E851399");
			public readonly static DS.TPropertyTag DirectoryServiceURL = new DS.TPropertyTag(
					0x001F /*PT_UNICODE*/,
					unchecked((short)0x9374) /*DirectoryServiceURL*/);
			public readonly static DS.TPropertyTag DirectoryServiceUserGroup = new DS.TPropertyTag(
					0x001F /*PT_UNICODE*/,
					unchecked((short)0x9375) /*DirectoryServiceUserGroup*/);
		}
	}
}
