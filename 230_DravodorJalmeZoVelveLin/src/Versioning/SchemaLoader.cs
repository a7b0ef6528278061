/*
 * Loads this module's schema into the server inside one transaction. The base class receives the
 * module name and a fixed number. LoadSchema first loads the component schema, then imports
 * several embedded XML resources, each paired with a resource manager of the same base name for
 * localized text. Tasks is imported without one, and one category file is imported through the
 * category deployer. The transaction is committed only when every import succeeds. A failure is
 * traced and rethrown as ApplicationException, and the finally block disposes every stream and
 * resource manager that was created. After the transaction, the address book view is deployed and
 * SchemaValidator.FixSchema migrates legacy categories.
 */
using System;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.VelveLin.Components.Schema;
using Dravodor.JalmeZo.VelveLin.FMSchema;
using Dravodor.JalmeZo.VelveLin.Views.Schema.Addressbook;

namespace Dravodor.JalmeZo.VelveLin.Versioning
{
  internal class SchemaLoader : SchemaVersionUpdater
  {
    public SchemaLoader(ISession session)
      : base(session, FMSchema.ExternalModule.Name, 44)
    { }

#pragma warning disable 618
    public override void LoadSchema(ISession session)
#pragma warning restore 618
    {
      SessionHolder sh = new SessionHolder(session);

      TraceSources.Main.Instance.TraceInformation(Resource.SchemeLoading);
      // These are declared outside the try so the finally block can dispose whatever was created
      // before a failure; null checks skip the ones that were never reached.
      StreamEx stObject = null;
      StreamEx stFMHelp = null;
      StreamEx stReceiveErrors = null;
      StreamEx stTasks = null;
      StreamEx stCoWithBoxAddress = null;
      ResourceManager rm1 = null, rm2 = null, rm3 = null, rm5 = null;
      // Commit is reached only after all imports succeed; on any exception the transaction is
      // disposed without Commit being called.
      using (ITransaction tr = sh.TransactionManager.BeginTransaction())
      {
        try
        {
          TraceSources.Main.Instance.TraceInformation(Resource.SchemeCategoriesLoading);

          // The component schema is loaded first, in the same transaction as the XML imports that
          // follow.
          Components.Schema.SchemaLoader.LoadSchema(session, TraceSources.Main.Instance);

          // Resource names must match the embedded names exactly; GetManifestResourceStream
          // returns null when no resource has that name.
          stObject = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.VelveLin.Object.xml"));
          rm1 = new ResourceManager("Dravodor.JalmeZo.VelveLin.Object", Assembly.GetExecutingAssembly());
          sh.XmlObjectDeployer.LocalizableImport(stObject, rm1);

          stFMHelp = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.VelveLin.fmhelp.xml"));
          rm2 = new ResourceManager("Dravodor.JalmeZo.VelveLin.fmhelp", Assembly.GetExecutingAssembly());
          sh.XmlObjectDeployer.LocalizableImport(stFMHelp, rm2);

          stReceiveErrors = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.VelveLin.Notifications.Schema.ReceiveError.xml"));
          rm3 = new ResourceManager("Dravodor.JalmeZo.VelveLin.Notifications.Schema.ReceiveError", Assembly.GetExecutingAssembly());
          sh.XmlObjectDeployer.LocalizableImport(stReceiveErrors, rm3);

          stTasks = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.VelveLin.Tasks.Schema.Tasks.xml"));
          // Tasks is imported with a null resource manager, so no localized strings are supplied
          // for it.
          sh.XmlObjectDeployer.LocalizableImport(stTasks, null);

          stCoWithBoxAddress = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.VelveLin.BusinessLogic.Department.Schema.Category.ObjectWithGalviNorAddressPrefix.xml"));
          rm5 = new ResourceManager("Dravodor.JalmeZo.VelveLin.BusinessLogic.Department.Schema.Category.ObjectWithGalviNorAddressPrefix", Assembly.GetExecutingAssembly());
          sh.CategoryDeployer.Import(stCoWithBoxAddress, rm5, true);

          TraceSources.Main.Instance.TraceInformation(Resource.SchemeCategoriesLoadingFinished);
          TraceSources.Main.Instance.TraceInformation(Resource.SchemeDataLoading);
          TraceSources.Main.Instance.TraceInformation(Resource.SchemeDataLoadingOver);
          tr.Commit();
        }
        catch (Exception x)
        {
          // The message carries the full x.ToString() text, including the stack trace, and no
          // inner exception is attached to the new exception.
          string strError = string.Format(Resource.ErrorShemeLoading, x.ToString());
          TraceSources.Main.Instance.TraceInformation(strError);
          throw new ApplicationException(strError);
        }
        finally
        {
          if (stObject != null)
          {
            stObject.Dispose();
            stObject = null;
          }
          if (rm1 != null)
          {
            rm1.Dispose();
            rm1 = null;
          }
          if (stFMHelp != null)
          {
            stFMHelp.Dispose();
            stFMHelp = null;
          }
          if (stReceiveErrors != null)
          {
            stReceiveErrors.Dispose();
            stReceiveErrors = null;
          }
          if (stTasks != null)
          {
            stTasks.Dispose();
            stTasks = null;
          }
          if (stCoWithBoxAddress != null)
          {
            stCoWithBoxAddress.Dispose();
            stCoWithBoxAddress = null;
          }
          if (rm2 != null)
          {
            rm2.Dispose();
            rm2 = null;
          }
          if (rm3 != null)
          {
            rm3.Dispose();
            rm3 = null;
          }
          if (rm5 != null)
          {
            rm5.Dispose();
            rm5 = null;
          }
        }
      }

				// This runs only when the transaction block completed, since a failure rethrows,
				// and it runs after that transaction has been disposed.
				Views.Schema.Addressbook.Deployer.Deploy(sh.Session);

        // Category migration runs last, once the schema and the view are in place.
        SchemaValidator.FixSchema(sh.Session);

      TraceSources.Main.Instance.TraceInformation(Resource.SchemeLoadingFinished);
    }
  }
}
