/*
 * Holds the string keys for FPK fields. Most of them are dot-prefixed keys, while the BCC and CC
 * postfixes start with "/RT:" instead. The converter also writes ".message-id" and
 * ".original-message-id" headers, which are not listed among these constants.
 */
namespace Dravodor.GalviNor.Provider.PInvoke {
  /// <summary>
  /// Имена полей FPK.
  /// </summary>
  public static class FpkFields {
    public const string ID = ".IN";
    public const string ReceivedTime = ".IT";
    public const string TimeToCreate = ".ST";
    public const string TimeToCreateSource = ".ST_O";
    public const string MaxTimeToReceive = ".ET";
    public const string MinTimeToReceive = ".DT";
    public const string ApplicationID = ".VD";
    public const string Type = ".TYPE";
    public const string Subject = ".TH";
    public const string AddressType = ".AT";
    public const string TransitNodeCount = ".TC";
    /// <summary>
    /// ".T" is a prefix of ".TH", ".TC" and ".TYPE", so any prefix match on it must rule out those
    /// longer keys first.
    /// </summary>
    public const string TransitNodeInfoPrefix = ".T";
    public const string ReportType = ".RT";
    public const string CompressFlag = ".AR";
    public const string Priority = ".PR";
    public const string Answer = ".OT";
    public const string BodyNumber = ".NBODY";
    public const string RouterCode = ".RCODE";
    public const string UnpackCode = ".ERCODE";
    public const string AttachedFile = ".FL";
    public const string BigAttachedFile = ".LNN";
    public const string Recipient = ".RP";
    public const string RecipientNames = ".RP_N";
    public const string Sender = ".DL";
    public const string SenderName = ".DL_N";
    public const string SenderRepresenting = ".DL_R";
    public const string SenderRepresentingName = ".DL_RN";
    public const string BCCPostfix = "/RT:BCC";
    public const string CCPostfix = "/RT:CC";
    public const string RecipientDeclarative = ".*RP";
    public const string RecipientDeclarativeNames = ".*RP_N";
    public const string RecipientAddrTypes = ".*RP_T";
  }
}
