using System.Web;
using System.Web.Mvc;

namespace JalmeZo.Web.DigitalSignature.Models
{
  /// <summary>
  /// Data to sign on client side
  /// </summary>
  public class SignData
  {
    /// <summary>
    /// Data OID
    /// </summary>
    public string OID { get; set; }

    /// <summary>
    /// Data (All Attachments Uni20 hex)
    /// </summary>
    public byte[] Data { get; set; }

    /// <summary>
    /// Data signings (list of uni20 hex)
    /// </summary>
    public int[] Sign { get; set; }
  }
}
