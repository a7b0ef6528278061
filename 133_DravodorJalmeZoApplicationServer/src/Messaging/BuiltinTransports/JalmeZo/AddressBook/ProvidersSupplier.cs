/*
 * Supplies the built-in provider to the address-book host through one shared instance; Providers
 * returns the same static one-element array, holding Provider.Instance, on every call.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.BuiltinTransports.JalmeZo.AddressBook
{
    using Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook;

    internal class ProvidersSupplier : MarshalByRefObject, IProvidersSupplier
    {
        public static readonly ProvidersSupplier Instance = new ProvidersSupplier();

        private static readonly IProvider[] _Providers = new IProvider[]
            {
                Provider.Instance,
            };

        #region IProvidersSupplier members

        public IProvider[] Providers
        {
            get
            {
                return _Providers;
            }
        }

        #endregion
    }
}
