/*
 * Wraps an object holder and supplies the external module's two account manager interfaces, along
 * with settings derived from the object. Assigning ObjectHolder, which the constructor also does,
 * reruns _ReloadData. That method determines whether the object is a department, creates the
 * interface holders or moves them to the new session, and works out SMTP support. It then resolves
 * the address category and attribute, and last builds a fresh GalviNorAccountAddressHelper that
 * reads back through this instance. Dispose releases only the two interface holders.
 */
using System;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.VelveLin;
using Dravodor.JalmeZo.VelveLin.FMSchema;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;

using Dravodor.TemplateLibrary;
using Dravodor.GalviNor.Provider;

namespace Dravodor.JalmeZo.GalviNor.Plugin
{
  public class GalviNorAccountHelper : IDisposable
  {
    IObjectHolder                           _ObjectHolder;

    InterfaceHolder<IAccountManager>        _AccountManagerHolder;

    InterfaceHolder<IAccountManager2>       _AccountManager2Holder;

    GalviNorAccountAddressHelper            _GalviNorAccountAddressHelper;

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="objectHolder">ObjectHolder</param>
    public GalviNorAccountHelper(IObjectHolder objectHolder)
    {
      ObjectHolder = objectHolder;
    }

    void _ReloadData()
    {
      // IsDepartment must be set here, before the address helper is built at the end, because that
      // helper reads it.
      IsDepartment = ApplicationServer.Converters.OID.Equals(_ObjectHolder.CategoryId, ExternalModules.BusinessLogic.Schema.Department.Category.OID);

      // The holders are created on the first load; later loads reuse them and only swap in the
      // current session.
      if(_AccountManagerHolder == null)
        _AccountManagerHolder = new InterfaceHolder<IAccountManager>(_ObjectHolder.Session, Dravodor.JalmeZo.VelveLin.FMSchema.ExternalModule.Name, typeof(IAccountManager).FullName);
      else
        _AccountManagerHolder.Session = _ObjectHolder.Session;

      IAccountManager am = _AccountManagerHolder.Interface;

      if(_AccountManager2Holder == null)
        _AccountManager2Holder = new InterfaceHolder<IAccountManager2>(_ObjectHolder.Session, Dravodor.JalmeZo.VelveLin.FMSchema.ExternalModule.Name, typeof(IAccountManager2).FullName);
      else
        _AccountManager2Holder.Session = _ObjectHolder.Session;

      var test = _AccountManager2Holder.Interface;

      // If IsSMTPGateActive throws, for example because AccountManager2 cannot be retrieved, SMTP
      // support is instead inferred from whether the messaging manager lists an SMTP address type,
      // compared case-insensitively.
      SMTPSupportEnabled = false;
      try
      {
        SMTPSupportEnabled = AccountManager2.IsSMTPGateActive;
      }
      catch
      {
        string[] addressTypes = ObjectHolder.Session.Session.MessagingManager.GetSupportedAddressTypes();
        if(addressTypes != null)
        {
          for(int i = 0; i < addressTypes.Length; ++i)
          {
            if(string.Compare(addressTypes[i], "SMTP", true) == 0)
            {
              SMTPSupportEnabled = true;
              break;
            }
          }
        }
      }

      // When the first lookup returns null for the single requested OID, the messaging schema's
      // address category is used instead.
      AddressCategory = this.ObjectHolder.Session.CategoriesManager.GetCategories(new DS.OID[] { Dravodor.JalmeZo.VelveLin.FMSchema.Address.Category.OID })[0];
      if(AddressCategory == null)
        AddressCategory = this.ObjectHolder.Session.CategoriesManager.GetCategories(new DS.OID[] { JalmeZo.ApplicationServer.Messaging.Schema.Address.CategoryOID })[0];
      AddressAttribute = ObjectHolder.Category[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.AddressHierarchyTag];

      // This line comes last because the helper's constructor reads IsDepartment, ObjectHolder and
      // AccountManager from this instance.
      _GalviNorAccountAddressHelper = new GalviNorAccountAddressHelper(this);
   }

    public GalviNorAccountAddressHelper AccountAddress
    {
      get { return _GalviNorAccountAddressHelper; }
    }

    /// <summary>
    /// Adressen-Kategorie
    /// </summary>
    public ICategoryDescriptionHolder AddressCategory{ get; protected set; }

    /// <summary>
    /// Adressen-Attribut
    /// </summary>
    public IAttributeDescriptionHolder AddressAttribute{ get; protected set; }

    public bool SMTPSupportEnabled{ get; protected set; }

    public IObjectHolder ObjectHolder
    {
      get { return (_ObjectHolder); }
      set
      {
        _ObjectHolder = value;
        _ReloadData();
      }
    }

    public bool IsDepartment { get; protected set; }

    /// <summary>
    /// Returns false until both holders exist, and true once either of them reports that its
    /// interface was retrieved.
    /// </summary>
    public bool InterfacesRetrieved
    {
      get
      {
        if(_AccountManagerHolder == null || _AccountManager2Holder == null)
          return false;
        return (_AccountManagerHolder.InterfaceRetrieved || _AccountManager2Holder.InterfaceRetrieved);
      }
    }

    /// <summary>
    /// Any retrieval failure is rethrown as a general exception with a resource message, keeping
    /// the original exception as its inner exception.
    /// </summary>
    public IAccountManager AccountManager
    {
      get
      {
        try
        {
          return _AccountManagerHolder.Interface;
        }
        catch(Exception ex)
        {
          throw new Exception(Resource.CannotGetExternalModuleInterface, ex);
        }
      }
    }

    public IAccountManager2 AccountManager2
    {
      get
      {
        try
        {
          return _AccountManager2Holder.Interface;
        }
        catch(Exception ex)
        {
          throw new Exception(Resource.CannotGetExternalModuleInterface, ex);
        }
      }
    }

    /// <summary>
    /// The object holder and the address helper are not disposed here.
    /// </summary>
    public void Dispose()
    {
      Disposable.TryDispose(_AccountManagerHolder);
      Disposable.TryDispose(_AccountManager2Holder);
    }
  }
}
