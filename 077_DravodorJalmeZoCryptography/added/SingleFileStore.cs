using SignatureSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;

namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// How a provider stores the signature of a file, as set on the provider's object on the server: the signed file as one
	/// package, or the signature in a separate file (written for the providers of 066 and 194, which ask it through their site).
	/// </summary>
	public class SingleFileStore
	{
		public SingleFileStore(IProviderSite site)
		{
			DS.ObjectProperty[] properties = site.Session.ObjectDataManager.GetProperties(site.ProviderOID,
				new DS.TPropertyTag[] { SignatureSchema.PropertyTags.StoreSignedFileAsSinglePackage, SignatureSchema.PropertyTags.StoreFileSignatureInSeparateFile });
			// A flag the provider object does not hold counts as false.
			if (properties != null && properties.Length == 2)
			{
				if (DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, SignatureSchema.PropertyTags.StoreSignedFileAsSinglePackage))
					SignFileAsSinglePackage = properties[0].Value.GetbVal();
				if (DS.TPropertyTagExtensions.IsEquals(properties[1].PropertyTag, SignatureSchema.PropertyTags.StoreFileSignatureInSeparateFile))
					FileSignatureInSeparateFile = properties[1].Value.GetbVal();
			}
		}

		public bool SignFileAsSinglePackage { get; private set; }

		public bool FileSignatureInSeparateFile { get; private set; }
	}
}
