// Replacement for the EDI provider's exchange service: reads a single pack (a CMS SignedData holding its content, as
// 155's P7sFileMerge makes it from a detached signature and the data) into the content and the detached signature, with
// 155's own P7SUtils.Split.
using System;
using System.Formats.Asn1;
using System.IO;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components;

namespace EdiExchangeService
{
	static class SignedPack
	{
		/// <summary>Splits a signed pack; false when the bytes are no SignedData holding content.</summary>
		public static bool TrySplit(byte[] pack, out byte[] content, out byte[] detachedSignature)
		{
			content = null;
			detachedSignature = null;
			string folder = Path.Combine(Path.GetTempPath(), "edi-pack-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				string packName = Path.Combine(folder, "pack.p7s"), signName = Path.Combine(folder, "sign.p7s"), dataName = Path.Combine(folder, "data");
				File.WriteAllBytes(packName, pack);
				if (!P7SUtils.Split(packName, signName, dataName))
					return false;
				content = File.ReadAllBytes(dataName);
				detachedSignature = File.ReadAllBytes(signName);
				return true;
			}
			catch (AsnContentException)
			{
				return false;
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}
	}
}
