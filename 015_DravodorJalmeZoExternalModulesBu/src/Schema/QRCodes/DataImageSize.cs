namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes
{
    /// <summary>
    /// Коэффициент размера изображения QRCode
    /// </summary>
    public enum DataImageSize : short
    {
        /// <summary>
        /// A size multiplier for the QR image stored as a short; only 2, 3 and 4 are defined.
        /// </summary>
        Size2 = 2,
        Size3 = 3,
        Size4 = 4
    }
}
