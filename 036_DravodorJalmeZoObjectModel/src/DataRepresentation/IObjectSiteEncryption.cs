/*
 * A flag for whether a message needs encryption, and a setup call taking an address, a sender and
 * recipients that returns a bool.
 */
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public interface IObjectSiteEncryption
  {
    bool NeedToEncryptMessage { get; set; }
    bool InitializeEncryption(string address, AddressDescription from, AddressDescription[] to);
  }
}
