using System;
using System.Collections.Generic;
using System.Linq;

namespace JalmeZo.Web.Notify.Models.NotifyObject {
    /// <summary>
    /// Поточний об'єкт, в якому відбулась подія
    /// </summary>
    public class NotifyObjectInfo {
        /// <summary>
        /// Тип об'єкта. Нам треба для того, щоб зареєструвати повідомлення в тому чи іншому об'єкті
        /// </summary>
        public string Type {
            get;
            set;
        }

        /// <summary>
        /// Ид об'єкта в якому відбулась подія
        /// </summary>
        public string OID {
            get;
            set;
        }

        /// <summary>
        /// Дополнительний ключ, щоб визначити який саме iei потрібно зарегеструвати.
        /// По event-у бек-енд формую ід, з яким þ-обєкт реєструється в  _NotifyObjectManager.
        /// В JS-елеменєтах (я для цього переробив _\public\_js\app\app.js) я створюю код по типу:
        /// SignalRStartConnectionIfNeeded('@Request.Path', 'ke@Model.Zone.Code@@Model.Date.ToString("ddMMyyyy")');
        /// На бек-енді дана функція викликає NotifyDocument, в конструкторі якого є :NotifyObject(LockConstant.LOCK_KEY_DOCUMENT, tag, session)
        /// С цього ми створили _NotifyObject.UniqueName = LOCK_KEY_DOCUMENTke18022019
        /// == UniqueName момету створення події на бек-енді
        /// А на фронт-енді ми точно так само формуємо tag= ke@Model.Zone.Code@@Model.Date.ToString("ddMMyyyy") з поточного елемента і тоді їх порівнюєм.
        /// 
        /// </summary>
        public string Tag {
            get;
            set;
        }

        /// <summary>
        /// Ід підключення від клієнта (він змояє одратись через сигнал-рі до обєктів, які створені на сервері)
        /// </summary>
        public string ConnectionId {
            get;
            set;
        }

        /// <summary>
        /// Унікальнаэ. ім'я обєкта, з якого відбулась подія (перевірки лише при створенні об'єкта)
        /// </summary>
        public string UniqueName {
            // Computed on every read from the current Type, OID and Tag and the registration flag,
            // so changing them afterwards changes the name.
            get {
                // якщо такий тип об'єкта 1 на сесію - то unique буде лиш ім'я типу
                // Наприклад NotifyPrint може бути лише оден
                if (NotifyObjectBuilder.IsOneInstance(this)) {
                    return Type;
                }

                // Example: Type "Doc", OID "5", Tag "ke1" gives "Doc_5_ke1"; null parts become
                // empty, as in "Doc__".
                return $"{Type}_{OID}_{Tag}";
            }
        }

        /// <summary>
        /// Shallow field copy; the copy computes the same UniqueName as the source.
        /// </summary>
        public NotifyObjectInfo Clone() {
            return new NotifyObjectInfo() {
                Type = Type,
                OID = OID,
                Tag = Tag,
                ConnectionId = ConnectionId
            };
        }

        public override string ToString() {
            // Only non-blank fields are listed, so an info with only Type set prints "Type: X".
            List<string> nonEmptyLines = new List<string>();
            if (!string.IsNullOrWhiteSpace(Type)) {
                nonEmptyLines.Add($"Type: {Type}");
            }
            if (!string.IsNullOrWhiteSpace(OID)) {
                nonEmptyLines.Add($"OID: {OID}");
            }
            if (!string.IsNullOrWhiteSpace(Tag)) {
                nonEmptyLines.Add($"Tag: {Tag}");
            }
            if (!string.IsNullOrWhiteSpace(ConnectionId)) {
                nonEmptyLines.Add($"ConnectionId: {ConnectionId}");
            }

            return string.Join(", ", nonEmptyLines);
        }
    }

}
