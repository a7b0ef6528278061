// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. The signer object. The library is not registered on this machine: creating its objects fails as an unregistered COM class does.
namespace VegaCOM
{
	public class SignerClass : Signer
	{
		public SignerClass()
		{
			throw NotRegistered.Create("VegaCOM.Signer");
		}

		public ICertificate Certificate { get; set; }

		public Attributes SignedAttributes
		{
			get { throw NotRegistered.Create("VegaCOM.Signer"); }
		}
	}
}
