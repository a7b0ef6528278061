/*
 * Records on an address book object when it was last synchronized, together with the size and MD5
 * hash of the FAB file it was synchronized from.
 */
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using System;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.FAB.NorleDex.AddressBook
{
    using FAB = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB;

    class SynchronizedDataSaver : ISynchronizedDataSaver
    {
        private ObjectDataManagment.IObjectDataManager _Obj;
        private ITimeSupplier _TimeSupplier;

        public SynchronizedDataSaver(ObjectDataManagment.IObjectDataManager obj, ITimeSupplier timeSupplier)
        {
            _Obj = obj ?? throw new System.ArgumentNullException("obj");
            _TimeSupplier = timeSupplier ?? throw new System.ArgumentNullException("timeSupplier");
        }
        public void SaveSynchronizedData(DS.OID addressBookID, Management.FABFile fabFile)
        {
            // An empty or unspecified OID is ignored silently instead of raising an error.
            if (addressBookID.IsEmptyOrUnspecified())
            {
                return;
            }
            // Size and hash are written under the same tags SynchronizedDataLoader reads back, and
            // the time comes from the time supplier.
            _Obj.SetProperties(addressBookID, 
                ObjectPropertyBuilder.Create(_TimeSupplier.Now, FAB.Attributes.SynchronizationTime.Tag),
                ObjectPropertyBuilder.Create(fabFile.Size, FAB.Attributes.Size.Tag),
                ObjectPropertyBuilder.Create(fabFile.FileMD5Hash, FAB.Attributes.Hashcode.Tag));
        }
    }
}
