/*
 * Wraps an InterfaceHolder for the transport's IChannelsSupplier, built from a label and a type
 * name and bound to the session, and hands out its Interface as CertificateManager. Dispose
 * releases the holder and clears the field by reference.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Interfaces;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings
{
    public class InternetMailTransportHolder : IInternetMailTransport, IDisposable
    {
        private InterfaceHolder<IChannelsSupplier> _IChannelsSupplierInterfaceHolder;
        public InternetMailTransportHolder(
            IJalmeZoSession jalmeZoSession)
        {
            _IChannelsSupplierInterfaceHolder = new InterfaceHolder<IChannelsSupplier>(
                "InternetMail transport",
                "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ChannelsSupplier");
            _IChannelsSupplierInterfaceHolder.Session = jalmeZoSession;
        }

        public IChannelsSupplier CertificateManager
        {
            get
            {
                // A null field means Dispose has already run, because the field is set only in the
                // constructor.
                if (_IChannelsSupplierInterfaceHolder==null)
                {
                    throw new ObjectDisposedException("_IChannelsSupplierInterfaceHolder");
                }
                return _IChannelsSupplierInterfaceHolder.Interface;
            }
        }

        public void Dispose()
        {
            Disposable.TryDisposeAndClear(ref _IChannelsSupplierInterfaceHolder);
        }
    }
}
