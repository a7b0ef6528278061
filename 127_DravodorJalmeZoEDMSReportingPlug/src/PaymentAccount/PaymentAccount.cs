namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PaymentAccount
{
    /// <summary>
    /// Класс сущности для отчета.
    /// </summary>
    public class PaymentAccount
    {
        /// <summary>
        /// Raw bytes of the first JPEG attachment, or null when the document has none.
        /// </summary>
        public byte[] Image { get; set; }
    }
}
