/*
 * Reports who holds the lock on an object through the session's object data manager and guards
 * operations against locks held by others. GetLockInformation classifies the lock relative to the
 * session's current user and looks up the holder's display name. CheckObjectNotLockedForUser
 * builds on it and throws when a different user holds the lock.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
    public class LockObject
    {
        private ISession _Session;

        public LockObject(ISession session)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));
        }

        /// <summary>
        /// Проверяет, что не залочен объект на чтение
        /// </summary>
        /// <param name="objectID">ИД проверяемого объекта</param>
        /// <param name="userID">ИД пользователя, кто залочил документ</param>
        public void CheckObjectNotLockedForUser(OID objectID, OID userID)
        {
            OID lockUserID;
            string lockUserInfo;
            // Throws only for LockedByUser, which GetLockInformation returns when the holder
            // differs from the session's current user, and only if the holder also differs from
            // userID. A lock held by the session's own user never throws here.
            LockObjectState lockState = GetLockInformation(objectID, out lockUserID, out lockUserInfo);
            if (lockState == LockObjectState.LockedByUser && !OID.Equals(userID, lockUserID))
                throw new ApplicationException(String.Format(Resources.DocumentLockedByUser, lockUserInfo));
        }

        /// <summary>
        /// Проверяет объект на блокировку
        /// </summary>
        /// <param name="objectID">OID объекта для проверки</param>
        /// <param name="lockOwnerID">OID пользователя, залочившего объект</param>
        /// <param name="lockOwnerInfo">Имя пользователя, залочившего объект</param>
        public LockObjectState GetLockInformation(OID objectID, out OID lockOwnerID, out string lockOwnerInfo)
        {
            LockObjectState lockState = LockObjectState.NotLocked;
            lockOwnerInfo = String.Empty;

            IObjectDataManager objectDataManager = _Session.ObjectDataManager;

            // This call sets lockOwnerID whatever it returns. When it returns false, the state
            // stays NotLocked and lockOwnerInfo stays empty.
            if (objectDataManager.TryGetLockObjectInfo(objectID, out lockOwnerID))
            {
                if (!OID.Equals(_Session.AccessControlManager.CurrentUserOID, lockOwnerID))
                {
                    lockState = LockObjectState.LockedByUser;

                    // A single property request on the lock owner's object fetches its display
                    // name.
                    PropertiesRequest objProperties = new PropertiesRequest(lockOwnerID, objectDataManager,
                                                                            PropertyTags.DisplayName);
                    ObjectProperty propLockerName;
                    if(objProperties.TryGetPropertyValue(PropertyTags.DisplayName, out propLockerName))
                        //у пользователя есть свйоство DisplayName
                        lockOwnerInfo = propLockerName.Value.GetstrVal();
                    else
                        //свойства нет, в качестве отображения будет OID владельца
                        lockOwnerInfo = Converters.OID.ToString(lockOwnerID);
                }
                else
                {
                    // The session's own user holds the lock, so no holder name is looked up and
                    // lockOwnerInfo stays empty.
                    lockState = LockObjectState.LockedByInternalUser;
                }
            }

            return lockState;
        }
    }
}
