/*
 * Verifies EUSignCP signatures and reads signer certificate data, both for a signature held in
 * memory and for signature records stored as objects. An in-memory signature is opened by
 * VerifyDataBegin in SetSignature, which the constructor calls, and _VerifySignature closes it
 * with VerifyDataEnd. Stored records are handled by copying their Signature property into a file
 * inside a temp or destination folder, named by the record's stored file name and kept inside that
 * folder by _CombineWithinFolder. For verification, that file and the signed object are handed to
 * FileVerifier. The certificate methods query signer 0 through GetSignerInfo and leave empty or
 * minimum values when the call fails.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

using OID = DS.OID;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA {

	/// <summary>
	/// Описывает методы работы с электронной подписью Украины на основе библиотеки ЕС-Центр
	/// </summary>	
	public class DigitalSignatureVerifierContext : BaseContext, IDigitalSignatureVerifierContext, IFileSignVerifier, ISignerCertificateInfo {

		/// <summary>
		/// Signature bytes last passed to SetSignature. GetSignerCertificateInfo reads them again.
		/// </summary>
		private byte[] _Signature;

		public DigitalSignatureVerifierContext(ProviderContext providerContext, byte[] signature, ObjectDataManagment.DigitalSignature.ICryptoProviderContext serverProviderContext)
			: base(providerContext, serverProviderContext) {
			InitializeLibrary();
			SetSignature(signature);
		}

		/// <summary>
		/// Returns true only when VerifyDataEnd returns 0. The out info is assigned even on
		/// failure, and callers read it in both cases.
		/// </summary>
		private bool _VerifySignature(out EUSignCP.IEUSignCP.EU_SIGN_INFO signInfoExtarnal) {

			InitializeLibrary();

			bool result = false;

			if (EUSignCP.IEUSignCP.VerifyDataEnd(out signInfoExtarnal) == 0) {
				result = true;
			}

			return result;
		}

		public VerificationInfo VerifySignature() {
			return VerifySignature(null);
		}

		public VerificationInfo VerifySignature(TextWriter textWriter) {
			
			EUSignCP.IEUSignCP.EU_SIGN_INFO info;
			bool result = this._VerifySignature(out info);

			VerificationInfo verificationInfo = new VerificationInfo();
			verificationInfo.Result = result;
			try {
				// The DateTime constructor throws ArgumentOutOfRangeException for out-of-range
				// fields, for example all zeros. That case is logged and TimeStamp becomes
				// MinValue, while Result still holds the verification outcome.
				verificationInfo.TimeStamp = new DateTime(
					info.time.wYear,
					info.time.wMonth,
					info.time.wDay,
					info.time.wHour,
					info.time.wMinute,
					info.time.wSecond);
			} catch(Exception ex) {
				
				// The log name is built from the current day, month and year without zero padding,
				// so every failure on one day appends to the same file.
				string m_strLogFile = string.Format("{0}_{1}_{2}.log", DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year);
				var tempPath = this._GetTempDir();
				string logPath = System.IO.Path.Combine(tempPath, m_strLogFile);
				System.IO.File.AppendAllText(logPath, 
					ex.ToString());
				System.IO.File.AppendAllText(logPath, Environment.NewLine);
				System.IO.File.AppendAllText(logPath, Environment.NewLine);
				System.IO.File.AppendAllText(logPath, String.Format("Arguments: wYear = {0}, wMonth = {1}, wDay = {2}, wHour = {3}, wMinute = {4}, wSecond = {5}", info.time.wYear, info.time.wMonth, info.time.wDay, info.time.wHour, info.time.wMinute, info.time.wSecond));
				System.IO.File.AppendAllText(logPath, Environment.NewLine);
				System.IO.File.AppendAllText(logPath, "---------------------------------------------------------------------");
				System.IO.File.AppendAllText(logPath, Environment.NewLine);

				verificationInfo.TimeStamp = DateTime.MinValue;
			}

			return verificationInfo;
		}

		/// <summary>
		/// Creates the folder chain under the system temp path when it is missing and returns its
		/// VerificationErrors subfolder.
		/// </summary>
		private string _GetTempDir() {
			
			var tempPath = System.IO.Path.Combine(
				System.IO.Path.GetTempPath(), 
				System.IO.Path.Combine("Dravodor-On-Line", "IIT")
				);

			if (!System.IO.Directory.Exists(tempPath)) {
				System.IO.Directory.CreateDirectory(tempPath);
			}
			var verificationErrorsDir = System.IO.Path.Combine(tempPath, "VerificationErrors");
			if (!System.IO.Directory.Exists(verificationErrorsDir)) {
				System.IO.Directory.CreateDirectory(verificationErrorsDir);
			}
			return verificationErrorsDir;

		}

		public VerificationInfo ShowVerificationInformation(object parentWindow) {
			
			EUSignCP.IEUSignCP.EU_SIGN_INFO info;
			bool result = this._VerifySignature(out info);

			// Shows the signer details through the base ShowSignInfo. The returned info carries
			// only Result; TimeStamp stays at its default.
			this.ShowSignInfo(info);

			return new VerificationInfo() { Result = result };
		}


		/// <summary>
		/// A null signature is stored as null and skips VerifyDataBegin.
		/// </summary>
		public void SetSignature(byte[] signature) {
			this._Signature = signature;
			if (this._Signature != null)
				EUSignCP.IEUSignCP.VerifyDataBegin(this._Signature);
		}

		public bool ShowVerificationInformationFileRecord(OID fileSignatureRecordID) {
			List<EUSignCP.IEUSignCP.EU_SIGN_INFO> signInfo1 = new List<EUSignCP.IEUSignCP.EU_SIGN_INFO>();
			bool res = _VerifyFileRecord(fileSignatureRecordID, signInfo1);
			// Only the first entry FileVerifier collected is shown. When the list is empty,
			// nothing is shown and only the result is returned.
			if (signInfo1.Count > 0) {
				this.ShowSignInfo(signInfo1[0]);
			}
			return res;
		}

		/// <summary>
		/// Reads the record's signed object and file name, writes its signature bytes to a temp
		/// file, and verifies them against the signed object. Entries collected during verification
		/// go into the caller's signInfo.
		/// </summary>
		private bool _VerifyFileRecord(OID fileSignatureRecordID, List<EUSignCP.IEUSignCP.EU_SIGN_INFO> signInfo) {

			var session = ProviderContext.Site.Session.Session;

			ObjectProperty[] record2verifyProps = session.ObjectDataManager.GetProperties(
				fileSignatureRecordID,
				new TPropertyTag[] { ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignedObject.Tag, Attachment.PR_ATTACH_LONG_FILENAME }
			);

			// A null result means the record is missing. The two tags are then checked by
			// position, in the order they were requested.
			if (record2verifyProps == null) {
				throw new System.ApplicationException(
					String.Format(
						Resources.ObjectFileSignatureRecordIDNotExists,
						fileSignatureRecordID.ToStringRepresentation()
					)
				);
			}

			if (!record2verifyProps[0].PropertyTag.IsEquals(ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignedObject.Tag)) {
				throw new System.ApplicationException(
					String.Format(
						Resources.SignedObjectNotSpecifiedForRecord,
						fileSignatureRecordID.ToStringRepresentation()
					)
				);
			}

			if (!record2verifyProps[1].PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME)) {
				throw new System.ApplicationException(
					String.Format(
						Resources.AttachNameNotFound,
						fileSignatureRecordID.ToStringRepresentation()
					)
				);
			}
			string fileSignatureFileName = record2verifyProps[1].Value.GetstrVal();
			OID fileIDWhereAttach = record2verifyProps[0].Value.GetoidVal();

			using (var tempDir = new TempDir()) {

				// A stored name that would leave the temp folder throws ArgumentException.
				var tempPathSignFile = _CombineWithinFolder(tempDir.TempDirectory, fileSignatureFileName);

				using (Stream signature = StreamAccessOptimizer.WrapStream(
					session.ObjectDataManager.UpdateBinaryStream(
						fileSignatureRecordID,
						PropertyTags.Signature,
						BinaryStreamAccessMode.Read
						)
					)) {
					using (Stream destFile = File.Create(tempPathSignFile)) {
						StreamCopy.Perform(signature, destFile, 131072);
					}
				}

				var verifier = new FileVerifier(session);

				// FileVerifier receives the signed object, the copied signature file and the
				// caller's list, and its result is returned unchanged.
				bool verified = verifier.VerifyFile(fileIDWhereAttach, tempPathSignFile, signInfo);

				return verified;

			}
		}

		private static string _CombineWithinFolder(string folder, string fileName) {
			string basePath = Path.GetFullPath(folder);
			string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
			string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) || basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString())
				? basePath
				: basePath + Path.DirectorySeparatorChar;
			if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) {
				throw new ArgumentException(fileName, "fileName");
			}
			return fullPath;
		}

		public bool VerifyFileRecord(OID fileSignatureRecordID) {
			
			List<EUSignCP.IEUSignCP.EU_SIGN_INFO> signInfo1 = new List<EUSignCP.IEUSignCP.EU_SIGN_INFO>();

			return _VerifyFileRecord(fileSignatureRecordID, signInfo1);
		}

		/// <summary>
		/// Writes each record's Signature bytes into destinationFolder under the record's long file
		/// name. File.Create overwrites a file of the same name.
		/// </summary>
		public void ExtractSignatures(string destinationFolder, params OID[] fileSignatureRecordIDs) {
			if (string.IsNullOrWhiteSpace(destinationFolder)) throw new ArgumentNullException("destinationFolder");
			if (fileSignatureRecordIDs == null || fileSignatureRecordIDs.Length == 0) throw new ArgumentNullException("fileSignatureRecordIDs");

			var session = ProviderContext.Site.Session.Session;
			ObjectProperty[][] properties = session.ObjectDataManager.GetProperties(
				fileSignatureRecordIDs,
				new TPropertyTag[] { Attachment.PR_ATTACH_LONG_FILENAME }
			);
			// The property arrays line up with fileSignatureRecordIDs by index, which is how the
			// error message names the failing record. A null entry is skipped without any error.
			for (int i = 0; i < properties.Length; i++) {
				ObjectProperty[] atachData = properties[i];
				if (atachData != null) {
					if (!atachData[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME)) {
						throw new System.Security.Cryptography.CryptographicException(
							String.Format(
								Resources.AttachNameNotFound,
								fileSignatureRecordIDs[i].ToStringRepresentation()
							)
						);
					} 
					string fileSignatureFileName = atachData[0].Value.GetstrVal();
					var tempPathSignFile = _CombineWithinFolder(destinationFolder, fileSignatureFileName);
					
					using (Stream signature = StreamAccessOptimizer.WrapStream(
						session.ObjectDataManager.UpdateBinaryStream(
							fileSignatureRecordIDs[i],
							PropertyTags.Signature,
							BinaryStreamAccessMode.Read
							)
						)) {
						using (Stream destFile = File.Create(tempPathSignFile)) {
							StreamCopy.Perform(signature, destFile, 131072);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads signer 0 of the signature held by this instance. If GetSignerInfo returns
		/// non-zero, all three outputs stay empty.
		/// </summary>
		public void GetSignerCertificateInfo(out string signerName, out string signerSerialNumber, out string certificateValidDate) {
			signerName = String.Empty;
			signerSerialNumber = String.Empty;
			certificateValidDate = String.Empty;


			InitializeLibrary();

			EUSignCP.IEUSignCP.EU_CERT_INFO_EX certInfo;
			byte[] sign_tsp = null;
			var result = EUSignCP.IEUSignCP.GetSignerInfo(0, this._Signature, out certInfo, ref sign_tsp);
			if (result == 0) {
				signerName = certInfo.subjCN;
				signerSerialNumber = certInfo.serial;
				// Only the certificate's end time is returned, formatted as a string by EUMarshal.
				EUSignCP.IEUSignCP.EUMarshal.SystemTimeToString(certInfo.certEndTime, out certificateValidDate);
			}
		}

		/// <summary>
		/// Same lookup as above for a given signature, but it returns the certificate's start and
		/// end as DateTime values. On failure they stay at MinValue.
		/// </summary>
		private void _GetSignerCertificateInfo(byte[] signature, out string signerName, out string signerSerialNumber, out DateTime certificateValidFrom, out DateTime certificateValidTo) {
			signerName = string.Empty;
			signerSerialNumber = string.Empty;
			certificateValidFrom = DateTime.MinValue;
			certificateValidTo = DateTime.MinValue;


			InitializeLibrary();

			EUSignCP.IEUSignCP.EU_CERT_INFO_EX certInfo;
			byte[] sign_tsp = null;
			var result = EUSignCP.IEUSignCP.GetSignerInfo(0, signature, out certInfo, ref sign_tsp);
			if (result == 0) {
				signerName = certInfo.subjCN;
				signerSerialNumber = certInfo.serial;


				var st1 = certInfo.certBeginTime;
				var st2 = certInfo.certEndTime;

				// A DateTime is built from the returned time fields. Fields outside DateTime's
				// ranges throw ArgumentOutOfRangeException from the constructor.
				certificateValidFrom = new DateTime(st1.wYear, st1.wMonth, st1.wDay, st1.wHour, st1.wMinute, st1.wSecond);
				certificateValidTo = new DateTime(st2.wYear, st2.wMonth, st2.wDay, st2.wHour, st2.wMinute, st2.wSecond);
			}


		}

		public void GetSignerCertificateInfoFromSignature(byte[] signature, out string signerName, out string signerSerialNumber, out string certificateValidDate) {
			signerName = String.Empty;
			signerSerialNumber = String.Empty;
			certificateValidDate = String.Empty;


			InitializeLibrary();

			EUSignCP.IEUSignCP.EU_CERT_INFO_EX certInfo;
			byte[] sign_tsp = null;
			var result = EUSignCP.IEUSignCP.GetSignerInfo(0, signature, out certInfo, ref sign_tsp);
			if (result == 0) {
				signerName = certInfo.subjCN;
				signerSerialNumber = certInfo.serial;
				EUSignCP.IEUSignCP.EUMarshal.SystemTimeToString(certInfo.certEndTime, out certificateValidDate);
			}
		}

		public void GetSignerCertificateInfoFromSignature(byte[] signature, out string signerName, out string signerSerialNumber, out DateTime certificateValidFrom, out DateTime certificateValidTo) {
			signerName = string.Empty;
			signerSerialNumber = string.Empty;
			certificateValidFrom = DateTime.MinValue;
			certificateValidTo = DateTime.MinValue;

			// Every output is assigned again by the private method, so the defaults set just above
			// are replaced.
			this._GetSignerCertificateInfo(signature, out signerName, out signerSerialNumber, out certificateValidFrom, out certificateValidTo);

		}
	}

}
