// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. The result of a certificate check; setting CheckFlag chooses the check that Result answers.
namespace VegaCOM
{
	public interface CertificateStatus
	{
		VEGACOM_CHECK_FLAG CheckFlag { get; set; }

		bool Result { get; }

		Chain Certificates { get; }
	}
}
