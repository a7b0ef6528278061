namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
	using System;
	using Ch.Elca.Iiop.Idl;
	using FD;
	using DS;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

	
	/// <summary> HelperInterface: IManager </summary>
	public interface IManager {  
	  /// <summary> Proxied method: Deployer { get; } </summary>
	  IDeployer Deployer { get; }
	  /// <summary> Proxied method: Categories { get; } </summary>
	  OID[] Categories { get; }
	  /// <summary> Proxied method: Attributes { get; } </summary>
	  OID[] Attributes { get; }
	  /// <summary> Proxied method: CreateCategory </summary>
	  OID CreateCategory(CategoryDescription categoryDescription, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask); /// <summary> Proxied method: RemoveCategory </summary>
	  void RemoveCategory(OID categoryOID); /// <summary> Proxied method: GetCategoryDescriptions </summary>
	  /// <summary>
	  /// fieldsMask and attributeFieldsMask select which description fields are filled.
	  /// includeParentCategories widens the attribute set to inherited ones.
	  /// </summary>
	  CategoryDescription[] GetCategoryDescriptions(OID[] categoryOIDs, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask, bool includeParentCategories); /// <summary> Proxied method: GetCategoryDescription </summary>
	  CategoryDescription GetCategoryDescription(OID categoryID, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask, bool includeParentCategories); /// <summary> Proxied method: GetCategoryDescriptionsWithHash </summary>
	  CategoryDescriptionWithHash[] GetCategoryDescriptionsWithHash(OID[] categoryOIDs, string[] hashes); /// <summary> Proxied method: GetCategoryDescriptionForObjects </summary>
	  CategoryDescriptionForObjects[] GetCategoryDescriptionForObjects(OID[] objectOIDs, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask, bool includeParentCategories); /// <summary> Proxied method: ChangeCategory </summary>
	  void ChangeCategory(CategoryDescription categoryDescription, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask); /// <summary> Proxied method: UpdateCategoryIconStream </summary>
	  Dravodor.JalmeZo.ApplicationServer.IO.StreamEx UpdateCategoryIconStream(OID categoryOID, BinaryStreamAccessMode binaryStreamAccessMode);
	  /// <summary> Proxied method: AppendParentCategories </summary>
	  [FirstOverloadSignature()]
	  bool[] AppendParentCategories(OID categoryOID, params OID[] parentCategoryOIDs); /// <summary> Proxied method: AppendParentCategories </summary>
	  /// <summary>
	  /// When an OID[] is passed as the second argument, C# binds it to this params form, so every
	  /// category in categoryOIDs gets the same parent list. For a different parent list per
	  /// category, use the OID[][] overload below.
	  /// </summary>
	  bool[][] AppendParentCategories(OID[] categoryOIDs, params OID[] parentCategoryOIDs); /// <summary> Proxied method: AppendParentCategories </summary>
	  bool[][] AppendParentCategories(OID[] categoryOIDs, OID[][] parentCategoryOIDs); /// <summary> Proxied method: RemoveParentCategories </summary>
	  /// <summary>
	  /// Same overload split as AppendParentCategories: params OID[] applies one list to all
	  /// categories, and OID[][] gives each category its own list.
	  /// </summary>
	  [FirstOverloadSignature()]
	  bool[] RemoveParentCategories(OID categoryOID, params OID[] parentCategoryOIDs); /// <summary> Proxied method: RemoveParentCategories </summary>
	  bool[][] RemoveParentCategories(OID[] categoryOIDs, params OID[] parentCategoryOIDs); /// <summary> Proxied method: RemoveParentCategories </summary>
	  bool[][] RemoveParentCategories(OID[] categoryOIDs, OID[][] parentCategoryOIDs); /// <summary> Proxied method: GetParentCategories </summary>
	  OID[] GetParentCategories(OID categoryOID, bool onlyCloseCategories); /// <summary> Proxied method: GetCloseParentCategories </summary>
	  OID[][] GetCloseParentCategories(params OID[] categoryOIDs); /// <summary> Proxied method: GetChildCategories </summary>
	  OID[] GetChildCategories(OID categoryOID, bool onlyCloseCategories); /// <summary> Proxied method: CreateAttribute </summary>
	  OID CreateAttribute(OID categoryOID, AttributeDescription attributeDescription, AttributeDescription.Fields attributeFieldsMask); /// <summary> Proxied method: CreateAttributes </summary>
	  OID[][] CreateAttributes(OID[] categoryOIDs, AttributeDescription[][] attributeInfos); /// <summary> Proxied method: RemoveAttributes </summary>
	  bool[] RemoveAttributes(OID categoryOID, params OID[] attributeOIDs); /// <summary> Proxied method: GetAttributes </summary>
	  OID[] GetAttributes(OID categoryOID, bool includeParentCategories); /// <summary> Proxied method: GetSimpleAttributes </summary>
	  OID[] GetSimpleAttributes(OID categoryOID, bool includeParentCategories); /// <summary> Proxied method: GetObjectiveAttributes </summary>
	  OID[] GetObjectiveAttributes(OID categoryOID, bool includeParentCategories); /// <summary> Proxied method: GetAttributeDescriptions </summary>
	  AttributeDescription[] GetAttributeDescriptions(OID[] attributeOIDs, AttributeDescription.Fields fields); /// <summary> Proxied method: GetCategoriesAttributeDescriptions </summary>
	  AttributeDescription[] GetCategoriesAttributeDescriptions(OID[] categoryOIDs, AttributeDescription.Fields fields); /// <summary> Proxied method: ChangeAttribute </summary>
	  void ChangeAttribute(AttributeDescription attributeDescription, AttributeDescription.Fields fields); /// <summary> Proxied method: FindCategories </summary>
	  OID[] FindCategories(params string[] names); /// <summary> Proxied method: FindAttributes </summary>
	  AttributeOIDByTagId[] FindAttributes(params short[] propertyTagIds); /// <summary> Proxied method: GetAttributeOIDs </summary>
	  OID[][] GetAttributeOIDs(OID[] categoryOIDs, string[][] attributeNames, bool includeParentCategories); /// <summary> Proxied method: GetAttributeOIDs </summary>
	  /// <summary>
	  /// This is the single-category variant of the OID[][] overload above. attributeNames is one
	  /// list here, not one per category.
	  /// </summary>
	  OID[] GetAttributeOIDs(OID categoryOID, string[] attributeNames, bool includeParentCategories); /// <summary> Proxied method: GetPropertyTags </summary>
	  TPropertyTag[][] GetPropertyTags(OID[] categoryOIDs, string[][] attributeNames, bool includeParentCategories); /// <summary> Proxied method: GetPropertyTags </summary>
	  /// <summary>
	  /// This takes a flat string[] of attribute names, unlike the string[][] overload above. It
	  /// still returns one TPropertyTag[] per category.
	  /// </summary>
	  TPropertyTag[][] GetPropertyTags(OID[] categoryOIDs, string[] attributeNames, bool includeParentCategories); /// <summary> Proxied method: GetPropertyTags </summary>
	  TPropertyTag[] GetPropertyTags(OID categoryOID, string[] attributeNames, bool includeParentCategories);
	  /// <summary> Proxied method: GetAttributeOIDs </summary>
	  OID[][] GetAttributeOIDs(string[] categoryNames, string[][] attributeNames, bool includeParentCategories); /// <summary> Proxied method: GetPropertyTags </summary>
	  TPropertyTag[][] GetPropertyTags(string[] categoryNames, string[][] attributeNames, bool includeParentCategories);
	  /// <summary> Proxied method: GetObjectsCategory </summary>
	  OID[] GetObjectsCategory(params OID[] objectOIDs); /// <summary> Proxied method: GetObjectCategory </summary>
	  OID GetObjectCategory(OID objectOID); /// <summary> Proxied method: SetObjectCategories </summary>
	  /// <summary>
	  /// objectOIDs and categoryOIDs are parallel arrays with no pairing type, so keep them equal
	  /// in length and order.
	  /// </summary>
	  bool[] SetObjectCategories(OID[] objectOIDs, OID[] categoryOIDs); /// <summary> Proxied method: IsObjectBelongsToCategory </summary>
	  bool IsObjectBelongsToCategory(OID objectOID, OID categoryOID, bool includeParentCategory); /// <summary> Proxied method: AreObjectsBelongToCategories </summary>
	  bool[] AreObjectsBelongToCategories(OID[] objectOIDs, OID[] categoryOIDs, bool includeParentCategories);
	  /// <summary> Proxied method: AreCategories </summary>
	  ObjectCorrespondence[] AreCategories(params OID[] categoryOIDs); /// <summary> Proxied method: IsCategory </summary>
	  ObjectCorrespondence IsCategory(OID categoryOID);
	  /// <summary> Proxied method: AreAttributes </summary>
	  ObjectCorrespondence[] AreAttributes(params OID[] attributeOIDs); /// <summary> Proxied method: IsAttribute </summary>
	  ObjectCorrespondence IsAttribute(OID attributeOID);
	  /// <summary> Proxied method: GetObjectsCategoryDescription </summary>
	  CategoryDescription[] GetObjectsCategoryDescription(OID[] objectOIDs, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask, bool includeParentCategories); /// <summary> Proxied method: AreObjectsBelongToCategory </summary>
	  bool[] AreObjectsBelongToCategory(OID[] objectOIDs, OID categoryOID, bool includeParentCategories);
	  /// <summary> Proxied method: GetAttributeNameFromPropertyIds </summary>
	  CategoryNameOnAttributeNames[] GetAttributeNameFromPropertyIds(string[] categoriesNames, short[][] attributeIds); /// <summary> Proxied method: GetAttributeDisplayNameFromPropertyIds </summary>
	  string[][] GetAttributeDisplayNameFromPropertyIds(OID[] categories, short[][] attributeIds);
	  /// <summary> Proxied method: GetAttributeDescriptionFromPropertyIds </summary>
	  AttributeDescription[][] GetAttributeDescriptionFromPropertyIds(OID[] categoryOIDs, short[][] attributeIds, AttributeDescription.Fields fields);
	  /// <summary> Proxied method: IsOrInheritedFrom </summary>
	  bool IsOrInheritedFrom(OID what, OID fromWhat); /// <summary> Proxied method: IsOrInheritedFrom </summary>
	  /// <summary>
	  /// This is the array form of IsOrInheritedFrom. what and fromWhat are passed as two separate
	  /// arrays.
	  /// </summary>
	  bool[] IsOrInheritedFrom(OID[] what, OID[] fromWhat);
	  /// <summary> Proxied method: GetAttributeDisplayNamesFromUniqueNames </summary>
	  string[] GetAttributeDisplayNamesFromUniqueNames(OID categoryOID, params string[] attributeUniqueNames);
	  /// <summary> Proxied method: ValidateEqualOrInheritedObjectCategories </summary>
	  bool[] ValidateEqualOrInheritedObjectCategories(OID[] objects, OID[] categories);
	  /// <summary> Proxied method: ReserveAttributePropertyIDs </summary>
	  short[] ReserveAttributePropertyIDs(int count); /// <summary> Proxied method: ConfirmReservedAttributePropertyIDs </summary>
	  /// <summary>
	  /// Property IDs are short while the requested count is int. Confirm only ids returned by
	  /// ReserveAttributePropertyIDs.
	  /// </summary>
	  void ConfirmReservedAttributePropertyIDs(short[] ids);
	}
	

	/// <summary>
	/// The codes are explicit and not contiguous. The Multi* forms do not follow one offset from
	/// their single forms (String 1000 → MultiString 1200, but Text 1111 → MultiText 1112, DateUTC
	/// 1011 → MultiDateUTC 1215), so never derive one from the other arithmetically.
	/// </summary>
	public enum AttributeFormat {
	  String = 1000,
	  StringMultiLine = 1177,
	  Date = 1001,
	  Time = 1003,
	  DateTime = 1004,
	  DateUTC = 1011,
	  TimeUTC = 1013,
	  DateTimeUTC = 1014,
	  TimeSpan = 1005,
	  Int16 = 1037,
	  Int16Hex = 1038,
	  Int32 = 1007,
	  Int32Hex = 1017,
	  Int64 = 1047,
	  Int64Hex = 1048,
	  Double = 1008,
	  Currency = 1009,
	  Boolean = 1010,
	  Text = 1111,
	  Binary = 1113,
	  InformationSize = 1050,
	  MultiString = 1200,
	  MultiDate = 1201,
	  MultiTime = 1203,
	  MultiDateTime = 1204,
	  MultiDateUTC = 1215,
	  MultiTimeUTC = 1216,
	  MultiDateTimeUTC = 1214,
	  MultiInt16 = 1237,
	  MultiInt16Hex = 1238,
	  MultiInt32 = 1207,
	  MultiInt32Hex = 1218,
	  MultiInt64 = 1247,
	  MultiInt64Hex = 1248,
	  MultiDouble = 1208,
	  MultiCurrency = 1209,
	  MultiText = 1112,
	  MultiBinary = 1213,
	  ObjectReference = 1002,
	  ObjectReferences = 1211,
	  ObjectContainer = 1210,
	  ObjectParent = 1212,
	  ObjectReferencesSingleLine = 1234,
	  LinkedDocumentsSingleLine = 1235,
	  MultiDitionary = 1221,
	  ChildDocument = 1022
	}
	

	public enum InheritanceInfo {
	  /// <summary>
	  /// Unspecified is -1, so default(InheritanceInfo) is NotInherited (0), not Unspecified.
	  /// </summary>
	  Unspecified = -1,
	  NotInherited = 0,
	  Inherited = 1
	}
	

	/// <summary> HelperStruct: AttributeOIDByTagId </summary>
	[System.SerializableAttribute()]  
	public struct AttributeOIDByTagId  {
	  public short PropertyTagId;
	  public OID[] AttributeOIDs;
	}
	

	/// <summary> HelperStruct: CategoryNameOnAttributeNames </summary>
	[System.SerializableAttribute()]  
	public struct CategoryNameOnAttributeNames  {
	  public string CategoryName;
	  public string[] AttributeNames;
	  public short[] AttributeIds;
	}
	

	/// <summary> HelperStruct: CategoryNameAndAttributeNames </summary>
	[System.SerializableAttribute()]  
	public struct CategoryNameAndAttributeNames  {
	  public string CategoryName;
	  public string[] AttributeNames;
	}
	

	/// <summary> HelperInterface: IDeployer </summary>
	public interface IDeployer {  
	  /// <summary> Proxied method: Export </summary>
	  void Export(IO.StreamEx stream, ExportFlags exportFlags, params OID[] categoryOIDs); /// <summary> Proxied method: Import </summary>
	  /// <summary>
	  /// There are three Import overloads. force / forceOverwrite and forceVersion are positional
	  /// bools, so check the argument order when switching overloads.
	  /// </summary>
	  void Import(IO.StreamEx stream, bool force); /// <summary> Proxied method: Import </summary>
	  void Import(IO.StreamEx stream, Dravodor.JalmeZo.ApplicationServer.Resources.IResourceManager resourceManager, bool forceOverwrite); /// <summary> Proxied method: Import </summary>
	  void Import(IO.StreamEx stream, Dravodor.JalmeZo.ApplicationServer.Resources.IResourceManager resourceManager, bool forceOverwrite, bool forceVersion);
	}
	

	[FlagsAttribute()]  
	public enum ExportFlags {
	  /// <summary>
	  /// AllDependencies 3 = ForwardDependencies 1 | BackwardDependencies 2. WithoutDependencies is
	  /// 0, so it cannot be tested with HasFlag.
	  /// </summary>
	  AllDependencies = 3,
	  BackwardDependencies = 2,
	  ForwardDependencies = 1,
	  WithoutDependencies = 0
	}
	  
	
}
