/*
 * Stores one user's settings as the binary UserSettings property on that user's object, all
 * through the given IObjectDataManager: UpdateUserSettings opens a stream on that property in the
 * requested access mode, Remove deletes it, and SettingsIsExists reports whether it is present.
 */
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System;

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings
{
    internal class UserSettingsManager : MarshalByRefObject, IUserSettings
    {
        private DS.OID _UserID;
        private IObjectDataManager _Obj;
        public UserSettingsManager(DS.OID userID, IObjectDataManager obj)
        {
            _UserID = userID;
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }

        public StreamEx UpdateUserSettings(BinaryStreamAccessMode binaryStreamAccessMode)
        {
            return _Obj.UpdateBinaryStream(_UserID, PropertyTags.UserSettings, binaryStreamAccessMode);
        }

        public void Remove()
        {
            _Obj.DeleteProperties(new DS.OID[] { _UserID }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { PropertyTags.UserSettings } });
        }

        public bool SettingsIsExists
        {
            // The settings count as present only when the first returned value has the binary
            // discriminator; any other discriminator reads as false.
            get { return _Obj.GetProperties(_UserID, new DS.TPropertyTag[] { PropertyTags.UserSettings })[0].Value.Discriminator == DS.ptBinary.ConstVal; }
        }
    }
}
