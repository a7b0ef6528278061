using DS;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
    public interface IDocumentRegistrationSupply
    {
		/// <summary>
		/// Если для документа не задана дата регистрации, то в качестве ее можно ставить текущую дату.
		/// Эта опция задается этим св-вом.
		/// </summary>
		bool ForceDateTimeNowAsRegistrationDate { get; set; }

        /// <summary>
        /// Reads a document's registration data for codes and captions.
        /// </summary>
        DocumentRegistration LoadFromDocument(OID documentID);
    }
}
