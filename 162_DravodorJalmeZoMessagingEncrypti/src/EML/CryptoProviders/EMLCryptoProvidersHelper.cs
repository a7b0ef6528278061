/*
 * Finds, opens and creates the attachment objects of the acting user that serve as certificate and
 * key ring storages. A lookup uses an equality restriction on a file name or extension property
 * among the children of the user's PR_MESSAGE_ATTACHMENTS. GetCertificateStorage takes the first
 * hit, and OpenStorageStream opens that object's binary data. CreateCertificateStorage adds a new
 * storage that a lookup by the same name can find afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Objects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML.CryptoProviders
{
	public class EMLCryptoProvidersHelper
	{
		public static readonly string PGPSecretStorageStorage = "pgpsecretstorage.gpg";
		public static readonly string PGPPublicStorageStorage = "pgppublicstorage.gpg";

		public static string CertificateExtensionForSmime(string email)
		{
			return email + ".pfx_certificate";
		}

		public static string GetClearEmailForSmime(string email)
		{
			if (email.Contains(".pfx_certificate")) {
				email = email.Replace(".pfx_certificate", "");
			}
			return email;
		}

		/// <summary> Gets certificates for S/MIME encryption </summary>
		/// <param name="session"> Session </param>
		/// <param name="extension"> Fileextension of certificate (PR_ATTACH_EXTENSION) </param>
		/// <returns></returns>
		public static OID[] GetCertificatesForSmime(ISession session, string @extension)
		{
			return _GetOIDs(session, @extension, Attachment.PR_ATTACH_EXTENSION);
		}

		/// <summary> Gets certificate storage by its file name </summary>
		/// <param name="session"> Session </param>
		/// <param name="certificateStorageName"> File name of the storage (PR_ATTACH_FILENAME) </param>
		/// <returns></returns>
		public static OID GetCertificateStorage(ISession session, string certificateStorageName)
		{
			// Several storages may share a file name; only the first one returned is used, and
			// none yields OID.Unspecified, which callers check.
			var storages = _GetOIDs(session, certificateStorageName, Attachment.PR_ATTACH_FILENAME);
			if (storages == null || storages.Length == 0) {
				return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			}
			return storages[0];
		}

		/// <summary> Retrives OIDs for specified resitriction </summary>
		/// <param name="session"> Session </param>
		/// <param name="restrictName"></param>
		/// <param name="restrictTag"></param>
		/// <returns></returns>
		private static OID[] _GetOIDs(ISession session, string restrictName, TPropertyTag restrictTag)
		{
			var filenameRestrict = new PropertyRestriction {
				PropertyTag = restrictTag,
				relop = DS.relopEQ.ConstVal,
				PropertyValue = new ObjectProperty {
					PropertyTag = restrictTag,
				}
			};
			// The same tag is set on the restriction and on its value, so the single property is
			// compared for equality with restrictName.
			filenameRestrict.PropertyValue.Value.SetstrVal(restrictName);

			var certRestrict = new TableRestriction {
				RestrictionType = DS.resProperty.ConstVal,
				Restriction = new object[] { filenameRestrict }
			};
			// The search is rooted at the acting user's OID and its PR_MESSAGE_ATTACHMENTS table.
			return session.ObjectDataManager.GetChildren(
				new[] { session.AccessControlManager.RoleManager.ActAsUserOID },
				new[] { Message.PR_MESSAGE_ATTACHMENTS },
				certRestrict,
				true,
				true
				);
		}

		/// <summary> Opens storage with resction to him </summary>
		/// <param name="session"> Session</param>
		/// <param name="storageOID"> which storage to open </param>
		/// <returns> stream </returns>
		public static Stream OpenStorageStream(ISession session, OID storageOID)
		{
			// A null session or an empty OID gives null instead of an exception.
			if (session == null || storageOID.IsEmptyOrUnspecified()) {
				return null;
			}
			// The stream is opened for reading and writing; the callers read from it too.
			return
				session.ObjectDataManager.UpdateBinaryStream(
					storageOID,
					Attachment.PR_ATTACH_DATA_BIN,
					BinaryStreamAccessMode.ReadAndWrite
				).WrapStream();
		}

		public static OID CreateCertificateStorage(ISession session, string name)
		{
			string fileExt = String.Empty;
			try {
				// Path.GetExtension keeps the leading dot: "pgppublicstorage.gpg" gives ".gpg",
				// and a name without a dot gives an empty string. If it throws, the whole name is
				// used as the extension.
				fileExt = Path.GetExtension(name);
			}
			catch {
				fileExt = name;
			}

			var list = new List<ObjectProperty>();
			list.Add(ObjectPropertyBuilder.Create(Attachment.CategoryOID,
							  PropertyTags.ObjectCategoryOID));
			list.Add(ObjectPropertyBuilder.Create(name,
						  Attachment.PR_ATTACH_FILENAME));
			list.Add(ObjectPropertyBuilder.Create(name,
			   Attachment.PR_ATTACH_LONG_PATHNAME));
			list.Add(ObjectPropertyBuilder.Create(fileExt,
			   Attachment.PR_ATTACH_EXTENSION));
			list.Add(ObjectPropertyBuilder.Create(1,  //ATTACH_BY_VALUE
			   Attachment.PR_ATTACH_METHOD));
			list.Add(ObjectPropertyBuilder.Create(true,
			   Attachment.PR_ATTACH_HIDDEN));
			list.Add(ObjectPropertyBuilder.Create(name,
			   PropertyTags.DisplayName));

			var fileOid = session.ObjectDataManager.CreateObject(
				session.AccessControlManager.RoleManager.ActAsUserOID,
				Message.PR_MESSAGE_ATTACHMENTS,
				list.ToArray()
			);
			// Inheritance is reset on the new object before the administrator entry below is
			// written.
			session.ObjectDataManager.AccessControlManager.ChangeInheritance(
				fileOid,
				InheritanceModificationFlags.Reset
			);
			// give administrator full privileges for this object
			var acl = new ACL {
				Read = PermissionState.Allowed,
				Modify = PermissionState.Allowed,
				CreateChildren = PermissionState.Allowed,
				Delete = PermissionState.Allowed,
				DeleteChildren = PermissionState.Allowed,
				ChangeOwner = PermissionState.Allowed,
				ModifyAccessRights = PermissionState.Allowed,
				Delegate = PermissionState.Allowed,
			};
			// ACL.Fields.All applies every permission field of the entry, all of them set to
			// Allowed above.
			session.ObjectDataManager.AccessControlManager.SetACL(
						fileOid,
						Objects.AdministratorUserOID,
						acl,
						ACL.Fields.All
			);
			// The PGP public ring path ignores this OID and looks the storage up again by name.
			return fileOid;
		}
	}
}
