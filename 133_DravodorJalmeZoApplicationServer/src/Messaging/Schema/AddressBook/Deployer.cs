/*
 * Deploys the address book schema: three category documents first, then the global address book
 * objects. Each document is read from a manifest resource of the executing assembly and localized
 * with the resource set of the same base name. Deploy writes start and finish trace messages
 * around the imports. _ImportXMLData chooses the categories deployer or the localizable object
 * import by its flag and disposes the resource manager afterwards.
 */
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.IO;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Views;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook
{
  class Deployer
  {
    protected ISession _Session;

    /// <summary>
    /// Exposes the constructor's session. The deployer never disposes it.
    /// </summary>
    public ISession Session
    {
      get
      {
        return _Session;
      }
    }

    #region Ctor

    public Deployer(ISession session)
    {
      _Session = session;
    }
    #endregion

    #region Public methods

    /// <summary>
    /// An exception from any import stops the remaining imports and the finish trace message.
    /// </summary>
    public void Deploy()
    {
      TraceSource.Instance.TraceInformation(Views.Addressbook.Resource.StartLoadView);

      _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Category.FAB.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Category.FAB", true);
      _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Category.AddressBookServerInfo.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Category.AddressBookServerInfo", true);
      _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Category.GlobalAddressBook.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Category.GlobalAddressBook", true);

      _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Objects.GlobalAddressBook.xml", "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook.Objects.GlobalAddressBook", false);

      TraceSource.Instance.TraceInformation(Views.Addressbook.Resource.FinishLoadView);
    }
    #endregion

    #region Non-public methods

    /// <summary>
    /// Categories are imported with false as the third argument, and objects through the
    /// two-argument LocalizableImport. A null resourcesFileName passes no resource manager.
    /// </summary>
    private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
    {
      using (StreamEx importFile = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
      {
        ResourceManager resourceManager = (resourcesFileName == null) ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
        try
        {
          if (isCategories)
            Session.ObjectDataManager.CategoriesManager.Deployer.Import(importFile, resourceManager, false);
          else
            Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(importFile, resourceManager);
        }
        finally
        {
          if (resourceManager != null)
          {
            resourceManager.Dispose();
            resourceManager = null;
          }
        }
      }
    }
    #endregion
  }
}
