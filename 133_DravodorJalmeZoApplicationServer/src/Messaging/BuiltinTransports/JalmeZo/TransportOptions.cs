/*
 * Caches whether the local transport is enabled, read from a boolean property of a fixed object
 * through the object data manager. TransportEnabled loads the value on first use under a
 * ReaderWriterLockSlim and then serves it from the cache. ReloadSettings only marks the cache
 * stale, so the next TransportEnabled read fetches the property again.
 */
#region Using

using System;
using System.Runtime;
using System.Threading;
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
    internal class TransportOptions : ITransportOptions
    {
        /// <summary>
        /// Tag of the deny flag that _GetOption reads from MailLibraryID.
        /// </summary>
        public static readonly DS.TPropertyTag DenyUsingOfJalmeZoTransportTag = Converter.PropertyTag.FromUInt32(0x9003000B);

        /// <summary>
        /// Object whose properties hold the deny flag.
        /// </summary>
        public static readonly DS.OID MailLibraryID = Converter.OID.FromString("000000040042932FF6534177A344642755A116CC");
        private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _Obj;
        private bool _Loaded;
        private bool _DenyUsingJalmeZoTransport;
        private ReaderWriterLockSlim _Lock;

        public TransportOptions(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
            _Lock = new ReaderWriterLockSlim();
        }

        private bool _GetOption()
        {
            DS.ObjectProperty[] res = _Obj.GetProperties(MailLibraryID, new DS.TPropertyTag[] { DenyUsingOfJalmeZoTransportTag });
            // A null result, or an entry whose tag differs from the requested one, counts as not
            // denied, so the transport is enabled by default.
            return res != null && DS.TPropertyTagExtensions.IsEquals(res[0].PropertyTag, DenyUsingOfJalmeZoTransportTag) ? res[0].Value.GetbVal() : false;
        }
        public bool TransportEnabled
        {
            get
            {                
                _Lock.EnterReadLock();
                try
                {
                    // Fast path: once loaded, readers share the lock and never touch storage.
                    if (_Loaded)
                    {
                        return !_DenyUsingJalmeZoTransport;
                    }
                }
                finally
                {
                    _Lock.ExitReadLock();
                }

                // The write path fetches without checking _Loaded again, so two threads that both
                // miss the cache each read the property once, and the later result is kept.
                _Lock.EnterWriteLock();
                try
                {
                    _DenyUsingJalmeZoTransport = _GetOption();
                    _Loaded = true;
                    return !_DenyUsingJalmeZoTransport;
                }
                finally
                {
                    _Lock.ExitWriteLock();
                }
            }
        }


        public void ReloadSettings()
        {
            _Lock.EnterWriteLock();
            try
            {
                // Only the loaded flag is cleared; the old value stays in the field until the next
                // TransportEnabled read replaces it.
                _Loaded = false;
            }
            finally
            {
                _Lock.ExitWriteLock();
            }
        }
    }
}
