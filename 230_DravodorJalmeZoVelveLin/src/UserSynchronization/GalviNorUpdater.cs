/*
 * Keeps mail-system accounts in line with user records. The constructor resolves a fixed set of
 * named address properties into tags through the session's messaging layer and puts them after a
 * static list of user property tags. SyncUsers reads both tag groups for a batch of users through
 * UserInfoHolder and passes each user's data to the account manager. DeleteAccount removes one
 * account and turns a non-zero result code into an exception. The constructor must run before
 * SyncUsers, because the named tags it resolves are part of the tag list read there. Errors in
 * both operations are caught and written to the main trace source rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.GalviNor.Provider;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.VelveLin.UserSynchronization
{
  internal sealed class GalviNorUpdater
  {
    /// <summary>Konstruktor</summary>
    /// <param name="session">Owner session</param>
    internal GalviNorUpdater(ISession session)
    {
      // The trackable set starts with the static tags; the resolved named tags are added after
      // them only when the lookup below returns a result.
      this._UserTrackableTags = new PropertyTagSet();
      this._UserTrackableTags.Add(_StaticTags);
      this._Session = session;
      AccountManager = new AccountManager();

      #region Resolving named props interanal IDs

      // MAPI_CREATE asks the store to allocate IDs for names it does not yet know. The returned
      // tags come back in the same order as the nine names passed in, and the index-based
      // assignments below rely on that order.
      var namedTags = _Session.MessagingManager.MAPIMessaging.GetIDsFromNames(GetIDsFromNamesFlags.MAPI_CREATE,
        new MAPINameID[]{
          Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidPostalAddressId.MAPIName,
          Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidHomeAddress.MAPIName,
          Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddress.MAPIName,
          Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidOtherAddress.MAPIName,
          Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressCity.MAPIName,
          Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressStreet.MAPIName,
          Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressCountry.MAPIName,
          Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressPostalCode.MAPIName,
          Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressState.MAPIName
        });
      if (namedTags != null)
      {
        // The returned tags get their property type set position by position from the matching
        // schema definition, so reordering either list would give a tag the wrong type.
        int iIndex = 0;
        namedTags[iIndex++].Type = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidPostalAddressId.Type;
        namedTags[iIndex++].Type = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidHomeAddress.Type;
        namedTags[iIndex++].Type = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddress.Type;
        namedTags[iIndex++].Type = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidOtherAddress.Type;
        namedTags[iIndex++].Type = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressCity.Type;
        namedTags[iIndex++].Type = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressStreet.Type;
        namedTags[iIndex++].Type = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressCountry.Type;
        namedTags[iIndex++].Type = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressPostalCode.Type;
        namedTags[iIndex++].Type = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressState.Type;

        _NamedTags = namedTags;
        this._UserTrackableTags.Add(_NamedTags);
      }
      #endregion
    }

    /// <summary>
    /// Set once in the constructor to a new AccountManager; the private setter keeps other code
    /// from replacing it.
    /// </summary>
    internal IAccountManager
      AccountManager { get; private set; }

    /// <summary>Гет _UserTrackableTags</summary>
    internal PropertyTagSet UserTrackableTags
    {
      get
      {
        return this._UserTrackableTags;
      }
    }

    /// <summary>
    /// Builds the exception message from the result code. The text starts as the number itself, so
    /// 5 gives "5", and is replaced by the router's description when the lookup succeeds. Any
    /// failure in the lookup is swallowed, so the numeric text is kept.
    /// </summary>
    private static void _ThrowDeleteException(int iRes)
    {
      string strDescr = iRes.ToString();
      try
      {
        strDescr = RouterErrors.GetErrorDescription((RouterErrors.Errors)iRes);
      }
      catch { }
      throw new InvalidOperationException(strDescr);
    }
    /// <summary>Удаленит аккаунт</summary>
    internal void DeleteAccount(string accountName)
    {
      VelveLin.TraceSources.Main.Instance.TraceInformation(Resources.DeleteingAccount, accountName);
      try
      {
        int iRes = AccountManager.DeleteAccount(accountName);
        // When the first delete returns E0xFFFFFFF9, the delete is tried once more and only the
        // second result decides success. unchecked lets the enum constant be compared as a 32-bit
        // int even if its value lies outside the int range.
        if (iRes == unchecked((int)RouterErrors.Errors.E0xFFFFFFF9))
        {
          iRes = AccountManager.DeleteAccount(accountName);
          if (iRes != (int)RouterErrors.Errors.E_NONE)
            _ThrowDeleteException(iRes);
          return;
        }
        if (iRes != (int)RouterErrors.Errors.E_NONE)
        {
          _ThrowDeleteException(iRes);
        }
      }
      catch (Exception excp)
      {
        // Every failure inside the try ends here and is only traced, including the exception from
        // _ThrowDeleteException, so callers are not told that the deletion failed.
        VelveLin.TraceSources.Main.Instance.TraceError(Resources.DeleteAccountError, excp.ToString());
      }
      // Runs after the catch as well, so this message is traced whether or not the delete
      // succeeded.
      VelveLin.TraceSources.Main.Instance.TraceInformation(Resources.DeletedAccount, accountName);
    }


    /// <summary>Синхронизирует пользователей</summary>
    internal void SyncUsers(DS.OID[] userOIDs)
    {
      VelveLin.TraceSources.Main.Instance.TraceInformation(Resources.SyncStarted);

      try
      {
        // Static tags come first and named tags second, which is the order TagsIndex describes.
        var allStaticTags = new List<DS.TPropertyTag>();
        allStaticTags.AddRange(_StaticTags);
        allStaticTags.AddRange(_NamedTags);
        var tagsToReadOut = allStaticTags.ToArray();

        // All users are loaded in one call before the loop, and GetInfo then looks each one up by
        // its OID.
        UserInfoHolder infoHolder = new UserInfoHolder(this._Session);
        infoHolder.Load(userOIDs, tagsToReadOut);

        for (int iRec = 0; iRec < userOIDs.Length; iRec++)
        {
          // The per-user try lets a failing account be traced and skipped while the rest are still
          // processed. The outer try covers failures while building the tag list or loading the
          // users.
          try
          {
            AccountInformation info = infoHolder.GetInfo(userOIDs[iRec]);
            if ((info == null) || String.IsNullOrEmpty(info.Name)) // User can be without mailbox
              continue;
            VelveLin.TraceSources.Main.Instance.TraceInformation(Resources.SyncUser, info.DisplayName);
            // All fields except Name, Address and CertificateIDs are passed as changed, so those
            // three are left out of the update.
            AccountManager.ChangeAccount(info, AccountInformation.Fields.All & ~(AccountInformation.Fields.Name | AccountInformation.Fields.Address | AccountInformation.Fields.CertificateIDs));
          }
          catch (Exception excp)
          {
            VelveLin.TraceSources.Main.Instance.TraceInformation(Resources.SyncError, excp.ToString());
          }
        }
      }
      catch (Exception excp)
      {
        VelveLin.TraceSources.Main.Instance.TraceInformation(Resources.SyncError, excp.ToString());
      }
      VelveLin.TraceSources.Main.Instance.TraceInformation(Resources.SyncFinished);
    }

    /// <summary>Иснидесы в массиве тэггов, которые используются при обновлении MAIL.box</summary>
    internal enum TagsIndex
    {
      /// <summary>
      /// Values index the combined tag array. Values 0 to 19 match _StaticTags in order, and 20 to
      /// 28 match the nine named tags in the order the constructor resolves them. An entry added to
      /// either list must be added here at the same position.
      /// </summary>
      DisplayName = 0, //!DisplayName;
      Description, //!Description;
      FirstName,//!FisrtName
      LastName,//!FamilyName
      BusinessPhone,//!BusinessPhoneNum
      Department,//!Department,
      Position,//!Position,
      Office,//!Office,
      Organization,//!Organization,
      PR_HOME_ADDRESS_CITY, //!Home.City 
      PR_HOME_ADDRESS_STREET, //!Home.StreetAddress
      PR_HOME_ADDRESS_COUNTRY, //!Home.Country
      PR_HOME_ADDRESS_POSTAL_CODE, //!Home.IndexCode
      PR_HOME_ADDRESS_STATE_OR_PROVINCE, //!Home.Region
      PR_OTHER_ADDRESS_CITY, //!Other.City 
      PR_OTHER_ADDRESS_STREET, //!Other.StreetAddress 
      PR_OTHER_ADDRESS_COUNTRY, //!Other.Country 
      PR_OTHER_ADDRESS_POSTAL_CODE, //!Other.IndexCode 
      PR_OTHER_ADDRESS_STATE_OR_PROVINCE, //!Other.Region 
      Addresses, //!AddressHierarchyTag
      PidLidPostalAddressId,
      PidLidHomeAddress,
      PidLidWorkAddress,
      PidLidOtherAddress,
      PidLidWorkAddressCity,
      PidLidWorkAddressStreet,
      PidLidWorkAddressCountry,
      PidLidWorkAddressPostalCode,
      PidLidWorkAddressState,
    }

    /// <summary>
    /// Holds the static tags plus the named address tags when they are resolved; UserTrackableTags
    /// exposes it.
    /// </summary>
    private PropertyTagSet _UserTrackableTags;
    /// <summary>
    /// Stays null if the constructor's name lookup returned null.
    /// </summary>
    private DS.TPropertyTag[] _NamedTags;

    private ISession _Session;

    /// <summary>
    /// Shared by all instances; its order defines indices 0 to 19 of TagsIndex.
    /// </summary>
    private static DS.TPropertyTag[] _StaticTags = new DS.TPropertyTag[] 
    { PropertyTags.DisplayName, //!DisplayName;
      PropertyTags.Description, //!Description;
      Human.Attributes.FisrtName.Tag,
      Human.Attributes.LastName.Tag,
      Contacts.Attributes.BusinessPhone.Tag,
      Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag,
      Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag,
      Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Office.Tag,
      Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Organization.Tag,
      Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_HOME_ADDRESS_CITY.Tag,
      Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_HOME_ADDRESS_STREET.Tag,
      Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_HOME_ADDRESS_COUNTRY.Tag,
      Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_HOME_ADDRESS_POSTAL_CODE.Tag,
      Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_HOME_ADDRESS_STATE_OR_PROVINCE.Tag,
      Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_OTHER_ADDRESS_CITY.Tag,
      Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_OTHER_ADDRESS_STREET.Tag,
      Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_OTHER_ADDRESS_COUNTRY.Tag,
      Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_OTHER_ADDRESS_POSTAL_CODE.Tag,
      Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_OTHER_ADDRESS_STATE_OR_PROVINCE.Tag,
      Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.AddressHierarchyTag
    };
  }
}
