namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFWithDigitalSignSheet
{
    /// <summary>
    /// Cell indexes of the document-details table on the digital-signature sheet: caption, then value.
    /// </summary>
    public enum ColumnData
    {
        DataName = 0,
        DataValue = 1
    }
}
