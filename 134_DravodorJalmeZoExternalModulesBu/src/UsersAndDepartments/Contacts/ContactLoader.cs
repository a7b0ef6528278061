/*
 * Reads the contacts stored in a folder. It lists the folder's children under
 * PR_CONTAINER_CONTENTS and fetches their display name, category and three e-mail slots in one
 * GetProperties call. It then builds a Contact for each child that has a category. Each e-mail
 * slot becomes a ContactAddress only when its address and address type are both present.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Contacts
{
	internal class ContactLoader : IContactLoader
	{
		/// <summary>
		/// Order matters: index 0 is the display name and 1 the category. Indexes 2–4, 5–7 and 8–10
		/// hold the address, type and display name of e-mail 1, 2 and 3. Load and _LoadAddress read
		/// the returned rows by these positions.
		/// </summary>
		private static readonly DS.TPropertyTag[] _TAGS = new DS.TPropertyTag[11]
		{
			PropertyTags.DisplayName,
			PropertyTags.ObjectCategoryOID,
			MailUser.Attributes.Email1EmailAddress.Tag,
			MailUser.Attributes.Email1EmailAddressType.Tag,
			MailUser.Attributes.Email1DisplayName.Tag,
			MailUser.Attributes.Email2EmailAddress.Tag,
			MailUser.Attributes.Email2EmailAddressType.Tag,
			MailUser.Attributes.Email2DisplayName.Tag,
			MailUser.Attributes.Email3EmailAddress.Tag,
			MailUser.Attributes.Email3EmailAddressType.Tag,
			MailUser.Attributes.Email3DisplayName.Tag
		};

		/// <summary>
		/// The three e-mail tag arrays repeat slices of _TAGS, so _LoadAddress can check that each
		/// read value carries the tag expected at its position.
		/// </summary>
		private static readonly DS.TPropertyTag[] _TAGS_EMAIL1 = new DS.TPropertyTag[3]
		{
			MailUser.Attributes.Email1EmailAddress.Tag,
			MailUser.Attributes.Email1EmailAddressType.Tag,
			MailUser.Attributes.Email1DisplayName.Tag
		};

		private static readonly DS.TPropertyTag[] _TAGS_EMAIL2 = new DS.TPropertyTag[3]
		{
			MailUser.Attributes.Email2EmailAddress.Tag,
			MailUser.Attributes.Email2EmailAddressType.Tag,
			MailUser.Attributes.Email2DisplayName.Tag
		};

		private static readonly DS.TPropertyTag[] _TAGS_EMAIL3 = new DS.TPropertyTag[3]
		{
			MailUser.Attributes.Email3EmailAddress.Tag,
			MailUser.Attributes.Email3EmailAddressType.Tag,
			MailUser.Attributes.Email3DisplayName.Tag
		};

		private IObjectDataManager _Obj;

		public ContactLoader(IObjectDataManager obj)
		{
			_Obj = obj ?? throw new ArgumentNullException("obj");
		}

		public Contact[] Load(DS.OID folderID)
		{
			if (DS.OIDExtensions.IsEmptyOrUnspecified(folderID))
			{
				// An empty or unspecified folder ID raises ArgumentException, with the ID's text
				// as the message.
				throw new ArgumentException(DS.OIDExtensions.ToStringRepresentation(folderID), "folderID");
			}
			DS.OID[] children = _Obj.GetChildren(folderID, MessagesFolder.PR_CONTAINER_CONTENTS);
			if (children == null || children.Length == 0)
			{
				return new Contact[0];
			}
			// The result is read as one row per child, in the same order as children, with each
			// row in _TAGS order.
			DS.ObjectProperty[][] properties = _Obj.GetProperties(children, _TAGS);
			List<Contact> list = new List<Contact>(children.Length);
			for (int i = 0; i < children.Length; i++)
			{
				DS.ObjectProperty[] array = properties[i];
				// A child with no returned row is skipped.
				if (array == null)
				{
					continue;
				}
				string text = string.Empty;
				// A value is read only when its slot carries the expected tag; otherwise the name
				// stays empty.
				if (DS.TPropertyTagExtensions.IsEquals(array[0].PropertyTag, PropertyTags.DisplayName))
				{
					text = array[0].Value.GetstrVal();
				}
				// A child whose category slot does not hold ObjectCategoryOID is left out of the
				// result.
				if (DS.TPropertyTagExtensions.IsEquals(array[1].PropertyTag, PropertyTags.ObjectCategoryOID))
				{
					DS.OID oID = array[1].Value.GetoidVal();
					Contact item = new Contact(children[i], oID, text);
					// Offsets 2, 5 and 8 are where each e-mail slot starts in _TAGS.
					item.Email1 = _LoadAddress(2, array, _TAGS_EMAIL1);
					item.Email2 = _LoadAddress(5, array, _TAGS_EMAIL2);
					item.Email3 = _LoadAddress(8, array, _TAGS_EMAIL3);
					list.Add(item);
				}
			}
			return list.ToArray();
		}

		private ContactAddress _LoadAddress(int i, DS.ObjectProperty[] props, DS.TPropertyTag[] emailTags)
		{
			string text = null;
			string emailAddressType = null;
			string name = null;
			if (DS.TPropertyTagExtensions.IsEquals(props[i].PropertyTag, emailTags[0]))
			{
				text = props[i].Value.GetstrVal();
			}
			if (DS.TPropertyTagExtensions.IsEquals(props[i + 1].PropertyTag, emailTags[1]))
			{
				emailAddressType = props[i + 1].Value.GetstrVal();
			}
			if (DS.TPropertyTagExtensions.IsEquals(props[i + 2].PropertyTag, emailTags[2]))
			{
				name = props[i + 2].Value.GetstrVal();
			}
			// Address and type are both required, while a missing display name still yields an
			// address with a null name. Example: address set and type empty gives null.
			if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(emailAddressType))
			{
				return null;
			}
			return new ContactAddress(text, name, emailAddressType);
		}
	}
}
