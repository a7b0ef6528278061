/*
 * Bit flags that Scan ANDs with the document-handling-select property value.
 */
using System;

namespace Dravodor.ImageScanning
{
  class WIA_DPS_DOCUMENT_HANDLING_SELECT
  {
    public const UInt32 FEEDER = 0x00000001;
    public const UInt32 FLATBED = 0x00000002;
  }
}
