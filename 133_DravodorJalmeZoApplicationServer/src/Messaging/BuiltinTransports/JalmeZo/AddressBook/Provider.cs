/*
 * Built-in address-book provider shared through a single static instance; each Logon call creates
 * a new Context bound to the given site, which the caller disposes, as AddressBook does with using
 * blocks.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.BuiltinTransports.JalmeZo.AddressBook
{
    using System;

    using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Implementation;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook;

    internal class Provider : MarshalByRefObject, IProvider
    {
        public static readonly Provider Instance = new Provider();

        #region Public methods

        public IContext Logon(ISite site)
        {
            return new Context(site);
        }

        #endregion
    }
}
