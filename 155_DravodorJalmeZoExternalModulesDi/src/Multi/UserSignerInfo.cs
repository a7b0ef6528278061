/*
 * Holds the signer's name parts, organization and serial-number attribute; SourceData, set by
 * UserSignerReader, is inherited from BaseAsnData.
 */
namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi
{
	/// <summary>
	/// Информация о подписывателе
	/// </summary>
	public class UserSignerInfo : BaseAsnData
	{

		public string CommonName { get; set; }
		public string SurName { get; set; }
		public string GivenNameAndMiddle { get; set; }
		public string OrgName { get; set; }

		public string CertificateSerialNumber { get; set; }
	}
}
