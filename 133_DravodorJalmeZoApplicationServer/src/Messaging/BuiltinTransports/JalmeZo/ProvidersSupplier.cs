/*
 * Owns the session factory, the administrative session and the transport options, and exposes one
 * lazily created Provider built from them. Provider keeps a reference back to this supplier, and
 * each Context reads AdministrativeSession through that reference, so every delivery clones the
 * same administrative session.
 */
#region Using

using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;

using Folders = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Converter = Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OVMProperties = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Utils = Dravodor.JalmeZo.ApplicationServer.Utilities;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using XInterface = Dravodor.JalmeZo.ApplicationServer.Implementation.XInterface;
#endregion

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.BuiltinTransports.JalmeZo
{
    internal class ProvidersSupplier : Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.IProvidersSupplier
    {
        private ISessionFactory _SessionFactory;
        private ISession _AdministrativeSession;
        private ITransportOptions _TransportJalmeZoOptions;
        /// <summary>
        /// Stays null until Providers is first read, and is then reused for the lifetime of this
        /// supplier.
        /// </summary>
        private Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.IProvider[] _Providers;

        internal ISessionFactory SessionFactory
        {
            get
            {
                return _SessionFactory;
            }
        }

        public ISession AdministrativeSession
        {
            get
            {
                return _AdministrativeSession;
            }
        }

        public ProvidersSupplier(ISessionFactory sessionFactory,ISession administrativeSession, ITransportOptions transportJalmeZoOptions)
        {
            _SessionFactory = sessionFactory;
            _AdministrativeSession = administrativeSession;
            // Only the options argument is checked for null; a null session factory or session is
            // stored as given.
            _TransportJalmeZoOptions = transportJalmeZoOptions ?? throw new ArgumentNullException("transportJalmeZoOptions");
        }

        public Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.IProvider[] Providers
        {            
            // Synchronized locks on this instance, so concurrent first reads build one Provider
            // and every caller receives the same array.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                if (_Providers == null)
                {
                    _Providers = new Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.IProvider[] { new Provider(this, _TransportJalmeZoOptions) };
                }

                return _Providers;
            }
        }
    }
}
