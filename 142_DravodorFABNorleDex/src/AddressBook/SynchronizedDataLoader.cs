/*
 * Reads back the size and hash properties that SynchronizedDataSaver writes on an address book
 * object.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.FAB.NorleDex.AddressBook
{
    using FAB = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB;

    class SynchronizedDataLoader : ISynchronizedDataLoader
    {
        private ObjectDataManagment.IObjectDataManager _Obj;

        public SynchronizedDataLoader(ObjectDataManagment.IObjectDataManager obj)
        {
            _Obj = obj ?? throw new System.ArgumentNullException("obj");
        }
        public void LoadSynchronizedData(DS.OID addressBookID, out string hashCode, out long size)
        {
            // Defaults are set first, so a null or empty property result yields an empty hash and
            // size 0.
            hashCode = string.Empty;
            size = 0;
            var values = _Obj.GetProperties(addressBookID, FAB.Attributes.Size.Tag, FAB.Attributes.Hashcode.Tag);
            if (values == null || values.Length == 0)
            {
                                                return;
            }
            // Results are read by position in the order requested, size first and then hash; a
            // value whose discriminator does not match the attribute's type keeps its default.
            if(values[0].Value.Discriminator == FAB.Attributes.Size.Tag.Type)
            {
                size = values[0].Value.GetliVal();
            }
            if(values[1].Value.Discriminator == FAB.Attributes.Hashcode.Tag.Type)
            {
                hashCode = values[1].Value.GetstrVal();
            }
        }
    }
}
