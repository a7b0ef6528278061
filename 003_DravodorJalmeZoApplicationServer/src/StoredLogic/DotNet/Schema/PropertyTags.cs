/*
 * Defines fixed schema constants for stored .NET logic: property tags, two object identifiers and
 * category names. Each property tag pairs an Id with a value type. The tags are static fields
 * filled by a static constructor, so they hold their values from the first time the class is used.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.StoredLogic.DotNet.Schema
{
	public static class PropertyTags // Common Logic Caching
	{
		// Service Property Names
		public static readonly DS.TPropertyTag StrongName;
		public static readonly DS.TPropertyTag AssemblyBody;
		public static readonly DS.TPropertyTag AssemblyInformation;
		public static readonly DS.TPropertyTag ExecutionNumber;
		public static readonly DS.TPropertyTag ExecutableTypes;

		// JalmeZo object properties
		public static readonly DS.TPropertyTag UsedAssemblies;
		public static readonly DS.TPropertyTag UsedContainers;

		/// <summary>
		/// Runs once, before any tag is first read. Each line sets one tag's Id and its Type,
		/// converting the DS type constant to Int32.
		/// </summary>
		static PropertyTags()
		{
			PropertyTags.StrongName.Id = -32767; PropertyTags.StrongName.Type = (Int32)DS.ptString8.ConstVal; 
			PropertyTags.AssemblyBody.Id = -32766; PropertyTags.AssemblyBody.Type = (Int32)DS.ptBinary.ConstVal; 
			PropertyTags.AssemblyInformation.Id = -32765; PropertyTags.AssemblyInformation.Type = (Int32)DS.ptBinary.ConstVal; 
			PropertyTags.ExecutionNumber.Id = 20749; PropertyTags.ExecutionNumber.Type = (Int32)DS.ptLong.ConstVal;
			PropertyTags.ExecutableTypes.Id = -32699; PropertyTags.ExecutableTypes.Type = (Int32)DS.ptmvString8.ConstVal;

			// These two tags are listed for JalmeZo objects, not for the service object, and both
			// use the ptmvOID type.
			PropertyTags.UsedAssemblies.Id = -32768; PropertyTags.UsedAssemblies.Type = (Int32)DS.ptmvOID.ConstVal;
			PropertyTags.UsedContainers.Id = 20501; PropertyTags.UsedContainers.Type = (Int32)DS.ptmvOID.ConstVal;
		}
	}

	public static class Objects // Common Logic Caching
	{
		// Service Obj OIDs
		public static readonly DS.OID ServerAssemblyCacheOID = Converters.OID.FromFormattedString("00000000AC45A65A83F84E1DBC79E052039F8365");
		public static readonly DS.OID ServerAssemblyCacheParentObjOID = Converters.OID.FromFormattedString("000000001C37AE706A104708BF75AED7BE4B0501");
	}

	public static class CategoriesUniqNames // Common Logic Caching
	{
		/// <summary>
		/// These are static readonly rather than const, so other assemblies read the values at run
		/// time instead of copying them in when they are built.
		/// </summary>
		public static readonly string DotNET_AssemblyCategoryName = "JalmeZo.Stored logic.Dot NET.Assembly";
		public static readonly string DotNET_ContainerCategoryName = "JalmeZo.Stored logic.Dot NET.Container";
		public static readonly string DotNET_UsingAssembliesCategoryName = "JalmeZo.Stored logic.Dot NET.Using assemblies";
	}
}
