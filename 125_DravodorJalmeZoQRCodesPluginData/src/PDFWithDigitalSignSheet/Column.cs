namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFWithDigitalSignSheet
{
    /// <summary>
    /// Cell indexes of the signers table on the digital-signature sheet, in the order its columns are added.
    /// </summary>
    public enum Column
    {
        Position = 0,
        QR = 1,
        Detail = 2
    }
}
