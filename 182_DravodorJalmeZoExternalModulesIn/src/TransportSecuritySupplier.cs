/*
 * Hands out password changers for external mail accounts. Each query method builds a new
 * ExternalAccountPasswordChanger bound to the server session, the given account OID and one
 * password property tag. Login does nothing, and InitializeLifetimeService returns null so the
 * remoted object has no lease.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
	class TransportSecuritySupplier : MarshalByRefObject, ISecuritySupplier
	{
        private readonly ServerSession _ServerSession;

        public TransportSecuritySupplier(ServerSession serverSession)
        {
            _ServerSession = serverSession;
        }
            

        public void Login()
		{
		}

        #region ISecuritySupplier Members

        public ApplicationServer.AccessControl.IPasswordChanger QueryExternalAccountPop3PwdSecurePropertyChanger(DS.OID accountOid)
        {
            return new ExternalAccountPasswordChanger(_ServerSession, accountOid,
                Schema.Addreess.ExternalPop3Account.Attributes.Pop3Password.Tag);
        }

        public ApplicationServer.AccessControl.IPasswordChanger QueryExternalAccountSmtpPwdSecurePropertyChanger(DS.OID accountOid)
        {
            // The SMTP password tag comes from the ExternalPop3Account schema, so it targets the
            // same account object as the POP3 password.
            return new ExternalAccountPasswordChanger(_ServerSession, accountOid,
                Schema.Addreess.ExternalPop3Account.Attributes.SmtpPassword.Tag);
        }

        public ApplicationServer.AccessControl.IPasswordChanger QueryExternalAccountIMAPPwdSecurePropertyChanger(DS.OID accountOid)
        {
            // The IMAP password tag comes from the ExternalIMAPAccount schema instead.
            return new ExternalAccountPasswordChanger(_ServerSession, accountOid,
                Schema.Addreess.ExternalIMAPAccount.Attributes.IMAPPassword.Tag);
        }

        #endregion

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
