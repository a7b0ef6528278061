/*
 * Builds export data for a set of signature records: the files they sign and the name each
 * signature file should get. Load reads five properties of every record in one batch, then reads
 * the long file name of each record's parent file, collecting distinct files and grouping records
 * per file. When a file carries more than one signature, its signature names come from the
 * injected ISignFileNameComposer; a lone signature keeps its stored separate file name. Missing
 * records, missing files and missing required properties raise exceptions instead of being
 * skipped.
 */
using DS;
using OM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DSP = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature;
using ACS = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using MIPS = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using CV = Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Collections.Generic;
using System;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Export.NameCompose;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Export.FilesAndSignatures
{
	internal class FilesAndSignaturesLoader
	{

		/// <summary>
		/// Object data manager used for every property read.
		/// </summary>
		private OM.IObjectDataManager _Obj;
		private ISignFileNameComposer _SignFileNameComposer;

		public FilesAndSignaturesLoader(OM.IObjectDataManager obj, ISignFileNameComposer signFileNameComposer)
		{
			_Obj = obj ?? throw new ArgumentNullException(nameof(obj));
			_SignFileNameComposer = signFileNameComposer ?? throw new ArgumentNullException(nameof(signFileNameComposer));
		}

		/// <summary>
		/// Signature arrays in the result are parallel to digitalSignatures and keep its order; the
		/// file arrays hold each parent file once.
		/// </summary>
		public DigitalSignatureExportInfo Load(DS.OID[] digitalSignatures)
		{
			var m = new DigitalSignatureExportInfo();

			// Each result row holds the requested tags in this order: 0 separate file name, 1
			// author, 2 signature, 3 parent object, 4 third-party signer. A slot with a different
			// tag means that property is absent.
			var signRecProps = _Obj.GetProperties(digitalSignatures, DSP.Attributes.SeparateSignatureFile.Tag,
	DSP.Attributes.SignatureAuthor.Tag, DSP.Attributes.Signature.Tag, ACS.PropertyTags.ParentObjectOID,
	DSP.Attributes.ThirdPartySigner.Tag);

			// Keyed by file OID, with the file's long name as the value and OIDs compared by
			// value; a file referenced by several records is stored once.
			var fileNameToFileIDs = new Dictionary<DS.OID, string>(CV.OID.EqualityComparer.Instance);
			var fileIDToSignInfoDict = new Dictionary<DS.OID, Dictionary<DS.OID, SignatureRecordInfo>>(CV.OID.EqualityComparer.Instance);
			SignatureRecordInfo[] signInfo = new SignatureRecordInfo[digitalSignatures.Length];

			//iterate by signature records
			for (int i = 0; i < digitalSignatures.Length; i++)
			{
				DS.OID sr = digitalSignatures[i]; //sign rec oid
				var props = signRecProps[i];
				if (props == null || props.Length == 0)
				{
					throw new OM.ObjectNotExists($"Signature record {sr.ToStringRepresentation()}");
				}
				// Slots 0, 2 and 3 are required. The author in slot 1 and the third-party signer
				// in slot 4 may be absent, which leaves Unspecified and null.
				if (!props[0].PropertyTag.IsEquals(DSP.Attributes.SeparateSignatureFile.Tag))
				{
					throw new ApplicationException($"Signature record {sr.ToStringRepresentation()} has no {nameof(DSP.Attributes.SeparateSignatureFile)} property {DSP.Attributes.SeparateSignatureFile.Tag.ToStringRepresentation()}");
				}
				if (!props[2].PropertyTag.IsEquals(DSP.Attributes.Signature.Tag))
				{
					throw new ApplicationException($"Signature record {sr.ToStringRepresentation()} has no {nameof(DSP.Attributes.Signature)} property {DSP.Attributes.Signature.Tag.ToStringRepresentation()}");
				}
				if (!props[3].PropertyTag.IsEquals(ACS.PropertyTags.ParentObjectOID))
				{
					throw new ApplicationException($"Signature record {sr.ToStringRepresentation()} has no {nameof(ACS.PropertyTags.ParentObjectOID)} property {ACS.PropertyTags.ParentObjectOID.ToStringRepresentation()}");
				}

				string signFileName = props[0].Value.GetstrVal();
				var oidToUser = CV.OID.Unspecified;
				if (props[1].PropertyTag.IsEquals(DSP.Attributes.SignatureAuthor.Tag))
				{
					oidToUser = props[1].Value.GetoidVal();
				}
				string userExternalName = null;
				if (props[4].PropertyTag.IsEquals(DSP.Attributes.ThirdPartySigner.Tag))
				{
					userExternalName = props[4].Value.GetstrVal();
				}
				var signature = props[2].Value.GetbinVal();
				DS.OID fileAttached = props[3].Value.GetoidVal();


				var si = new SignatureRecordInfo();
				si.ID = sr;
				si.ParentFileID = fileAttached;
				si.SeparateFileName = signFileName;
				si.Signature = signature;
				si.SignatureAuthor = oidToUser;
				si.SignatureAuthorExternal = userExternalName;

				//get file name
				var fileAttachProps = _Obj.GetProperties(fileAttached, MIPS.Attachment.PR_ATTACH_LONG_FILENAME);
				if (fileAttachProps == null || fileAttachProps.Length == 0)
				{
					throw new OM.ObjectNotExists("File: " + fileAttached.ToStringRepresentation());
				}
				if (!fileAttachProps[0].PropertyTag.IsEquals(MIPS.Attachment.PR_ATTACH_LONG_FILENAME))
				{
					throw new ApplicationException("File: " + fileAttached.ToStringRepresentation() + " has no PR_ATTACH_LONG_FILENAME property");
				}
				string fileName = fileAttachProps[0].Value.GetstrVal();

				fileNameToFileIDs[fileAttached] = fileName; //remember file name
				signInfo[i] = si; //populate signature info

				//link sign rec with the file
				if (!fileIDToSignInfoDict.TryGetValue(fileAttached, out Dictionary<DS.OID, SignatureRecordInfo> recForFile))
				{
					// The first record seen for a file creates that file's inner map.
					recForFile = new Dictionary<DS.OID, SignatureRecordInfo>(CV.OID.EqualityComparer.Instance);
					fileIDToSignInfoDict[fileAttached] = recForFile;
				}
				//add signature record to file
				recForFile[si.ID] = si;


			}

			// File order follows the dictionary's enumeration, not the order of the records.
			m.FileIDs = new DS.OID[fileNameToFileIDs.Count];
			m.FileNames = new string[fileNameToFileIDs.Count];
			int fileWriteIndex = 0;
			foreach (var item in fileNameToFileIDs)
			{
				m.FileIDs[fileWriteIndex] = item.Key;
				m.FileNames[fileWriteIndex] = item.Value;
				fileWriteIndex++;
			}

			m.SignatureIDs = new DS.OID[signInfo.Length];
			m.SignatureFileNames = new string[signInfo.Length];
			m.Signatures = new byte[signInfo.Length][];

			for (int sriIndex = 0; sriIndex < signInfo.Length; sriIndex++)
			{
				var sri = signInfo[sriIndex];
				DS.OID parentFileID = sri.ParentFileID;
				bool hasSeveralSignatures = false;
				//determine if there are several signatures for the file
				if (fileIDToSignInfoDict[parentFileID].Count > 1)
				{
					hasSeveralSignatures = true;
				}
				string sigFileName = sri.SeparateFileName;
				if (hasSeveralSignatures)
				{
					sigFileName = _SignFileNameComposer.ComposeP7SFileName(sri);
				}

				m.SignatureIDs[sriIndex] = sri.ID;
				m.SignatureFileNames[sriIndex] = sigFileName;
				m.Signatures[sriIndex] = sri.Signature;
			}

			return m;
		}

	}
}
