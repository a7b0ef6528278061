//Стандартные свойства и константы WIA
namespace Dravodor.ImageScanning
{
  /// <summary>
  /// Property IDs used to find the document-handling properties in device.Properties; each range
  /// start sits 1024 above the previous one.
  /// </summary>
  class WIA_PROPERTIES
  {
    public const uint WIA_RESERVED_FOR_NEW_PROPS = 1024;
    public const uint WIA_DIP_FIRST = 2; //This ensures backward compatibility
    public const uint WIA_DPA_FIRST = WIA_RESERVED_FOR_NEW_PROPS + 2;
    public const uint WIA_DPC_FIRST = WIA_RESERVED_FOR_NEW_PROPS + WIA_DPA_FIRST;
    public const uint WIA_DPS_FIRST = WIA_RESERVED_FOR_NEW_PROPS + WIA_DPC_FIRST;
    /// <summary>
    /// Worked through: DPA starts at 1026, DPC at 2050 and DPS at 3074, so this ID is 3087 and the
    /// select ID below is 3088.
    /// </summary>
    public const uint WIA_DPS_DOCUMENT_HANDLING_STATUS = WIA_DPS_FIRST + 13;
    public const uint WIA_DPS_DOCUMENT_HANDLING_SELECT = WIA_DPS_FIRST + 14;
  }
}
