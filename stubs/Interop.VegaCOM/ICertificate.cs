// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. A certificate.
using System;

namespace VegaCOM
{
	public interface ICertificate
	{
		string SerialNumber { get; }

		DateTime ValidFromDate { get; }

		DateTime ValidToDate { get; }

		bool HasPrivateKey();

		string GetInfo(VEGACOM_CERT_INFO_TYPE infoType, object parameter);

		void Display();

		object Export(VEGACOM_ENCODING_TYPE encodingType);

		CertificateStatus IsValid();

		AccessDescriptions AuthInfoAccess();
	}
}
