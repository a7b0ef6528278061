/*
 * MAPI-style messaging contracts: an address book that resolves display names to address OIDs and
 * descriptions, and a mapping between message classes, categories and named property tags.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
	public enum GetIDsFromNamesFlags
	{
		MAPI_NONE = 0,
		MAPI_CREATE = 2
	}

	/// <summary>
	/// Values 1 and 2 are distinct bits, but without [Flags] a combined value prints as the number
	/// 3.
	/// </summary>
	public enum GetNamesFromIDsFlags
	{
		MAPI_NONE = 0,
		MAPI_NO_STRINGS = 1,
		MAPI_NO_IDS = 2
	}

	public interface IAddressBook
	{
		bool[] ResolveNames(string[] addressDisplayNames, out DS.OID[][] resolvedAddressOIDs, out AddressDescription[] oneOffAddresses);
		/// <summary>
		/// Both Obsolete overloads draw compiler warnings; the ResolveNames overload with resolved
		/// OIDs and ResolveNames2 remain unmarked.
		/// </summary>
		[Obsolete("Глючный метод. Не поддерживается!")]
		bool[] ResolveNames(string[] addressDisplayNames, out AddressDescription[] oneOffAddresses);
		[Obsolete("Глючный метод. Не реализован!")]
		bool ResolveName(string addressDisplayName, out AddressDescription oneOffAddress);
		bool[] ResolveNames2(string[] addressDisplayNames, out AddressDescription2[][] oneOffAddresses);
		AddressDescription[] GetAddressDescriptionForUser(DS.OID userOID, string addrType);
		AddressDescription2 GetAddressDescriptionForEntryId(byte[] entryId);
		void SynchronizeAllAddressBook();
	}

	public interface IMAPIMessaging
	{
		[FirstOverloadSignature]
		DS.OID GetMessageClassCategory(string messageClass, out string superMessageClass);
		void SetMessageClassCategory(string messageClass, DS.OID categoryOID);
		string[] MessageClasses { get; }
		string GetCategoryMessageClass(DS.OID categoryOID);
		DS.OID GetMessageClassCategory(string messageClass);
		/// <summary>
		/// params lets callers pass any number of MAPINameID values, or none, as an array.
		/// </summary>
		DS.TPropertyTag[] GetIDsFromNames(GetIDsFromNamesFlags flags, params MAPINameID[] propNames);
		MAPINameID[] GetNamesFromIDs(string propertySet, DS.TPropertyTag[] tags, GetNamesFromIDsFlags flags);
	}
}
