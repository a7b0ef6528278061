/*
 * Three thin wrappers (Group, User, PropertyInfo) derive from DataObject and implement interfaces
 * by forwarding every property read and write to a manager reached through _UserSession1, keyed by
 * the object's _OID. Group and User go to the access-control group and user management,
 * User.HasPassword and group display names to the object data manager, and PropertyInfo to the
 * categories manager. Nothing is cached: each getter makes a fresh call, wrapping _OID in a
 * one-element array and taking entry 0 of the batch result.
 */
using System;
using System.Security.Cryptography;
using Ch.Elca.Iiop;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.DualServiceModel;
using Dravodor.JalmeZo.Messaging;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.FUIS.Localization;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags;
using ODMPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ApplicationServer.UserSession1
{
  #region Class Group

  /// <summary>
  /// Each member works on this group's _OID. Add and remove calls get back one bool per requested
  /// entry and turn a false result into a JalmeZoException.
  /// </summary>
  internal class Group : DataObject, AAC.IGroup
  {
    #region Constructor

    /// <summary>
    /// The caller supplies only the session, the OID and the newObject flag. The base receives
    /// default values for the second and third arguments and null for the last.
    /// </summary>
    public Group(UserSession1 userSession1, DS.OID oid, bool newObject)
      : base(userSession1, default(DS.OID), default(DS.TPropertyTag), oid, newObject, null)
    {
    }

    #endregion

    #region Methods-Operations

    /// <summary>
    /// Sending a one-element array makes index 0 of the returned bool array the outcome for
    /// groupOID. The exception message names both the child and this group.
    /// </summary>
    public void AddChildGroup(DS.OID groupOID)
    {
      if (!_UserSession1.AccessControlManager.GroupManagment.AddGroups(_OID, new DS.OID[] {groupOID})[0])
        throw new JalmeZoException(String.Format(Resource.GroupToGroupAddingError, OIDConverter.ToString(groupOID), OIDConverter.ToString(_OID)));
    }

    /// <summary>
    /// Works like AddChildGroup, but sends the user OID through AddUsers.
    /// </summary>
    public void AddParticipatingUser(DS.OID userOID)
    {
      if (!_UserSession1.AccessControlManager.GroupManagment.AddUsers(_OID, new DS.OID[] {userOID})[0])
        throw new JalmeZoException(String.Format(Resource.UserToGroupAddingError, OIDConverter.ToString(userOID), OIDConverter.ToString(_OID)));
    }

    /// <summary>
    /// Unlike the add methods, the failure message here carries neither OID.
    /// </summary>
    public void RemoveChildGroup(DS.OID OID)
    {
      bool res = _UserSession1.AccessControlManager.GroupManagment.RemoveGroups(_OID, new DS.OID[] {OID})[0];
      if(!res)
        throw new JalmeZoException(Resource.GroupDeletingError);
    }

    #endregion

    #region Properties-Operations

    /// <summary>
    /// Takes two round trips: GetGroups for the child OIDs, then GetGroupInfos for their records.
    /// When there are no children, the early return skips the second call. The names follow the
    /// order of the returned GroupInfos.
    /// </summary>
    public string[] ChildGroupNames
    {
      get 
      { 
        DS.OID[] Retval = _UserSession1.AccessControlManager.GroupManagment.GetGroups(_OID);
        if(Retval.Length == 0)
          return new String[0];

        Dravodor.JalmeZo.ApplicationServer.AccessControl.GroupInfo[] GroupInfos = 
          _UserSession1.AccessControlManager.GroupManagment.GetGroupInfos(Retval);

        string[] GroupNames = new string[GroupInfos.Length];
        for(int g=0; g<GroupNames.Length; ++g)
          GroupNames[g] = GroupInfos[g].Name;

        return GroupNames;

      }
    }
    /// <summary>
    /// Returns whatever GetGroups yields on each access, so two reads may differ if membership
    /// changes in between.
    /// </summary>
    public DS.OID[] ChildGroupOIDs
    {
      get { return _UserSession1.AccessControlManager.GroupManagment.GetGroups(_OID); }
    }

    public string Description
    {
      get 
      {
        return _UserSession1.AccessControlManager.GroupManagment.GetGroupInfos(new DS.OID[] {_OID})[0].Description;
      }
      // Reads the stored description first and calls ChangeInfo only when it differs, which costs
      // one read per assignment. The new value goes in the description slot and null in the name
      // slot.
      set 
      {
        if(_UserSession1.AccessControlManager.GroupManagment.GetGroupInfos(new DS.OID[] {_OID})[0].Description!=value)
          _UserSession1.AccessControlManager.GroupManagment.ChangeInfo(_OID, null, value);
      }
    }

    public string Name
    {
      get 
      { 
        return _UserSession1.AccessControlManager.GroupManagment.GetGroupInfos(new DS.OID[] {_OID})[0].Name;
      }
      // Mirrors the Description setter, with the value in the name slot and null in the
      // description slot.
      set 
      { 
        if(_UserSession1.AccessControlManager.GroupManagment.GetGroupInfos(new DS.OID[] {_OID})[0].Name!=value)
          _UserSession1.AccessControlManager.GroupManagment.ChangeInfo(_OID, value, null); 
      }
    }

    /// <summary>
    /// Member OIDs come from group management, but the logins come from user management's
    /// GetUserInfos.
    /// </summary>
    public string[] ParticipatingUserLogins
    {
      get 
      { 
        DS.OID[] Retval = _UserSession1.AccessControlManager.GroupManagment.GetUsers(_OID);
        if(Retval.Length == 0)
          return new String[0];

        Dravodor.JalmeZo.ApplicationServer.AccessControl.UserInfo[] UserInfos = 
          _UserSession1.AccessControlManager.UserManagment.GetUserInfos(Retval);
        // The array length comes from UserInfos, and the loop below fills one entry per returned
        // UserInfo.
        string[] UserLogins = new string[UserInfos.Length];
        for(int u=0; u<UserInfos.Length; ++u)
          UserLogins[u] = UserInfos[u].Login;

        return UserLogins;
      }
    }
    public DS.OID[] ParticipatingUserOIDs
    {
      get { return _UserSession1.AccessControlManager.GroupManagment.GetUsers(_OID); }
    }

    #endregion
    /// <summary>
    /// Returns this instance, so the IObject view and the group are the same object.
    /// </summary>
    public DS.IObject DataObject { get { return this; } }
  }

  #endregion

  #region Class User

  /// <summary>
  /// Each property reads or writes this user's _OID through user management, except HasPassword and
  /// ParticipatingGroupNames, which read object properties.
  /// </summary>
  internal class User : DataObject, AAC.IUser
  {
    #region Constructor

    public User(UserSession1 userSession1, DS.OID oid, bool newObject)
      : base(userSession1, default(DS.OID), default(DS.TPropertyTag), oid, newObject, null)
    {
    }

    #endregion

    #region Methods-Operations

    public void ChangePassword(string OldPasswordHash, string NewPasswordHash)
    {
      throw new NotSupportedException();
    }

    public void SetPassword(string NewPasswordHash)
    {
      throw new NotSupportedException();
    }

    #endregion

    #region Properties-Operations

    public string Description 
    { 
      get { return _UserSession1.AccessControlManager.UserManagment.GetUserInfos( new DS.OID[] { _OID } )[0].Description; }
      // Builds a UserInfo with only UserOID and Description filled in. The
      // ChangeUserInfo.Description flag selects the field that ChangeInfo applies. Unlike Group,
      // there is no compare-before-write.
      set 
      {
        UserInfo UserInfo = new UserInfo();
        UserInfo.UserOID = _OID;
        UserInfo.Description = value;
        _UserSession1.AccessControlManager.UserManagment.ChangeInfo(UserInfo, ChangeUserInfo.Description);
      }
    }
    /// <summary>
    /// Reads the raw UserPassword property rather than a UserInfo field. True only when the
    /// property array exists and is non-empty, its first value's discriminator equals the tag's
    /// declared type, and the string is non-empty. For example, a stored empty string yields false.
    /// </summary>
    public bool HasPassword
    {
      get
      {
        DS.ObjectProperty[] obprts = _UserSession1.ObjectDataManager.GetProperties(new DS.OID[] { _OID }, new DS.TPropertyTag[] { AccessControl.Schema.PropertyTags.UserPassword })[0];

        return (obprts != null && obprts.Length > 0 &&
          obprts[0].Value.Discriminator == AccessControl.Schema.PropertyTags.UserPassword.Type &&
          !string.IsNullOrEmpty(obprts[0].Value.GetstrVal()));
      }
    }
    public string Login
    {
      get { return _UserSession1.AccessControlManager.UserManagment.GetUserInfos( new DS.OID[] { _OID } )[0].Login; }
      // Same pattern as Description, with the ChangeUserInfo.Login flag.
      set
      {
        UserInfo UserInfo = new UserInfo();
        UserInfo.UserOID = _OID;
        UserInfo.Login = value;
        _UserSession1.AccessControlManager.UserManagment.ChangeInfo(UserInfo, ChangeUserInfo.Login);
      }
    }
    /// <summary>
    /// Maps to UserInfo.FullName, not to a field called Name.
    /// </summary>
    public string Name
    {
      get { return _UserSession1.AccessControlManager.UserManagment.GetUserInfos( new DS.OID[] { _OID } )[0].FullName; }
      set 
      {
        UserInfo UserInfo = new UserInfo();
        UserInfo.UserOID = _OID;
        UserInfo.FullName = value;
        _UserSession1.AccessControlManager.UserManagment.ChangeInfo(UserInfo, ChangeUserInfo.FullName);
      }
    }
    /// <summary>
    /// A null group list returns an empty array. Otherwise the result has one slot per group OID. A
    /// slot stays null when that group's property array is null or its first tag has the ptError
    /// type.
    /// </summary>
    public string[] ParticipatingGroupNames
    {
      get 
      {
        DS.OID[] DummyOIDs = _UserSession1.AccessControlManager.UserManagment.GetUserGroups(_OID);
        DS.OID[] userGroupOIDs = _UserSession1.AccessControlManager.UserManagment.GetUserGroups(_OID);
        if(userGroupOIDs == null)
          return new string[0];

        // Returns one property array per group OID, in the same order, each holding the requested
        // DisplayName.
        DS.ObjectProperty[][] Properties = _UserSession1.ObjectDataManager.GetProperties(userGroupOIDs, new DS.TPropertyTag[] { ODMPropertyTags.DisplayName });

        string[] GroupNames = new string[Properties.Length];
        for (Int32 i = 0; i < Properties.Length; i++)
          if(Properties[i] != null && Properties[i][0].PropertyTag.Type != DS.ptError.ConstVal)
            GroupNames[i] = Properties[i][0].Value.GetstrVal();

        return GroupNames;
      }
    }
    /// <summary>
    /// Passes GetUserGroups through unchanged, so a null result reaches the caller as null.
    /// </summary>
    public DS.OID[] ParticipatingGroupOIDs
    {
      get { return _UserSession1.AccessControlManager.UserManagment.GetUserGroups(_OID); }
    }

    #endregion

    #region IDomainEntry Member

    public string DomainName
    {
      get { throw new NotSupportedException(); }
      set { throw new NotSupportedException(); }
    }

    #endregion
    /// <summary>
    /// Returns this instance, so the IObject view and the user are the same object.
    /// </summary>
    public DS.IObject DataObject { get { return this; } }
  }

  #endregion

  #region PropertyInfo

  /// <summary>
  /// Wraps one attribute description from the categories manager. Each getter asks for just the one
  /// field it returns, and each setter sends an AttributeDescription holding only AttributeOID and
  /// that field, with the matching Fields flag.
  /// </summary>
  internal class PropertyInfo : DataObject, DS.IPropertyInfo
  {
    #region Constructor

    public PropertyInfo(UserSession1 userSession1, DS.OID oid, bool newObject) :
      base(userSession1, default(DS.OID), default(DS.TPropertyTag), oid, newObject, null)
    {
    }

    #endregion

    #region Properties

    public bool Inheritable
    {
      get 
      {
        // Only the Inheritable field is requested, so the other fields of the returned description
        // are not read here.
        InheritanceInfo InheritanceInfo = _UserSession1.ObjectDataManager.CategoriesManager.GetAttributeDescriptions(new DS.OID[] { _OID }, AttributeDescription.Fields.Inheritable)[0].Inheritable;
        // Both NotInherited and Unspecified map to false, so a setter round trip of false stores
        // NotInherited. Any other enum value is treated as corrupt data and throws.
        switch(InheritanceInfo)
        {
          case InheritanceInfo.NotInherited:
          case InheritanceInfo.Unspecified:
            return false;
          case InheritanceInfo.Inherited:
            return true;
          default:
            throw new ApplicationException();
        }
      }
      set
      {
        AttributeDescription AttributeDescription = new AttributeDescription();
        AttributeDescription.AttributeOID = _OID;
        // Only the two-way mapping is possible here. true stores Inherited and false stores
        // NotInherited.
        AttributeDescription.Inheritable = value ? InheritanceInfo.Inherited : InheritanceInfo.NotInherited;
        _UserSession1.ObjectDataManager.CategoriesManager.ChangeAttribute(AttributeDescription, AttributeDescription.Fields.Inheritable);
      }
    }
    public string Name
    {
      get
      {
        // Requests only Fields.Name for this attribute and returns entry 0.
        return _UserSession1.ObjectDataManager.CategoriesManager.GetAttributeDescriptions(new DS.OID[] {_OID}, AttributeDescription.Fields.Name)[0].Name;
      }

      set
      {
        AttributeDescription AttributeDescription = new AttributeDescription();
        AttributeDescription.AttributeOID = _OID;
        AttributeDescription.Name = value;
        _UserSession1.ObjectDataManager.CategoriesManager.ChangeAttribute(AttributeDescription, AttributeDescription.Fields.Name);
      }
    }
    public DS.TPropertyTag Tag
    {
      // The Tag setter below changes the attribute's tag through ChangeAttribute.
      get { return _UserSession1.ObjectDataManager.CategoriesManager.GetAttributeDescriptions(new DS.OID[] {_OID}, AttributeDescription.Fields.Tag)[0].Tag; }
      set
      {
        AttributeDescription AttributeDescription = new AttributeDescription();
        AttributeDescription.AttributeOID = _OID;
        AttributeDescription.Tag = value;
        _UserSession1.ObjectDataManager.CategoriesManager.ChangeAttribute(AttributeDescription, AttributeDescription.Fields.Tag);
      }
    }
    public DS.TValueCategory ValueCategory
    {
      get 
      {
        // Only ContainedCategoryOID is fetched. SetNullableCategoryOID then writes it into a fresh
        // TValueCategory by reference.
        AttributeDescription AttributeDescription = _UserSession1.ObjectDataManager.CategoriesManager.GetAttributeDescriptions(new DS.OID[] {_OID}, AttributeDescription.Fields.ContainedCategoryOID)[0];
        DS.TValueCategory valueCategory = new DS.TValueCategory();
        OIDConverter.SetNullableCategoryOID(ref valueCategory, AttributeDescription.ContainedCategoryOID);
        return valueCategory;
      }
      set
      {
        AttributeDescription AttributeDescription = new AttributeDescription();
        AttributeDescription.AttributeOID = _OID;
        // When the discriminator is false, no category is carried, so UnspecifiedObjectOID is
        // stored in place of a category OID.
        AttributeDescription.ContainedCategoryOID = value.Discriminator ? value.GetValueCategory() : ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
        _UserSession1.ObjectDataManager.CategoriesManager.ChangeAttribute(AttributeDescription, AttributeDescription.Fields.ContainedCategoryOID);
      }
    }
    #endregion
  }

  #endregion
}
