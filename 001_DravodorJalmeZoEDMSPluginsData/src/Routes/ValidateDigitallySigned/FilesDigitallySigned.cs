using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;

using EGS = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using BR = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;

namespace Dravodor.JalmeZo.EDMS.Plugins.Data.Routes.ValidateDigitallySigned
{
	/// <summary>
	/// Checks that every file attached to a document carries the digital signatures property. A
	/// document with no attached files passes. A null property row for a file raises
	/// ObjectNotExists instead of returning false. A file whose first returned tag is not
	/// DigitalSignatures makes Validate return false at once, without checking the remaining files.
	/// </summary>
	public class FilesDigitallySigned
	{
		private IObjectDataManager _Obj;
		public FilesDigitallySigned(IObjectDataManager obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			_Obj = obj;
		}

		public bool Validate(OID documentID)
		{
			OID[] attachedFiles = _Obj.GetChildren(documentID,
				Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Attributes.AttachedFiles.Tag);

			if (attachedFiles == null || attachedFiles.Length == 0)
				return true;

			ObjectProperty[][] propsArr = _Obj.GetProperties(attachedFiles,
				new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag });

			// propsArr is read by the same index as attachedFiles, one row per requested file.
			for (int i = 0; i < attachedFiles.Length; i++)
			{
				var props = propsArr[i];
				if (props == null)
					throw new ObjectNotExists("File not exists: " + attachedFiles[i].ToStringRepresentation());

				if (!props[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag))
					return false;
			}

			return true;

		}
	}
}
