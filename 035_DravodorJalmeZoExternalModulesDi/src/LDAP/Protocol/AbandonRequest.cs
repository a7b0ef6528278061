using System.IO;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;
namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol
{
    /// <summary>
    /// Represents an LDAPv3 Abandon Operation, as defined in 
    /// RFC2251 Section 4.11.
    /// </summary>
    public class AbandonRequest : MessageID
    {

        /// <summary>
        /// Application-class tag number used in this request's identifier.
        /// </summary>
        public const int Tag = 16;

        /// <summary>
        /// Contructs an an abandon request using a message id.
        /// </summary>
        /// <param name="msgId">the id of the message to abandon</param>
        public AbandonRequest(int msgId)
            : base(msgId)
        {
        }


        /// <summary>
        ///  Overloaded constructor for internal use.
        /// </summary>
        public AbandonRequest(Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1.ICodec codec, Stream stream,
            int lenght) : base(codec, stream, lenght)
        {
        }

        /// <summary>
        /// Override of the Identifier Getter
        /// </summary>
        public override Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1.Identifier Identifier
        {
            get
            {
                // Built as a primitive, not constructed, APPLICATION identifier with tag 16. A new
                // instance is returned on every read. The message id to abandon is held by the
                // MessageID base.
                return new Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1.Identifier(
                    Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1.Identifier.CLASS.APPLICATION, false, Tag);
            }
        }
    }
}
