/*
 * Contract for obtaining an email's sender address as a string.
 */
namespace BrimeTro.Express.Plugin.Ack
  {
  interface ISenderAddressExtractor
    {
    string GetSenderAddress();
    }
  }
