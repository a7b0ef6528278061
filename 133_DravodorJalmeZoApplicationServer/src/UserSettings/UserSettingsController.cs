/*
 * Manages a user's settings, stored as the binary UserSettings property on the user object. It
 * works through an internal administrative session that the constructor creates and Dispose
 * releases. Callers can open a stream that overwrites the data, delete the property, or check
 * whether it currently holds binary data.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings
{
    class UserSettingsController : IDisposable
    {
        private ISession _Session;

        public UserSettingsController(ISessionFactory sessionFactory)
        {            
            _Session = sessionFactory.CreateInternalAdministrativeSession();
        }

        //Перезаписать бинарные данные
        public StreamEx UpdateUserSettingsBinaryStream(DS.OID userOID, BinaryStreamAccessMode binaryStreamAccessMode)
        {
          // Passes the access mode through unchanged and returns the stream from the object data
          // manager to the caller.
          return _Session.ObjectDataManager.UpdateBinaryStream(userOID, PropertyTags.UserSettings, binaryStreamAccessMode);
        }

        //Очистить бинарные данные
        public void RemoveUserSettings(DS.OID userOID)
        {
            // Deletes only the UserSettings tag, on the single object, passed as one-element
            // parallel arrays of objects and tags.
            _Session.ObjectDataManager.DeleteProperties(new DS.OID[] { userOID }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { PropertyTags.UserSettings} });//Очистить бинарные данные

        }



        public bool SettingsIsExists(DS.OID userOID)
        {
            DS.ObjectProperty[] userSetsProp = _Session.ObjectDataManager.GetProperties(userOID, new DS.TPropertyTag[] { PropertyTags.UserSettings });//прочитать бинарные данные
            // One tag is requested, so the result is read at index 0. Any discriminator other than
            // ptBinary counts as no settings.
            return userSetsProp[0].Value.Discriminator == DS.ptBinary.ConstVal;//вернуть результат – есть или нет
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Releases the session the constructor created and clears the field.
            Disposable.TryDisposeAndClear(ref _Session);
        }

        #endregion
    }
}
