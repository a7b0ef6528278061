/*
 * Bit flag that Scan ANDs with the document-handling-status value to check paper readiness.
 */
using System;

namespace Dravodor.ImageScanning
{
  class WIA_DPS_DOCUMENT_HANDLING_STATUS
  {
    public const UInt32 FEED_READY = 0x00000001;
  }
}
