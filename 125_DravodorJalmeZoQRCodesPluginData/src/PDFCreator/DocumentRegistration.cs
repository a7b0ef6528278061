/*
 * Holds a document's registration number and date as an immutable pair, both set only through the
 * constructor.
 */
using System;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
    public class DocumentRegistration
    {
        public DocumentRegistration(string regNumber, DateTime regDate)
        {
            RegNumber = regNumber;
            RegDate = regDate;
        }

        public string RegNumber { get; private set; }
        public DateTime RegDate { get; private set; }
    }
}
