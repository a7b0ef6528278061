/*
 * Holds a payment account image as a settable raw byte array.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.PaymentAccount
{
    public class PaymentAccount
    {
        public byte[] Image { get; set; }
    }
}
