// Replacement for the EDI provider's exchange service: reads a single pack (a CMS SignedData holding its content, as
// 155's P7sFileMerge makes it from a detached signature and the data) into the content and the detached signature, with
// 155's own P7SUtils.Split; the signature of each signer it holds must verify over the content (Mono's SignedCms).
using System;
using System.Formats.Asn1;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components;

namespace EdiExchangeService
{
	static class SignedPack
	{
		/// <summary>Splits a signed pack; false when the bytes are no SignedData holding content or a signer's signature does not verify.</summary>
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
				var cms = new SignedCms(new ContentInfo(content), true);
				cms.Decode(detachedSignature);
				foreach (SignerInfo signer in cms.SignerInfos)
					signer.CheckSignature(true);
				return true;
			}
			catch (Exception e) when (e is AsnContentException || e is CryptographicException)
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
