// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. The signed data (PKCS #7) object. The library is not registered on this machine: creating its objects fails as an unregistered COM class does.
namespace VegaCOM
{
	public class SignedDataClass
	{
		public SignedDataClass()
		{
			throw NotRegistered.Create("VegaCOM.SignedData");
		}

		public object Content { get; set; }

		public Signers Signers
		{
			get { throw NotRegistered.Create("VegaCOM.SignedData"); }
		}

		public object Sign(Signer signer, bool detached, VEGACOM_ENCODING_TYPE encodingType)
		{
			throw NotRegistered.Create("VegaCOM.SignedData");
		}

		public bool Verify(string signedMessage, VEGACOM_ENCODING_TYPE encodingType, bool detached, int verifyFlag)
		{
			throw NotRegistered.Create("VegaCOM.SignedData");
		}
	}
}
