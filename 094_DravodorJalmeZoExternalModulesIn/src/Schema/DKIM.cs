/*
 * Holds the names and property tags of four DKIM signing attributes, with no category and, unlike
 * the account schemas, no attribute OIDs.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema
{
  public static class DKIM
  {
    public static class Attributes
    {
      public static class SelectorSubdividingTheNamespace
      {
        /// <summary>
        /// Each Name equals its class name, and each Tag is parsed by PropertyTag.FromString when
        /// its nested class is first used.
        /// </summary>
        public const string Name = "SelectorSubdividingTheNamespace";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8450001E");
      }

      public static class SignedHeadersList
      {
        public const string Name = "SignedHeadersList";            
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8451101E");
      }

      public static class PrivateKey
      {
        public const string Name = "PrivateKey";
        /// <summary>
        /// The tag only identifies the property that holds the private key; the key itself is not
        /// part of this class.
        /// </summary>
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x84520102");
      }

      public static class DomainName
      {
        public const string Name = "DomainName";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8453001E");
      }
    }
  }
}
