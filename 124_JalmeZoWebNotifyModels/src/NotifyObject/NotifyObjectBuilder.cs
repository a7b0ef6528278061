using System;
using System.Collections.Generic;

namespace JalmeZo.Web.Notify.Models.NotifyObject {
    /// <summary>
    /// Конструктор об'єктів, з яких будуть приходити сповіщення
    /// </summary>
    public class NotifyObjectBuilder {
        /// <summary>
        /// Список всіх обєктів, з яких ми можем створити NotifyObject
        /// </summary>
        private static readonly Dictionary<string, Type> _RegistredNotifyObjects = new Dictionary<string, Type>(StringComparer.CurrentCultureIgnoreCase);
        /// <summary>
        /// Kept in step with the type map: both are always written together under the same key.
        /// </summary>
        private static readonly Dictionary<string, bool> _RegistredNotifyIsOneInstance = new Dictionary<string, bool>(StringComparer.CurrentCultureIgnoreCase);

        /// <summary>
        /// Реєструємо тип, з якого можа створитись NotifyObject
        /// </summary>
        /// <param name="type">Тип NotifyObject</param>
        public static void AddNotiyfObjectType(string uniqueName, Type type, bool isOneInstance = false) {
            // Registering the same name again replaces the earlier type and flag; these
            // dictionaries are not locked, so registration has to finish before concurrent use.
            _RegistredNotifyObjects[uniqueName] = type;
            _RegistredNotifyIsOneInstance[uniqueName] = isOneInstance;
        }

        public static bool IsOneInstance(NotifyObjectInfo notifyObjectInfo) {
            // An unregistered Type leaves the flag false, so the object gets the full Type_OID_Tag
            // name.
            if (notifyObjectInfo.Type == null) {
                return false;
            }
            _RegistredNotifyIsOneInstance.TryGetValue(notifyObjectInfo.Type, out var isOneInstance);
            return isOneInstance;
        }

        /// <summary>
        /// Створюємо об'єкт у якому будуть обробляти OnEvent
        /// </summary>
        /// <param name="notifyObjectInfo"></param>
        /// <returns></returns>
        public static INotifyObject CreateNotifyObject(INotifyObjectManager notifyObjectManager, NotifyObjectInfo notifyObjectInfo) {

            if (notifyObjectInfo == null) {
                return null;
            }

            // Unknown type names yield null instead of an exception, so the caller has to handle
            // null.
            if (notifyObjectInfo.Type == null || !_RegistredNotifyObjects.TryGetValue(notifyObjectInfo.Type, out Type type)) {
                return null;
            }

            //Тут обидва параметери виликають переклад сторінки, тому немає сенсу кидати помилку, через це вона просто відключиться
            return Activator.CreateInstance(
                type,
                notifyObjectManager,
                notifyObjectInfo
            ) as INotifyObject;
        }
    }
}
