/*
 * Holds shared identifiers for the users-and-departments code: object ids parsed from fixed
 * strings by OID.FromString, and one property tag built from a 32-bit value by
 * PropertyTag.FromUInt32, each created once when the class is first used.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments
{
	internal static class Consts
	{
		[CLSCompliant(false)]
		public static DS.OID EDMS_WORKFLOW_LISTS_DICTIONARY = OID.FromString("0000000199785523565B4B11988024B491C46C36");
		[CLSCompliant(false)]
		public static DS.TPropertyTag FAVORITES_CONTAINER_TAG = PropertyTag.FromUInt32(0x819D1F00U);

		/// <summary>Id категории справочника контактных лиц</summary>
		public static DS.OID CONTACT_PERSONS_DICTIONARY_CATEGORY_ID = OID.FromString("0000000402E89140F79B4F8AACE6627E0DD5727C");
		
		/// <summary>
		/// ID справочника "Контактные лица"
		/// </summary>
		public static DS.OID CONTACT_PERSONS_DICTIONARY_ID = OID.FromString("000000007C859E03057E448EB38906F29A1B7CEF");
	}
}
