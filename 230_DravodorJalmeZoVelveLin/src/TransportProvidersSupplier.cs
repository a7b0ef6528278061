/*
 * Gives the server a single TransportProvider, created on first access to Providers and told
 * whether the SMTP gate is active. The gate counts as active when
 * ProcessorStarter.SMTPSupportEnabled is set. Otherwise it is active only when the AllowSMTP
 * setting, read through the internal session, is a boolean true.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using DS;
using Dravodor.GalviNor.Provider.FPKProcessor;

namespace Dravodor.JalmeZo.VelveLin
{
    /// <summary>
    /// TransportProvidersSupplier
    /// </summary>
    internal class TransportProvidersSupplier : MarshalByRefObject, IProvidersSupplier
    {
        private FD.IUserSession _InternalSession;
        private IProvider[] _Providers;

        public TransportProvidersSupplier(FD.IUserSession internalSession)
        {
            _InternalSession = internalSession;
        }

        /// <summary>
        /// A null lease keeps this remoting object alive for as long as it is referenced.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public bool IsSMTPGateActive
        {
            get
            {
                bool isActive = ProcessorStarter.SMTPSupportEnabled;
                if (isActive)
                    return true;

                ObjectProperty[][] res = _InternalSession.GetObjectProperties(
                    new OID[] { FMSchema.Settings.Objects.SettingsOID }
                    , new TPropertyTag[] { FMSchema.Settings.Attributes.AllowSMTP.Tag });

                // Any other shape of result, such as no row, more than one property or a
                // non-boolean value, counts as inactive.
                if (res == null || res.Length != 1 || res[0] == null || res[0].Length != 1 || res[0][0].Value.Discriminator != ptBoolean.ConstVal)
                    return false;
                return res[0][0].Value.GetbVal();
            }
        }

        #region IProvidersSupplier Members

        public IProvider[] Providers
        {
            get
            {
                // The gate state is read only once, when the provider is first built, and later
                // changes do not reach it.
                if (_Providers == null)
                {
                    TransportProvider transport = new TransportProvider();
                    transport.IsSMTPGateActive = IsSMTPGateActive;
                    _Providers = new IProvider[] { transport };
                }
                return _Providers;
            }
        }

        #endregion
    }
}
