/*
 * Internal class with only an empty parameterless constructor; it holds no state or behavior.
 */
using Dravodor.InternetMail.Protocols.TCP.Node;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace Dravodor.InternetMail.SMTP.Client
{
    internal class TcpSecurityCallback
    {
        public TcpSecurityCallback()
        {
        }
    }
}
