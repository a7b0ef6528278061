using System;
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.Data.Profiles
{ 
  /// <summary>
  /// Serializable structs that describe profile settings, looked up by unique name.
  /// </summary>
  [Serializable]
  public struct Attribute
  {
    public string Name;
    /// <summary>
    /// Holds one visibility entry for each query context.
    /// </summary>
    public AttributeVisibility[] AttributeVisibilities;
  }
  [Serializable]
  public struct AttributeVisibility
  {
    public AttributesQueryContext QueryContext;
    public Visibility Visibility;
  }

  /// <summary>
  /// Groups attribute visibility entries under a category name.
  /// </summary>
  [Serializable]
  public struct Category
  {
    public string Name;
    public Attribute[] Attributes;
  }

  [Serializable]
  public struct CommandVisibility
  {
    public string UniqueName;
    public Visibility Visibility;
  }

  /// <summary>
  /// Holds visibility for a form, looked up by unique form name and context.
  /// </summary>
  [Serializable]
  public struct Form
  {
    public string Name;
    public FormVisibility[] FormVisibilities;
  }

  [Serializable]
  public struct FormVisibility
  {
    /// <summary>
    /// FormContext is a flags enum, so one entry can cover several contexts.
    /// </summary>
    public DataRepresentation.Plugins.Forms.FormContext FormContext;
    public Visibility Visibility;
  }

  /// <summary>
  /// All names (categories, attributes, commnds, forms) exactly corresponds with unique names of forms, commands and attributes, 
  /// so UI display these profile in exactly manner.
  /// So, do not forget assign display names on UI, when you work with profiles methods ( AddFormFormVisibility, AddCategories ... ).
  /// </summary>
  [Serializable]
  public struct ProfileConfig
  {
    public Category[] Categories;
    public Form[] Forms;
    public CommandVisibility[] Commands;
  }

  /// <summary>
  /// Manages user profiles and the profile data stream.
  /// </summary>
  public interface IProfilesManager
  {
    /// <summary>
    /// Возвращает профили пользователя по умолчанию
    /// </summary>
    ProfileInfo[] GetDefaultUserProfile(params OID[] userOIDs);

    /// <summary>
    /// Указывает какие профили к пользователю применимы. Это список доступных профилей для выбора. 
    /// Если список пуст, то ни один профиль не доступен для пользователя
    /// </summary>
    ProfileInfo[] GetAvailableUserProfiles(OID userOID);

    /// <summary>
    /// userId is a user OID, and profiles holds profile OIDs.
    /// </summary>
    void AddUserProfiles(OID userId, params OID[] profiles);
    void RemoveUserProfiles(OID userId, params OID[] profiles);
    
    /// <summary>
    /// Returns every profile, not only those assigned to a user.
    /// </summary>
    ProfileInfo[] Profiles { get; }
    ProfileInfo DefaultProfile { get; }
    
    ProfileInfo CreateProfile(string name);

    /// <summary>
    /// Open stream of profile file
    /// </summary>
    Stream OpenProfileData(OID profileOID, BinaryStreamAccessMode access);
  }

  /// <summary>
  /// Edits the visibility of attributes, forms and commands inside one profile.
  /// </summary>
  public interface IProfile
  {
    void AddAttribute(IAttributeDescriptionHolder attribute, AttributesQueryContext context, Visibility visibility);
    /// <summary>
    /// Looks up the attribute by category and attribute name instead of by a description holder.
    /// </summary>
    void AddAttribute(string catName, string attrName, AttributesQueryContext context, Visibility visibility);
    void RemoveAttribute(IAttributeDescriptionHolder attribute, AttributesQueryContext context);

    void AddForm(string uniqName, DataRepresentation.Plugins.Forms.FormContext context, Visibility visibility);
    void RemoveForm(string uniqName, DataRepresentation.Plugins.Forms.FormContext context);

    void AddCommand(string uniqName, Visibility visibility);
    /// <summary>
    /// Commands are removed by unique name alone, because they have no context.
    /// </summary>
    void RemoveCommand(string uniqName);

    string[] GetProfiledCategories();
  }

}
