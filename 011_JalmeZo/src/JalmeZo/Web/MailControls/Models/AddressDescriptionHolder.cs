using System.Linq;
using System.Web.Script.Serialization;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace JalmeZo.Web.MailControls.Models
{
    /// <summary>
    /// Класс, используемый для кодирования и декодирования данных объекта AddressDescription для выполнения операций на веб (с сохранением дополнительных данных)
    /// </summary>
    public class AddressDescriptionHolder
    {

        /// <summary>
        /// Создать AddressDescriptionHolderы из массива AddressDescription
        /// </summary>
        /// <param name="addressDescriptions"></param>
        /// <returns></returns>
        public static AddressDescriptionHolder[] FromAddressDescription(AddressDescription[] addressDescriptions)
        {
            // Null or empty input gives an empty array, never null.
            if (addressDescriptions == null || addressDescriptions.Length == 0)
            {
                return new AddressDescriptionHolder[0];
            }

            // The output keeps the input's length and order. Elements must not be null, because
            // the single-item overload reads their fields.
            AddressDescriptionHolder[] addressDescriptionHolders = new AddressDescriptionHolder[addressDescriptions.Length];
            for (int i = 0; i < addressDescriptions.Length; i++)
            {
                addressDescriptionHolders[i] = FromAddressDescription(addressDescriptions[i]);
            }
            return addressDescriptionHolders;
        }

        /// <summary>
        /// Создать AddressDescriptionHolder из AddressDescription
        /// </summary>
        /// <param name="addressDescription"></param>
        /// <returns></returns>
        public static AddressDescriptionHolder FromAddressDescription(AddressDescription addressDescription)
        {
            var result = new AddressDescriptionHolder
            {
                Address = addressDescription.Address,
                Type = addressDescription.Type,
                Name = addressDescription.Name
            };
            // Only an AddressDescription2 carries ObjectOID. Otherwise AddressOIDText stays null
            // and AddressOID reads as Unspecified.
            var description = addressDescription as AddressDescription2;
            if (description == null)
            {
                return result;
            }

            result.AddressOID = description.ObjectOID;
            // UserOID is copied only when the input is also an AddressDescription2 and an
            // AddressDescription3.
            var description3 = addressDescription as AddressDescription3;

            if (description3 == null)
            {
                return result;
            }

            result.UserOID = description3.UserOID;
            return result;
        }

        /// <summary>
        /// Кодирование объекта AddressDescription в JSON объект
        /// </summary>
        /// <param name="addressDescription">Кодируемый объект</param>
        /// <returns>JSON объект</returns>
        public static string FromAddressDescriptionToJSon(AddressDescription addressDescription)
        {
            return System.Web.Helpers.Json.Encode(FromAddressDescription(addressDescription));
        }

        /// <summary>
        /// Кодирует массив объектов AddressDescription в JSON объект
        /// </summary>
        /// <param name="addressesDescriptionsFrom">Кодируемый массив объектов</param>
        /// <returns>JSON объект </returns>
        public static string FromAddressDescriptionToJSon(AddressDescription3[] addressesDescriptionsFrom)
        {
            // Unlike the array overload above, a null array is not turned into an empty result,
            // because Select throws on it.
            return System.Web.Helpers.Json.Encode(addressesDescriptionsFrom.Select(FromAddressDescription));
        }

        /// <summary>
        /// Кодирование объекта AddressDescriptionHolder в JSON объект
        /// </summary>
        /// <param name="addressDescriptionHolder">Кодируемый объект</param>
        /// <returns>JSON объект</returns>
        public static string AddressDescriptionHolderToJson(AddressDescriptionHolder addressDescriptionHolder)
        {
            return System.Web.Helpers.Json.Encode(addressDescriptionHolder);
        }

        /// <summary>
        /// Кодирование массива объектов AddressDescriptionHolder в JSON объект
        /// </summary>
        /// <param name="addressDescriptionHolders">Кодируемый массив объектов</param>
        /// <returns>JSON объект</returns>
        public static string AddressDescriptionHolderToJson(AddressDescriptionHolder[] addressDescriptionHolders)
        {
            return System.Web.Helpers.Json.Encode(addressDescriptionHolders);
        }

        /// <summary>
        /// Декодирование объекта AddressDescriptionHolder из JSON объекта
        /// </summary>
        /// <param name="value">JSON объект</param>
        /// <returns>Декодируемый объект</returns>
        public static AddressDescriptionHolder Parse(string value)
        {
            // Properties are matched by name. OIDs arrive through AddressOIDText and UserOIDText,
            // since the OID properties are excluded from JSON.
            return System.Web.Helpers.Json.Decode<AddressDescriptionHolder>(value);
        }

        /// <summary>
        /// Декодирование объекта AddressDescription3 из JSON объекта
        /// </summary>
        /// <param name="value">JSON объект</param>
        /// <returns>Декодируемый объект</returns>
        public static AddressDescription3 ParseToAddressDescription(string value)
        {
            return ToAddressDescription(Parse(value));
        }

        /// <summary>
        /// Конвертация <see cref="AddressDescriptionHolder">AddressDescriptionHolder</see> в <see cref="AddressDescription">AddressDescription</see> 
        /// </summary>
        /// <param name="addressDescription"></param>
        /// <returns></returns>
        public static AddressDescription3 ToAddressDescription(AddressDescriptionHolder addressDescription)
        {
            // When SerializedData is set, the other fields are ignored and only the first
            // deserialized item is used. If deserialization fails, its exception propagates; if it
            // yields nothing, indexing [0] throws IndexOutOfRangeException.
            if (string.IsNullOrWhiteSpace(addressDescription.SerializedData))
            {
                return new AddressDescription3
                {
                    Name = (string.IsNullOrEmpty(addressDescription.Name) ? string.Empty : addressDescription.Name),
                    Address = (string.IsNullOrEmpty(addressDescription.Address) ? string.Empty : addressDescription.Address),
                    Type = (string.IsNullOrEmpty(addressDescription.Type) ? string.Empty : addressDescription.Type),
                    ObjectOID = addressDescription.AddressOID,
                    UserOID = addressDescription.UserOID,
                };
            }
            return _DeserializeAddressDescription(addressDescription.SerializedData)[0];
        }

        /// <summary>
        /// Декодирование массива AddressDescription из строки
        /// </summary>
        /// <param name="addressDescriptionHolder"></param>
        /// <returns></returns>
        static AddressDescription3[] _DeserializeAddressDescription(string addressDescriptionHolder)
        {
            if (string.IsNullOrWhiteSpace(addressDescriptionHolder))
            {
                return new AddressDescription3[0];
            }

            // SerializedData holds one or more comma-separated objects without brackets. For
            // example, {"Address":"x"} becomes [{"Address":"x"}].
            addressDescriptionHolder = "[" + addressDescriptionHolder + "]";
            var serializer = new JavaScriptSerializer();
            try
            {
                return serializer.Deserialize<AddressDescription3[]>(addressDescriptionHolder);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Адрес
        /// </summary> 
        public string Address { get; set; }
        /// <summary>
        /// Тип
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Имя
        /// </summary>
        public string Name { get; set; }

        public string IsFirstAddressOfUser { get; set; }

        /// <summary>
        /// OID объекта, с которым связан адрес (например, пользователь, к которому относится адрес)
        /// </summary>
        public string AddressOIDText
        {
            get;
            set;
        }

        /// <summary>
        /// Excluded from JSON. AddressOIDText carries the value instead, and empty or whitespace
        /// text reads as Unspecified.
        /// </summary>
        [ScriptIgnore]
        public DS.OID AddressOID
        {
            get
            {
                if (string.IsNullOrWhiteSpace(AddressOIDText))
                {
                    return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                }
                return Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString(AddressOIDText);
            }
            set
            {
                // The stored text must round-trip through FromFormattedString in the getter.
                AddressOIDText = value.ToStringRepresentation();
            }
        }

        /// <summary>
        /// OID пользователя, для которого нужно использовать этот адрес в случае автоматического распознавания адреса серверов
        /// </summary>
        public string UserOIDText
        {
            get;
            set;
        }
        /// <summary>
        /// Same pattern as AddressOID: UserOIDText is what gets serialized, and blank text reads as
        /// Unspecified.
        /// </summary>
        [ScriptIgnore]
        public DS.OID UserOID
        {
            get
            {
                if (string.IsNullOrWhiteSpace(UserOIDText))
                {
                    return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                }
                return Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString(UserOIDText);
            }
            set
            {
                UserOIDText = value.ToStringRepresentation();
            }
        }
        /// <summary>
        /// Сериализованные данные. Указывается в случае, если нужно передать дополнительные данные
        /// </summary>
        public string SerializedData { get; set; }
    }
}
