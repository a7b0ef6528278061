using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using SignatureSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;

namespace Dravodor.JalmeZo.Cryptography.Providers
{
	/// <summary>
	/// The provider chosen as default in the providers dictionary.
	/// </summary>
	public class DefaultProvider
	{
		private readonly IObjectDataManager _ObjectDataManager;

		public DefaultProvider(IObjectDataManager objectDataManager)
		{
			_ObjectDataManager = objectDataManager;
		}

		/// <summary>
		/// The default provider's id, or OID.Unspecified when none is set.
		/// </summary>
		public DS.OID DefaultProviderID
		{
			get
			{
				DS.ObjectProperty[] props = _ObjectDataManager.GetProperties(SignatureSchema.Objects.ProvidersDictionary,
					new DS.TPropertyTag[] { SignatureSchema.PropertyTags.DefaultProvider });
				if (props != null && props.Length > 0 && DS.TPropertyTagExtensions.IsEquals(props[0].PropertyTag, SignatureSchema.PropertyTags.DefaultProvider))
					return props[0].Value.GetoidVal();
				return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			}
		}
	}
}
