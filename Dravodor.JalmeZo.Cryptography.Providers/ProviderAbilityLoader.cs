using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using SignatureSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;

namespace Dravodor.JalmeZo.Cryptography.Providers
{
	/// <summary>
	/// Reads a provider's abilities from the provider's object.
	/// </summary>
	public class ProviderAbilityLoader
	{
		private readonly IObjectDataManager _ObjectDataManager;

		public ProviderAbilityLoader(IObjectDataManager objectDataManager)
		{
			_ObjectDataManager = objectDataManager;
		}

		/// <summary>
		/// A flag the provider object does not hold counts as false.
		/// </summary>
		public IProviderAbility GetProviderAbility(DS.OID providerId)
		{
			bool separateFile = false;
			DS.ObjectProperty[] props = _ObjectDataManager.GetProperties(providerId,
				new DS.TPropertyTag[] { SignatureSchema.PropertyTags.StoreFileSignatureInSeparateFile });
			if (props != null && props.Length > 0 && DS.TPropertyTagExtensions.IsEquals(props[0].PropertyTag, SignatureSchema.PropertyTags.StoreFileSignatureInSeparateFile))
				separateFile = props[0].Value.GetbVal();
			return new ProviderAbility(separateFile);
		}

		private class ProviderAbility : IProviderAbility
		{
			public ProviderAbility(bool storeFileSignatureInSeparateFile)
			{
				StoreFileSignatureInSeparateFile = storeFileSignatureInSeparateFile;
			}

			public bool StoreFileSignatureInSeparateFile { get; private set; }
		}
	}
}
