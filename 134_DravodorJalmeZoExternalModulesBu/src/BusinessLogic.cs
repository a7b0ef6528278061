/*
 * Gives a user session access to employee management, department management and access-control
 * queries. The constructor builds entry point helpers from the session's object data manager and
 * passes them, with the session, to the two manager objects that the properties return.
 * GetAllInheritedChildren starts from the given parents and walks down level by level through
 * _DoQuery. At each level it keeps the objects whose ParentObjectOID is in that level and whose
 * InheritACLFromParent flag exists and is not 0. RecursiveChangeOwner hands its work to a
 * Publisher built on the same session and then writes a trace line.
 */
using System.Collections.Generic;
using Ch.Elca.Iiop.Idl;
using BL = Dravodor.JalmeZo.BusinessLogic.BusinessLogic2;
using ACL = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using ACLRoles = Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles;

using Dravodor.InternetMail;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using TL = Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic
{
  /// <summary>
  /// Implements Business Logic of Dravodor.JalmeZo server.
  /// </summary>
  [
    SupportedInterface(typeof(CallaTia.IBusinessLogic)),
  ]
  internal class BusinessLogic : ApplicationServer.Implementation.XInterface,
    CallaTia.IBusinessLogic,
    Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2
  {
    /// <summary>
    /// Shared by both managers and used by _DoQuery for every child lookup.
    /// </summary>
    private Dravodor.JalmeZo.ApplicationServer.ISession _Session;

    private BusinessLogic2.EmployeeManagement _EmployeeManagement;
    private BusinessLogic2.DepartmentManagement _DepartmentManagement;

    #region constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="BusinessLogic"/> class.
    /// </summary>
    /// <param name="userSession">The user session.Non-null value.</param>
    /// <param name="controller">Controller.</param>
    public BusinessLogic(
      Dravodor.JalmeZo.ApplicationServer.ISession userSession, BL::DepartmentManagement2.Controller controller)
      : base(TraceSources.Main.Instance)
    {
      this._Session = userSession;
      
      // The session must be non-null, because it is dereferenced here before any other use.
      ApplicationServer.ObjectDataManagment.IObjectDataManager dataManager = userSession.ObjectDataManager;
      BusinessLogic2.EntryPoint.CommonSettings commonSettings =
        new BusinessLogic2.EntryPoint.CommonSettings(dataManager);
      BusinessLogic2.EntryPoint.EntryPointCreatorForUser entryPointCreatorForUser =
        new BusinessLogic2.EntryPoint.EntryPointCreatorForUser(dataManager);

      // The find helper and the per-user creator go only to employee management.
      BusinessLogic2.EntryPoint.EntryPointFind entryPointFind =
        new BusinessLogic2.EntryPoint.EntryPointFind(commonSettings, dataManager);

      this._EmployeeManagement = new Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.EmployeeManagement(
        this._Session,
        entryPointFind,
        entryPointCreatorForUser);


      // Department management gets its own creator, built from the same data manager.
      BusinessLogic2.EntryPoint.EntryPointCreator entryPointCreator =
        new BusinessLogic2.EntryPoint.EntryPointCreator(dataManager);

      this._DepartmentManagement = new Dravodor.JalmeZo.BusinessLogic.BusinessLogic2.DepartmentManagement2.DepartmentManagement2(
        this._Session,
        controller,
        entryPointCreator);

    } 
    #endregion

    #region Implementation of the IBusinessLogic2System
    public Dravodor.JalmeZo.BusinessLogic.IEmployeeManagement EmployeeManagement
    {
      get { return _EmployeeManagement; }
    }

    public Dravodor.JalmeZo.BusinessLogic.IDepartmentManagement DepartmentManagement
    {
      get { return _DepartmentManagement; }
    }
    #endregion

    #region GetAllInheritedChildren
    public DS.OID[] GetAllInheritedChildren(DS.OID[] parentOIDs)
    {
      try
      {
        if (parentOIDs == null)
          throw new System.ArgumentNullException("parentOIDs");
        if(parentOIDs.Length == 0)
          throw new System.ArgumentException("parentOIDs.Length == 0", "parentOIDs");
        // Results are de-duplicated with the OID comparer, so an object reached through several
        // parents appears once. The returned order is not defined.
        HashSet<DS.OID> result = new HashSet<DS.OID>(OID.EqualityComparer.Instance);
        // The result also includes the parents themselves. For example, if parents {A} have
        // inheriting children B and C, and B has an inheriting child D, the result is {A, B, C,
        // D}.
        _DoQuery(parentOIDs, result);
        DS.OID[] array = new DS.OID[result.Count];
        result.CopyTo(array);
        return array;
      }
      catch(System.Exception exc)
      {
        throw exc;
      }
    }

    /// <summary>
    /// Recurses once per level and stops when a level returns no children.
    /// </summary>
    private void _DoQuery(DS.OID[] objectOIDs, HashSet<DS.OID> result)
    {
      if(objectOIDs == null || objectOIDs.Length == 0)
        return;
      List<DS.OID> allOIDs = new List<DS.OID>();
      for (int oidIndex = 0; oidIndex < objectOIDs.Length; oidIndex++)
      {
        // Add returns false for an OID that is already collected, so it is not queried again. This
        // stops cycles from recursing forever.
        if(result.Add(objectOIDs[oidIndex]))
        {
          allOIDs.Add(objectOIDs[oidIndex]);
        }
      }
      DS.ObjectProperty multivalued = new DS.ObjectProperty();
      multivalued.PropertyTag = ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID;
      // Marks the tag as multi-valued so a single restriction can carry the whole list of OIDs for
      // this level.
      multivalued.PropertyTag.Type |= DS.ptfMultiValue.ConstVal;
      multivalued.Value.SetMVoidVal(allOIDs.ToArray());

      // Combines three conditions: the parent is in this level, InheritACLFromParent exists, and
      // InheritACLFromParent is not 0.
      TableRestrictionHelper helper = new TableRestrictionHelper(
    0,
    new IRestrictionHelper[]
      {
        new PropertyRestrictionHelper(
          ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID,
          multivalued, DS.relopEQ.ConstVal),
        new ExistRestrictionHelper(ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.InheritACLFromParent),
        new PropertyRestrictionHelper(
          ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.InheritACLFromParent, 
          0, DS.relopNE.ConstVal),
      });

      // The children found here become the next level for the recursive call.
      DS.OID[] childOIDs = this._Session.ObjectDataManager.GetObjectsInContainers(
        null, helper.GetTableRestriction(), default(DS.SortOrderSet));
      _DoQuery(childOIDs, result);
    }
    #endregion
 
    #region InitializeLifetimeService
    /// <summary>
    /// Obtain a lifetime service object to control the lifetime policy for
    /// this instance.This implementation always returns <c>null</c>.
    /// </summary>
    /// <returns></returns>
    public override object InitializeLifetimeService()
    {
      // returning 'null' - the service has infinite life !!!
      return null;
    }
    #endregion

    #region RecursiveChangeOwner
    /// <summary>
    /// Recursively changes owner of all subordinates.
    /// </summary>
    public void RecursiveChangeOwner(
      DS.OID document, DS.OID newOwner, DS.OID newParent,
      params DS.TPropertyTag[] skipContainerTags)
    {
      var publisher = new Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentPublication.Publisher(this._Session);
      publisher.RecursiveChangeOwner(document, newOwner, newParent, skipContainerTags);
      string s = string.Format(
        "_RecursiveChangeOwner: document={0} publish ACL processing done", ApplicationServer.Converters.OID.ToString(document));
      // The trace is written only after the publisher returns without throwing.
      TraceSources.Main.Instance.TraceInformation(s);
    }
    #endregion
  }
}
