namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Deployer
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Структура файла выгрузки данных.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
    internal static class FileStructure
    {
        ///<summary>
        /// Заголовок файла.
        ///</summary>
        /// Exclude = true нужно для того чтобы пропатчить свойства типа Type, см. IOFormatter.SerializationBinder
        [Serializable]
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
        public class Header
        {
            /// <summary>
            /// Имя сервера-производителя файла.
            /// </summary>
            public string GeneratorName;

            /// <summary>
            /// Версия протокола.
            /// </summary>
            public short Version;

            /// <summary>
            /// Минимальное имя продукта для работы.
            /// </summary>
            [OptionalField(VersionAdded = 3)] 
            public string MinimalSupportedProductName;
        }

        /// <summary>
        /// Граф загружаемых объектов.
        /// </summary>
        [Serializable]
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
        public class ObjectsGraph
        {
            /// <summary>
            /// Блок данных с графом объектов.
            /// </summary>
            public DS.OID[] ObjectOIDs;

            /// <summary>
            /// Конструктор.
            /// </summary>
            /// <param name="objects">Граф объектов.</param>
            public ObjectsGraph(DS.OID[] objects)
            {
                // The array is stored as given, not copied, so later changes by the caller show up
                // in the record.
                ObjectOIDs = objects;
            }
        }

        /// <summary>
        /// Список объектов системы. 
        /// </summary>
        [Serializable]
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
        public class Objects
        {
            /// <summary>
            /// Идентификаторы объектов.
            /// </summary>
            public DS.OID[] ObjectOIDs;
            /// <summary>
            /// Свойства объектов.
            /// </summary>
            public UserProperty[][] Properties;

            /// <summary>
            /// Конструктор.
            /// </summary>
            /// <param name="objectOids">Идентификаторы объектов.</param>
            /// <param name="userProperties">Свойства объектов.</param>
            public Objects(DS.OID[] objectOids, UserProperty[][] userProperties)
            {
                ObjectOIDs = objectOids;
                // Properties is expected to line up with ObjectOIDs by index: Properties[i] holds
                // the properties of ObjectOIDs[i]. The constructor does not check the lengths.
                Properties = userProperties;
            }
        }
        /// <summary>
        /// Заголовок крупного объекта, следующий за ним идот поток с данными объекта.
        /// </summary>
        [Serializable]
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
        public class HugeObject
        {
            /// <summary>
            /// Идентификатор объекта.
            /// </summary>
            public DS.OID ObjectOID;

            /// <summary>
            /// Размер потока.
            /// </summary>
            public long Size;

            /// <summary>
            /// Тег пользовательского свойства.
            /// </summary>
            public UserPropertyTag UserPropertyTag;

            /// <summary>
            /// Конструктор.
            /// </summary>
            /// <param name="objectOid">Идентификатор объекта.</param>
            /// <param name="userTag">Тег пользовательского свойства.</param>
            /// <param name="streamSize">Размер потока данных.</param>
            public HugeObject(DS.OID objectOid, UserPropertyTag userTag, long streamSize)
            {
                ObjectOID = objectOid;
                UserPropertyTag = userTag;
                // Size gives the length in bytes of the raw data stream that follows this header
                // in the file. A reader must consume exactly that many bytes before reading the
                // next record.
                Size = streamSize;
            }
        }

        /// <summary>
        /// Массив объектов с массивами идентификаторов пользователей, которым был запрещён доступ на чтения объекта.
        /// </summary>
        [Serializable]
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
        public class ObjectsAndUsersWithDeniedReadPermissions
        {
            /// <summary>
            /// Пользователи.
            /// </summary>
            public DS.OID[] Users;

            /// <summary>
            /// Идентификаторы объектов.
            /// </summary>
            public DS.OID[][] Objects;
        }

        /// <summary>
        /// Заголовок используемый для обозначения конца файла.
        /// </summary>
        /// Exclude = true нужно для того чтобы пропатчить свойства типа Type, см. IOFormatter.SerializationBinder
        [Serializable]
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
        public class EndOfFileHeader
        {
        }
    }
}
