/*
 * Turns a stored message into a signed and/or encrypted FPK and back. EncryptObject reads the
 * plugin options from the holder and converts the loaded message into an FPKCrypted that carries
 * those options and the recipient loader. EncryptFPK receives the native FPK handle and runs each
 * selected plugin, passing recipients to encrypting plugins. The saved file then replaces the
 * message content as a hidden "original.fpk" attachment. DecryptObjectForTests and DecryptObject
 * do the reverse: they find that attachment, rebuild the message from it and remove it. Decryption
 * results and the sender certificate live in static fields, so all instances share them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using Dravodor.JalmeZo.Messaging.CryptoPlugin;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Certificates;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel;
using System.Windows.Forms;
using Dravodor.GalviNor.Provider.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.InternetMail.Mail;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using Dravodor.GalviNor.Provider.Converters;
using Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter;
using Microsoft.Win32;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.FPK
{
	using FPK = Dravodor.GalviNor.Provider.Messaging.FPK;
	using OID = DS.OID;
	using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
	using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
	using Resource = Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.BRADADEX.Resource;

	/// <summary>
	/// FPK that signs and encrypts its contents with the crypto plugins
	/// selected in the message's plugin options.
	/// </summary>
	public class FPKCrypted : FPK
	{
		/// <summary>
		/// Loader of the recipients' certificates and addresses.
		/// </summary>
		private ICertificatesLoader _UserCertificatesLoader;

		/// <summary>
		/// Holds plugin options that was used for encryption.
		/// </summary>
		private string[] _PluginOptions;

		/// <summary>
		/// Used in DecryptObject method. If string is excisted in MessageClass 
		/// of message we make assumption that such message is secured and we
		/// can start decryption.
		/// </summary>
		private const string MessageClassSecured = "ipm.note.secure";

		public FPKCrypted (
				string filePath,
				IOneSertificateLoader certificatesLoader
				)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Used by EncryptObject; the loader and the "name---type" option strings are kept for
		/// EncryptFPK.
		/// </summary>
		internal FPKCrypted(
					ICertificatesLoader userCertificatesLoader,
					string[] pluginOptions
					)
		{
			_UserCertificatesLoader = userCertificatesLoader;
			_PluginOptions = pluginOptions;
		}

		#region Public methods

		/// <summary>
		/// Clear some plugins data.
		/// </summary>
		public static void DestroyPluginsData()
		{
			throw new NotSupportedException();
		}

		#endregion

		/// <summary>
		/// Returns a static field, so every instance reports the certificate from the last
		/// successful SENDER_SERT read; it stays null until one succeeds.
		/// </summary>
		public byte[] SenderSertificate
		{
			get { return _SenderSertificate; }
		}

		#region Private methods

		/// <summary>
		/// Shared by the whole process. It is cleared at the start of each
		/// _GetDecryptionInformation and read by SetDecryptionInformation when the caller passes no
		/// results.
		/// </summary>
		static List<string> _DecryptionResults = new List<string>();
		static byte[] _SenderSertificate = null;

		/// <summary>
		/// Queries each plugin index of each loaded library for four parameters. errorCode is reset
		/// to -1 before every call, so only a call that sets it to 0 adds a result.
		/// </summary>
		private void _GetDecryptionInformation(int fpk)
		{
			_DecryptionResults.Clear();

			var cryptoPluginsManager = CryptoPluginsManagerWrapper.Instance;
			var fpkPlugin = FpkPlugin.Instance;

			// On first use, loads the "Default" plugin set limited to the S/MIME plugin type.
			if (!cryptoPluginsManager.Loaded)
				cryptoPluginsManager.Load("Default", (uint)CryptoPluginType.SmimePlugin);
			var libraries = cryptoPluginsManager.Libraries;
			for (int i = 0; i < libraries.Count; i++)
			{
				var plugins = libraries[i].Plugins;
				for (int j = 0; j < plugins.Count; j++)
				{
					int errorCode = -1;
					// A name "X" is stored as "X#:#italic#:#bold" and a result "R" as "R#:#bold";
					// the extended error text is stored with no markers.
					var pluginName = fpkPlugin.GetParameter(fpk, j, "GET_PLUGIN_SHOW_NAME_AFTER_RESTORE_DATA_ANSI", ref errorCode);
					if (errorCode == 0)
						_DecryptionResults.Add(string.Format("{0}#:#italic#:#bold", pluginName));

					errorCode = -1;
					var decriptionResult = fpkPlugin.GetParameter(fpk, j, "GET_RESTREAM_DATA_RESULTS_ANSI", ref errorCode);
					if (errorCode == 0)
						_DecryptionResults.Add(string.Format("{0}#:#bold", decriptionResult));

					errorCode = -1;
					var decriptionErrors = fpkPlugin.GetParameter(fpk, j, "GET_RESTREAM_DATA_RESULTS_EXT_ANSI", ref errorCode);
					if (errorCode == 0)
						_DecryptionResults.Add(decriptionErrors);

					errorCode = -1;
					// If several plugins return a sender certificate, the last one overwrites the
					// static field.
					var senderSertificate = fpkPlugin.GetParameterB(fpk, j, "SENDER_SERT", ref errorCode);
					if (errorCode == 0)
						_SenderSertificate = senderSertificate;
				}
			}
		}

		#endregion

		/// <summary>
		/// A null or empty array falls back to a snapshot of the static list; if that list is also
		/// empty, an empty array is written to the multi-valued property.
		/// </summary>
		public static void SetDecryptionInformation(IObjectHolder objectHolder, string[] decriptionResult)
		{
			string[] res;
			if (decriptionResult == null || decriptionResult.Length == 0)
			{
				res = _DecryptionResults.ToArray();
			}
			else
			{
				res = decriptionResult;
			}

			objectHolder[AdditionalPropertyTags.DecriptionResult.Tag].StringValues = res;
		}

		/// <summary>
		/// This method is call from FpkPlugin.
		/// </summary>
		/// <param name="fpk">Parameter, passed from FpkPlugin.</param>
		/// <exception cref="FPKCryptedException"></exception>
		protected override void EncryptFPK(int fpk)
		{
			// Runs three passes over the options so signing happens before encryption. Pass 0
			// takes types with the OnlySignPluginCanSigned bit, pass 1 OnlySignPluginCanEncrypt,
			// and pass 2 OnlyEncryptPluginCanEncrypt. An option with several of these bits is used
			// in each matching pass.
			var fpkPlugin = FpkPlugin.Instance;

			//first of all sign message, than encrypt
			for (int pass = 0; pass < 3; pass ++)
			{
				foreach (var pluginOption in _PluginOptions)
				{
					// "PluginA---CanSign" splits into two parts. "PluginA---" gives one part
					// because empty entries are dropped, and "A---B---C" gives three; either
					// throws, already in pass 0, whatever its type.
					var pluginOptionVals = pluginOption.Split(new string[] { "---" }, StringSplitOptions.RemoveEmptyEntries);
					if (pluginOptionVals.Length != 2)
						throw new FPKCryptedException("Invalid plugin options.");
					string pluginName = pluginOptionVals[0];
					uint pluginType = (uint)CryptoPluginWrapper.CryptoPluginTypeFromStirng(pluginOptionVals[1]);
					switch (pass)
					{
						case 0:
							// This continue applies to the foreach, not the switch, so it skips
							// the option for this pass only.
							if ((pluginType & (uint)CryptoPluginType.OnlySignPluginCanSigned) == 0)
								continue;
							break;
						case 1:
							if ((pluginType & (uint)CryptoPluginType.OnlySignPluginCanEncrypt) == 0)
								continue;
							break;
						case 2:
							if ((pluginType & (uint)CryptoPluginType.OnlyEncryptPluginCanEncrypt) == 0)
								continue;
							break;
					}

					// IdNeeded is added only after the pass filter, so it never affects which
					// options are selected.
					pluginType |= ((uint)CryptoPluginType.IdNeeded);
					FpkPluginErrorInfo error = null;
					int pluginHandle = -1;
					try
					{
						// Any exception from UsePlugin becomes handle -10. It then takes the error
						// branch below without a filled error, so the message shows -10.
						pluginHandle = fpkPlugin.UsePlugin(fpk, pluginName, pluginType, "Default", ContextWindow, ref error);
					}
					catch
					{
						pluginHandle = -10;
					}
					if (pluginHandle < 0)
					{
						// When the plugin filled an error with a description, the message shows
						// its ResultCode followed by that text. Otherwise the message shows the
						// handle value.
						if (error != null && !string.IsNullOrEmpty(error.Description))
							throw new FPKCryptedException(
								string.Format(Resource.ErrorCode
												+ Environment.NewLine
												+ error.Description
											, error.ResultCode)
								, error
								);
						else
							throw new FPKCryptedException(
								string.Format(Resource.ErrorCode
											, pluginHandle)
								);
					}

					// Only types with the OnlyEncryptPluginCanEncrypt bit receive recipients.
					// Certificates are sent for the named provider or a binary-certificate loader;
					// otherwise addresses are sent.
					if ((pluginType & (uint)CryptoPluginType.OnlyEncryptPluginCanEncrypt) != 0)
					{
						if (pluginName.Contains("generic_provider_obtelix")
						|| (_UserCertificatesLoader.LoaderType == LoaderTypes.ByBinarySertificate)
						)
							_ProcessUserCertificates(fpk, pluginHandle, _UserCertificatesLoader);
						else
							_ProcessUserAdresses(fpk, pluginHandle, _UserCertificatesLoader);
					}

				}
			}
		}

		/// <summary>
		/// Static and shared by all instances; IntPtr.Zero unless set. It is passed to UsePlugin as
		/// the window handle.
		/// </summary>
		public static IntPtr ContextWindow
		{
			get;
			set;
		}

		public static void EncryptObject(
				IObjectHolder objectHolder,
				ICertificatesLoader userCertificatesLoader
				)
		{
			// Each option is checked by substring over the whole string. For example,
			// "X---CanSign" sets only canSign, and an option containing both words sets both
			// flags.
			var objectHolderPluginOptions = objectHolder[CryptedMessage.PluginOptionsTag];
			bool canSign = false;
			bool canEncrypt = false;

			if (objectHolderPluginOptions.Exists)
				foreach (var pluginOption in objectHolderPluginOptions.StringValues)
				{
					if (pluginOption.Contains("CanSign"))
						canSign = true;
					if (pluginOption.Contains("CanEncrypt"))
						canEncrypt = true;
				}
			// With nothing to sign or encrypt, the message becomes a plain outbound note with
			// encryption flag 0, and no FPK is built.
			if (!canEncrypt && !canSign)
			{
				objectHolder[Message.PR_MESSAGE_CLASS].StringValue = "IPM.Note";
				objectHolder.CategoryId = OutboundMessage.CategoryOID;
				objectHolder[AdditionalPropertyTags.EncryptionPropery.Tag].IntValue = 0;
				return;
			}

			//If we have original message - remove it.
			_RemoveOriginalFPK(objectHolder);

			// The Encryption-mode wrapper is what the loader reads the message through.
			var objectHolderWrapper = new ObjectHolderWrapperIObject(objectHolder, ObjectHolderWrapperIObject.EncryptionModeEnum.Encryption);

			var encryptedFPK = string.Empty;
			// A unique directory per call keeps parallel calls apart. The fixed name
			// "original.fpk" is also the attachment name that _RemoveOriginalFPK and
			// DecryptObjectForTests search for.
			var fpkTempDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			var originalFPK = Path.Combine(fpkTempDir, "original.fpk");
			var mailMessageLoader = new MailMessageLoader(
					new Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoaderSite.DefaultMailMessageLoaderSite(objectHolderWrapper, ((ISessionHolder)objectHolder).Session.Session)
					);
			// The message, the FPK and the convertor are disposed before the file is moved. An
			// empty path from SaveTo makes the try block return with the holder unchanged, and the
			// finally block still clears the directory.
			using (var messageLoaded = mailMessageLoader.Load(ExtendedMailMessageFutures.All))
			using (var unencryptedFpk = new FPKCrypted(userCertificatesLoader, objectHolderPluginOptions.StringValues))
			using (var convertor = new MailMessageToFPKConvertor())
			{
				convertor.Convert(messageLoaded, unencryptedFpk, FPK.CopyFlags.RemoveUnusedImages);
				encryptedFPK = unencryptedFpk.SaveTo(fpkTempDir, FPK.SaveFlags.None, FPK.CopyFlags.RemoveUnusedImages);
			}

			try
			{
				if (string.IsNullOrEmpty(encryptedFPK))
					return;

				// Encryption takes precedence: with both flags set the class is "IPM.Note.Secure".
				// Both classes contain "ipm.note.secure" once lowercased, which is what
				// DecryptObjectForTests checks.
				if (canEncrypt)
				{
					objectHolder[Message.PR_MESSAGE_CLASS].StringValue = "IPM.Note.Secure";
					objectHolder.CategoryId = OutboundMessageEncrypted.Category.OID;
					objectHolder[AdditionalPropertyTags.EncryptionPropery.Tag].IntValue = 1;
				}
				else if (canSign)
				{
					objectHolder[Message.PR_MESSAGE_CLASS].StringValue = "IPM.Note.Secure.Sign";
					objectHolder.CategoryId = OutboundMessageDigitallySigned.Category.OID;
					objectHolder[AdditionalPropertyTags.EncryptionPropery.Tag].IntValue = 1;
				}

				// The saved file is renamed before attaching so the attachment gets the
				// searched-for name. The old attachments and every body format are then deleted,
				// so only the placeholder text and the FPK remain.
				File.Move(encryptedFPK, originalFPK);
				objectHolder[Message.PR_MESSAGE_ATTACHMENTS].DeleteValue();
				objectHolder[Message.PR_BODY].DeleteValue();
				objectHolder[Message.PR_RTF_COMPRESSED].DeleteValue();
				objectHolder[Message.PR_HTML].DeleteValue();

				// The code page is stored with the body so its bytes are read in the same
				// Encoding.Default they were written with.
				objectHolder[Message.PR_BODY].BinaryValue = Encoding.Default.GetBytes(Resource.EncryptedMessageText);
				objectHolder[Message.PR_INTERNET_CPID].IntValue = Encoding.Default.CodePage;

				_CreateAndHideAttach(originalFPK, objectHolder);
			}
			finally
			{
				// Cleanup failures are swallowed so they never replace the result or an exception
				// from the try block. The recursive delete also removes anything else SaveTo left
				// in the directory.
				try
				{
					if (!string.IsNullOrEmpty(originalFPK) && File.Exists(originalFPK))
						File.Delete(originalFPK);

					if (!string.IsNullOrEmpty(encryptedFPK) && File.Exists(encryptedFPK))
						File.Delete(encryptedFPK);

					if (!string.IsNullOrEmpty(fpkTempDir) && Directory.Exists(fpkTempDir))
						Directory.Delete(fpkTempDir, true);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Reads the attachment list of the stored object by Id, not of the in-memory holder. It
		/// removes only the first attachment whose display name contains "original.fpk", so
		/// re-encrypting does not pile up FPK attachments.
		/// </summary>
		private static void _RemoveOriginalFPK(IObjectHolder objectHolder)
		{
			var olderProperties = ((ISessionHolder)objectHolder).Session.GetObjectsProperties(
					new OID[] { objectHolder.Id },
					new TPropertyTag[] { Message.PR_MESSAGE_ATTACHMENTS }
					);
			if (olderProperties != null && olderProperties[0][0].Exists)
			{
				var oldAttachmentNames = olderProperties[0][0].Property.GetMVoidVal();
				var oldAttachmentDisplayNames = ((ISessionHolder)objectHolder).Session.GetObjectsDisplayNames(oldAttachmentNames);
				for (int i = 0; i < oldAttachmentDisplayNames.Length; ++i)
				{
					if (oldAttachmentDisplayNames[i].Contains("original.fpk"))
					{
						objectHolder.RemoveObjects(objectHolder.Category[Message.PR_MESSAGE_ATTACHMENTS], new OID[] { oldAttachmentNames[i] });
						break;
					}
				}
			}
		}

		/// <summary>
		/// Creates one attachment from the file and sets PR_ATTACH_HIDDEN on it. The flag is saved
		/// on the attachment through ITransactiveEntity.
		/// </summary>
		private static void _CreateAndHideAttach(
				string fileName,
				IObjectHolder messageHolder
				)
		{
			var newAttachmentIds = messageHolder.CreateAttachments(new string[] { fileName });

			using (var attachmentHolder = messageHolder.OpenObject(messageHolder.Category[Message.PR_MESSAGE_ATTACHMENTS], newAttachmentIds[0]))
			{
				attachmentHolder[Attachment.PR_ATTACH_HIDDEN].BoolValue = true;
				((ITransactiveEntity)attachmentHolder).SaveChanges();
			}
		}

		/// <summary>
		/// Checks whether the x509 encryption plugin loads at the JalmeZoClient startup.
		/// JalmeZo7v5 contains the "DisableJalmeZoExchExt" the boolean key. The key specifies will plugin be 
		/// loaded during startup. If the key does not exist or set to 0 the plugin will be loaded,
		/// if set to 1 plugin will not be loaded.
		/// This key is stored at "SOFTWARE\DRAVODOR\JalmeZo Client".
		/// </summary>
		/// <returns>False if the key "DisableJalmeZoExchExt" is set to a non-zero value, otherwise true.</returns>
		public static bool IsSecurityPluginsEnabled
		{
			// The key is opened read-only under HKLM. Convert.ToInt32 also accepts a string value,
			// so a REG_SZ "1" yields false in the same way as a DWORD 1.
			get
			{
				var subKeyName = @"SOFTWARE\DRAVODOR\JalmeZo Client";
				bool res = true;
				using (var subKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKeyName, false))
				{
					//just to avoid exceptions if registry sub key not found. OpenSubKey method
					//does not create a new sub-key.
					if (subKey == null)
						return res;
					var binFileValue = subKey.GetValue("DisableJalmeZoExchExt");
					//avoid exception if the value is not exist.
					if (binFileValue != null)
						res = Convert.ToInt32(binFileValue) == 0 ? true : false;
					return res;
				}
			}
		}
		internal static void PrepareEncryptObject(IObjectHolder objectHolder, ICertificatesLoader userCertificatesLoader)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// COMPATIBILITY receives a pointer to a local int, which is valid only during that call.
		/// Each address is passed as an ANSI buffer of Length + 1 bytes to include the terminating
		/// null. The buffer is freed as soon as SetParameter returns.
		/// </summary>
		private static unsafe void _ProcessUserAdresses(
				int fpk,
				int pluginHandle,
				ICertificatesLoader userCertificatesLoader
				)
		{
			var fpkPlugin = FpkPlugin.Instance;
			int compatibility = 0;
			fpkPlugin.SetParameter(fpk, pluginHandle, "COMPATIBILITY", (IntPtr)(&compatibility), sizeof(int));

			// Results for the user's own addresses are not checked; only recipient failures are
			// recorded below.
			foreach (var address in userCertificatesLoader.RealUserAddresses)
			{
				var mayBePathToCertW = Marshal.StringToCoTaskMemAnsi(address);
				fpkPlugin.SetParameter(fpk, pluginHandle, "RECIP_ADDRESS", mayBePathToCertW, address.Length + 1);
				Marshal.FreeCoTaskMem(mayBePathToCertW);
			}

			foreach (var address in userCertificatesLoader.RecipientsAddresses)
			{
				var mayBePathToCertW = Marshal.StringToCoTaskMemAnsi(address);
				var res = fpkPlugin.SetParameter(fpk, pluginHandle, "RECIP_ADDRESS", mayBePathToCertW, address.Length + 1);
				Marshal.FreeCoTaskMem(mayBePathToCertW);
				// A failure is recorded only when a description comes back, and a repeated address
				// keeps the latest text. A failure with an empty description leaves no record.
				if (res != 0)
				{
					int errorCode = 0;
					var errorDescription = fpkPlugin.GetParameter(fpk, pluginHandle, "GET_LAST_ERROR_DESCRIPTION", ref errorCode);
					if (!string.IsNullOrEmpty(errorDescription))
					{
						if (userCertificatesLoader.RecipientsAdressesErrorsDescriptions.ContainsKey(address))
							userCertificatesLoader.RecipientsAdressesErrorsDescriptions[address] = errorDescription;
						else
							userCertificatesLoader.RecipientsAdressesErrorsDescriptions.Add(address, errorDescription);
					}
				}
			}
		}

		/// <summary>
		/// Sends each recipient's textual key tags and then its binary certificates, after setting
		/// COMPATIBILITY as in _ProcessUserAdresses. Failing entries are added to
		/// ProblemCertificates at most once.
		/// </summary>
		private static unsafe void _ProcessUserCertificates(
                int fpk,
				int pluginHandle,
				ICertificatesLoader userCertificatesLoader
                )
		{
			var fpkPlugin = FpkPlugin.Instance;
			int compatibility = 0;
			fpkPlugin.SetParameter(fpk, pluginHandle, "COMPATIBILITY", (IntPtr)(&compatibility), sizeof(int));

			foreach (var userCert in userCertificatesLoader.Certificates)
			{
				// An entry with no certificate of either kind is a problem at once and sends
				// nothing.
				if (userCert.Certificates.Count == 0 && userCert.BinaryCertificates.Count == 0)
				{
					userCertificatesLoader.ProblemCertificates.Add(userCert);
					continue;
				}

				// Iterates over a copy because the failure branch can remove items from
				// userCert.Certificates.
				foreach (var singleCert in new List<string>(userCert.Certificates))
				{
					var certIdW = Marshal.StringToCoTaskMemAnsi(singleCert);
					var res = fpkPlugin.SetParameter(fpk, pluginHandle, "KEY_TAG", certIdW, singleCert.Length + 1);
					Marshal.FreeCoTaskMem(certIdW);
					if (res != 0)
					{
						int errorCode = 0;
						var errorDescription = fpkPlugin.GetParameter(fpk, pluginHandle, "GET_LAST_ERROR_DESCRIPTION", ref errorCode);
						if (!string.IsNullOrEmpty(errorDescription))
							userCert.CertificatesErrorDescription[singleCert] = errorDescription;
						else
							//try to proccess other types of certs
							userCert.Certificates.Remove(singleCert);

						if (!userCertificatesLoader.ProblemCertificates.Contains(userCert))
							userCertificatesLoader.ProblemCertificates.Add(userCert);

					}
				}
				foreach (var singleCert in userCert.BinaryCertificates)
				{
					// The array is pinned so the garbage collector cannot move it during the
					// native call. Its length is the raw byte count, with no terminator.
					var pinned = GCHandle.Alloc(singleCert, GCHandleType.Pinned);
					var res = fpkPlugin.SetParameter(fpk, pluginHandle, "RECIP_SERT",
						pinned.AddrOfPinnedObject(), singleCert.Length);
					pinned.Free();

					if (res != 0)
					{
						int errorCode = 0;
						var errorDescription = fpkPlugin.GetParameter(fpk, pluginHandle, "GET_LAST_ERROR_DESCRIPTION", ref errorCode);
						// Errors are keyed by the address name, so if several binary certificates
						// fail for one recipient, only the last description is kept.
						if (!string.IsNullOrEmpty(errorDescription))
							userCert.CertificatesErrorDescription[userCert.Address.Name] = errorDescription;

						if (!userCertificatesLoader.ProblemCertificates.Contains(userCert))
							userCertificatesLoader.ProblemCertificates.Add(userCert);
					}
				}
			}
		}


		/// <summary>
		/// This only for tests, because this method is not callable from server environment
		/// </summary>
		/// <param name="objectHolder">object holder reference</param>
		/// <returns>true if action was fired, otherwise false</returns>
		public static bool DecryptObjectForTests(IObjectHolder objectHolder)
		{
			// Returns false for non-messages. It also returns false when the attachments or
			// encryption flag are missing, the flag is 0, or the class lacks "ipm.note.secure" in
			// any case; "IPM.Note.Secure.Sign" passes.
			if (!objectHolder.Category.IsOrInheritedFrom(Message.CategoryOID))
				return false;

			var properties = ((ISessionHolder)objectHolder).Session.
					GetObjectsProperties(
						new OID[] { objectHolder.Id },
						new TPropertyTag[] {	Message.PR_MESSAGE_ATTACHMENTS,
												AdditionalPropertyTags.EncryptionPropery.Tag,
												Message.PR_MESSAGE_CLASS
											}
						)[0];
			var attachmentsProperty = properties[0];
			var encryptionStateProperty = properties[1];
			var messageClassProperty = properties[2];

			if (!attachmentsProperty.Exists || !encryptionStateProperty.Exists
					|| encryptionStateProperty.Property.GetlVal() == 0 || !messageClassProperty.Exists
					|| !messageClassProperty.Property.GetstrVal().ToLower().Contains(MessageClassSecured))
				return false;

			var attachmentNames = attachmentsProperty.Property.GetMVoidVal();
			var attachmentDisplayNames = ((ISessionHolder)objectHolder).Session.GetObjectsDisplayNames(attachmentNames);

            OID fpkAttachmentOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			// Takes the first attachment named exactly "original.fpk", ignoring case; if there is
			// none, the OID stays Unspecified and the method returns false.
			for (int i = 0; i < attachmentDisplayNames.Length; ++i)
				if (string.Equals(attachmentDisplayNames[i], "original.fpk", StringComparison.OrdinalIgnoreCase))
				{
					fpkAttachmentOID = attachmentNames[i];
					break;
				}

			if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(fpkAttachmentOID))
				return false;

			return DecryptObject(objectHolder, fpkAttachmentOID);
		}

		internal static bool DecryptObject(
					IObjectHolder objectHolder,
					OID fpkAttachmentOID
					)
		{
			var session = ((ISessionHolder)objectHolder).Session;

			// The category is captured here so it can be written back after the saver replaces it.
			var messageCategory = objectHolder.CategoryId;
			var encryptedFpkFilePath = string.Empty;

			try
			{
				using (var attchmentHolder = session.OpenObject(fpkAttachmentOID))
				{
					var encryptedFile = attchmentHolder[Attachment.PR_ATTACH_DATA_BIN];
					// Returning here happens before any temp file exists, so the finally block has
					// an empty path and nothing to delete.
					if (!encryptedFile.Exists)
						return false;

					// The temp file is named by a GUID with no extension. The data is copied in
					// 524288-byte (512 KiB) chunks.
					encryptedFpkFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
					using (var destinationStrem = File.Create(encryptedFpkFilePath))
					{
						using (var sourceStrem = encryptedFile.OpenStream(BinaryStreamAccessMode.Read, true))
							StreamCopy.Perform(sourceStrem, destinationStrem, 524288);
						destinationStrem.Flush();
					}
				}

				var certLoader = new ServerOneSertificateLoader(((ISessionHolder)objectHolder).Session);

				using (var fpkEncrtypted = new FPKCrypted(encryptedFpkFilePath, certLoader))
				{
					// The sender certificate is registered only when the FPK is signed and a
					// certificate was read.
					if (fpkEncrtypted.IsDigitallySigned && fpkEncrtypted.SenderSertificate != null)
					{
						string externalModuleName = "CryptoCertificatesCenter";
						var cryptoCertificatesManager = (ICryptoCertificatesManager)((ISessionHolder)objectHolder).Session.
								ExternalModuleManager.GetExternalModuleInterface(externalModuleName, typeof(ICryptoCertificatesManager).FullName);
						cryptoCertificatesManager.RegisterCertificate(fpkEncrtypted.SenderSertificate, false);
					}

					var mailMessageConvertor =
							new FPKToMailMessageConvertor()
								.Convert(
									fpkEncrtypted,
									true,
									FPK.CopyFlags.RemoveUnusedImages //for some reasons signed messages could have unused images in binary structure
									);
					using (mailMessageConvertor)
					{
						var holderWrapper = new ObjectHolderWrapperIObject(objectHolder, ObjectHolderWrapperIObject.EncryptionModeEnum.Decryption);
						var mailMessageSaver = 
									new MailMessageSaverExtended(
												mailMessageConvertor,
												holderWrapper,
												((ISessionHolder)objectHolder).Session.Session.MessagingManager,
												((ISessionHolder)objectHolder).Session.Session
							);
						// The saver writes the decrypted content through the Decryption-mode
						// wrapper. The FPK attachment is removed afterwards so the message no
						// longer looks encrypted.
						mailMessageSaver.Save();

						objectHolder.RemoveObjects(
							objectHolder.Category[Message.PR_MESSAGE_ATTACHMENTS],
							new OID[] { fpkAttachmentOID });

						//place decription information before any category changes
						SetDecryptionInformation(objectHolder, null);

						//This is needed to avoid deleting (resetting to 0) of this property.
						//Force setting the property to desired value.
						var holderExtender = objectHolder as IObjectHolderExtender;
						if (holderExtender != null)
							holderExtender.AllowSavingToServer = false;

						//returning old category that has been "forgoten" when inner mail message saved object via MAPI.
						objectHolder.CategoryId = messageCategory;
					}
					// True means the content was restored. Exceptions propagate to the caller
					// after the finally block deletes the temp file.
					return true;
				}
			}
			finally
			{
				if (!string.IsNullOrEmpty(encryptedFpkFilePath) && File.Exists(encryptedFpkFilePath))
					try
					{
						File.Delete(encryptedFpkFilePath);
					}
					catch
					{
						//if something occured here.
						//this not so critical. This is temp file and
						//it will be removed by and OS anyway.
					}
			}
		}
	}
}
