using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using ESchema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using ARSchema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema;
using ACSchema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;


using Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.EntryPoint;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;

namespace Dravodor.JalmeZo.BusinessLogic.BusinessLogic2.DepartmentManagement2
{
  /// <summary>
  /// Interface for department management.
  /// </summary>
  internal interface IDepartmentManagement2 : IDepartmentManagement
  {
    ///<summary>
    /// Creates an associated user for the provided <see cref="Object"/> and places the id into a specified <see cref="Property"/> on the passed <c>Object</c>.
    /// <br/>
    /// </summary>
    /// <remarks>
    /// <para>
    /// The created User is pretty much a normal user, it can log and belongs to certain roles.
    /// The user is based on the other <c>Object</c>, his properties will be a copy of the other <c>Object</c>'s properties.
    /// </para>
    /// <para>
    /// <b>Users must not be confused with association.</b> Associations are only part of the ordinary relation, but with user you will have full access to the Department(the department must HasEntryPoint). Rights will be described in JalmeZo manuals.
    /// </para>
    /// <para>
    /// <b>Users</b> are something like links to departments, they point to one
    /// department only,there is exactly 1 user per department.
    /// </para>
    /// </remarks>
    OID CreateAssociatedUser(OID departmentOID);

    /// <summary>
    /// If creation property <s>Account</s>(DepartmentAccount) from <s>parentDepartmentID</s> if yes - gets information it
    /// and checks quantity of sub department which is created and compare with maximum number.
    /// </summary>
    /// <param name="parentDepartmentID">
    /// Object Identifier (<see cref="OID"/>) of department that will be created.
    /// </param>
    /// <param name="departmentName">Display Name specified for a new department.</param>
    /// <returns>
    /// <c>true</c> if can be added else - <c>false</c>.
    /// </returns>
    /// <exception cref="LicenseLimitException">
    /// jalmezo system has been working only with limitated number of departments(departments).
    /// </exception>
    bool DepartmentCreationAllowedByLicense(OID parentDepartmentID, string departmentName);
  }

  /// <summary>
  /// Department management that can also create the single login account tied to a department.
  /// </summary>
  internal class DepartmentManagement2 : 
    Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.DepartmentManagement,
    Dravodor.JalmeZo.BusinessLogic.IDepartmentManagement2
  {
    private Controller _Controller;
    /// <summary>
    /// Initializes a new instance of the <see cref="DepartmentManagement2"/> class.
    /// </summary>
    /// <param name="session">The session.</param>
    /// <param name="controller">The controller.</param>
    public DepartmentManagement2(ISession session,
      Controller controller, IEntryPointCreator entryPointCreator)
      : base(session, entryPointCreator)
    {
      _Controller = controller;
    }

    #region IDepartmentManagement2 Members

    public bool DepartmentCreationAllowedByLicense(OID parentDepartmentID, string departmentName)
    {
      ExternalModules.BusinessLogic.BusinessLogic2.DepartmentLicensing licensing = new ExternalModules.BusinessLogic.BusinessLogic2.DepartmentLicensing(this._Session);
      return licensing.DepartmentCreationAllowedByLicense(parentDepartmentID, departmentName);
    }

    /// <summary>
    /// Throws ObjectNotExists when the department cannot be read. The user gets an entry point from
    /// Folder and a department from Department only if those are set.
    /// </summary>
    public OID CreateAssociatedUser(OID departmentOID)
    {
      ObjectProperty[] departmentProps =
        _Session.ObjectDataManager.GetProperties(
          departmentOID,
          new TPropertyTag[] {
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
            ExternalModules.BusinessLogic.Schema.Department.Attributes.Folder.Tag,
            ExternalModules.BusinessLogic.Schema.Department.Attributes.Department.Tag
          });
      if(departmentProps == null)
        throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists(
          departmentOID.ToStringRepresentation());
      string userName =
        departmentProps[0].PropertyTag.Type == Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName.Type ?
          departmentProps[0].Value.GetstrVal() :
          string.Empty;
      // Falls back to the OID text so the full name is never empty.
      if(string.IsNullOrEmpty(userName))
        userName = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(departmentOID);
      UserInfo newUser = new UserInfo();
      newUser.AccountOptions = AccountOptions.UserCannotChangePassword | AccountOptions.PasswordNeverExpires;
      // n.b. we want that user name will be guid - in order avoid name collision with other
      // department user names
      newUser.Login = departmentOID.ToStringRepresentation();
      // display name obtained from department display name.
      newUser.FullName = userName;
      // When a transaction is already open this call returns null, and the caller commits instead.
      using (ITransaction needCommitTransaction = this._Session.TransactionManager.BeginTransactionIfNotExist())
      {
        OID userOID = _Session.AccessControlManager.UserManagment.Create(newUser);
        using (ObjectPropertiesHolder holder = new ObjectPropertiesHolder(_Session))
        {
          // Columns follow the requested tag order: DisplayName, Folder, Department.
          if (departmentProps[1].PropertyTag.Type ==
            ExternalModules.BusinessLogic.Schema.Department.Attributes.Folder.Tag.Type)
          {
            holder.AddProperties(userOID, 
              ObjectPropertyBuilder.Create(departmentProps[1].Value.GetoidVal(), ACSchema.PropertyTags.UserEntryPoint));
          }
          holder.AddProperties(
            userOID,
            ObjectPropertyBuilder.Create(
              ExternalModules.BusinessLogic.Schema.DepartmentAccount.Category.OID,
              Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));

          if (departmentProps[2].PropertyTag.Type ==
            ExternalModules.BusinessLogic.Schema.Department.Attributes.Department.Tag.Type)
          {
            holder.AddProperties(
              userOID,
              ObjectPropertyBuilder.Create(
                departmentProps[2].Value.GetoidVal(),
                ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag));
          }
          // The back link is written in the same batch, so UpdateAssociatedUsers below can find
          // the user through LinkedEmployee.
          holder.AddProperties(departmentOID, 
            ObjectPropertyBuilder.Create(userOID, ExternalModules.BusinessLogic.Schema.Department.Attributes.LinkedEmployee.Tag));
          holder.SetProperties();
        }

        // update user names
        this._Controller.UserUpdater.UpdateAssociatedUsers(
          departmentOIDs: OIDExtensions.CreateArray(departmentOID, 1),
          updateFlags: UserUpdater.UpdateFlags.All);
        
        // Commits only a transaction opened here.
        if (needCommitTransaction != null)
          needCommitTransaction.Commit();
        return userOID;
      }
    }
    #endregion
  }
}
