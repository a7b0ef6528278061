/*
 * Collects mail address data for the object held by a GalviNorAccountHelper. ReloadAddresses reads
 * the object's address descriptions and keeps every address OID. It takes the account name,
 * location, address, OID and delivery flag from entries of type FMAIL, then asks the account
 * manager for that account's email address. The parent address comes from the host address for
 * departments, or from the linked department's prefix for other objects. The constructor runs both
 * loads, so the helper passed in must already have ObjectHolder, IsDepartment and AccountManager
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dravodor.JalmeZo.VelveLin;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.GalviNor.Plugin
{
  /// <summary>
  /// Extends the base address description with a box name, a location string and a flag for not
  /// receiving and delivering mail.
  /// </summary>
  internal class FMAILAddressDescription : AddressDescription2
  {
    internal FMAILAddressDescription(string boxName, string locationString, string address, string type, string dn, DS.OID oid, bool doNotReceiveAndDeliverMail)
      : base(address, type, dn, oid)
    {
      BoxName = boxName;
      LocationString = locationString;
      DoNotReceiveAndDeliverMail = doNotReceiveAndDeliverMail;
    }

    internal string LocationString { get; set; }
    internal string BoxName { get; set; }
    internal bool DoNotReceiveAndDeliverMail { get; set; }
  }

  public class GalviNorAccountAddressHelper
  {
    GalviNorAccountHelper _GalviNorAccountHelper;

    public GalviNorAccountAddressHelper(GalviNorAccountHelper galviNorAccountHelper)
    {
      _GalviNorAccountHelper = galviNorAccountHelper;
      ReloadAddresses();

      _ReloadParentAddress();
    }

    void _ReloadParentAddress()
    {
      ParentAddress = string.Empty;

      // A department takes its parent address from the account manager's host address, cut down by
      // AddressSubLastLevel. The return skips the department lookup below.
      if(_GalviNorAccountHelper.IsDepartment)
      {
        ParentAddress = Dravodor.JalmeZo.VelveLin.Address.Converters.GalviNorAddressBuilder.AddressSubLastLevel(_GalviNorAccountHelper.AccountManager.HostAddress);
        return;
      }

      // When the object has no department link, ParentAddress stays empty.
      if(!_GalviNorAccountHelper.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag].Exists)
        return;
      // The using block disposes the opened department object after its prefix has been read.
      using(var department = _GalviNorAccountHelper.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag].OpenObject())
      {
        ParentAddress = _GetDepartmentGalviNorAddress(department);
      }
    }

    /// <summary>
    /// Returns the department's address prefix attribute, or an empty string when that attribute is
    /// not set.
    /// </summary>
    string _GetDepartmentGalviNorAddress(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder department)
    {
      if(department[Dravodor.JalmeZo.VelveLin.FMSchema.BusinessLogic.Department.ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag].Exists)
        return department[Dravodor.JalmeZo.VelveLin.FMSchema.BusinessLogic.Department.ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag].StringValue;

      return string.Empty;
    }

    public string AccountName { get; protected set; }

    public string SelectionLocationString { get; protected set; }

    public bool DoNotReceiveAndDeliverMail { get; protected set; }

    public string Address { get; protected set; }

    public DS.OID[] ExistingAddressOIDs { get; protected set; }

    public string EmailAddress { get; protected set; }

    public string ParentAddress { get; protected set; }

    public DS.OID CurrentAddressOID { get; protected set; }

    /// <summary>
    /// Every output is reset first, so values from an earlier load do not carry over. If
    /// GetAddresses yields null, ExistingAddressOIDs stays null rather than becoming an empty
    /// array.
    /// </summary>
    public void ReloadAddresses()
    {
      AccountName = string.Empty;
      SelectionLocationString = string.Empty;
      Address = string.Empty;
      ExistingAddressOIDs = null;
      EmailAddress = string.Empty;
      CurrentAddressOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
      DoNotReceiveAndDeliverMail = false;
      FMAILAddressDescription[] externalModuleAddressDescription = null;
      GalviNorAccountPropertyControl.GetAddresses(_GalviNorAccountHelper.ObjectHolder, out externalModuleAddressDescription);

      if(externalModuleAddressDescription != null)
      {
        List<DS.OID> existingAddressOIDs = new List<DS.OID>();
        for(int i = 0; i < externalModuleAddressDescription.Length; ++i)
        {
          // Null entries are skipped and contribute no OID.
          if(externalModuleAddressDescription[i] == null)
            continue;
          existingAddressOIDs.Add(externalModuleAddressDescription[i].ObjectOID);

          // When several FMAIL entries exist, the last one that reaches the assignments sets all
          // the values.
          if(externalModuleAddressDescription[i].Type == "FMAIL")
          {
            // For a non-department, BoxName is preferred and Name is the fallback. If both are
            // empty, the entry is skipped, although its OID was already added above. For a
            // department, BoxName is taken as it is, even when empty.
            if(!_GalviNorAccountHelper.IsDepartment)
            {
              if(!string.IsNullOrEmpty(externalModuleAddressDescription[i].BoxName))
                AccountName = externalModuleAddressDescription[i].BoxName;
              else
              {
                if(string.IsNullOrEmpty(externalModuleAddressDescription[i].Name))
                  continue;

                AccountName = externalModuleAddressDescription[i].Name;
              }
            }
            else AccountName = externalModuleAddressDescription[i].BoxName;

            SelectionLocationString = externalModuleAddressDescription[i].LocationString;
            Address = externalModuleAddressDescription[i].Address;
            CurrentAddressOID = externalModuleAddressDescription[i].ObjectOID;
            DoNotReceiveAndDeliverMail = externalModuleAddressDescription[i].DoNotReceiveAndDeliverMail;
          }
        }

        ExistingAddressOIDs = existingAddressOIDs.ToArray();    

        try
        {
          // The lookup uses AccountName, which is still an empty string when no FMAIL entry set
          // it. Any exception is swallowed, leaving EmailAddress empty.
          var accountInformations = _GalviNorAccountHelper.AccountManager.GetAccountInformation(new[] { AccountName }, Dravodor.GalviNor.Provider.AccountInformation.Fields.Name);
          if(accountInformations[0] != null)
            EmailAddress = accountInformations[0].Email;
        }
        catch
        { }
      }
    }
  }
}
