using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Common header attributes. The constructor fills defaults, and the addressee is a placeholder
    /// until replaced.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Header_Base
    {
        /// <summary>
        /// Наименование организации-адресата по умолчанию
        /// </summary>
        public const string DUMMY_TO_ORGANIZATION = "Any organization";

        /// <summary>
        /// Идентификатор организации-адресата по умолчанию
        /// </summary>
        public const string DUMMY_TO_ORG_ID = "Any organization id";

        public Header_Base()
        {
            // This differs from the DefaultValue, DontSendNotifications, so msg_acknow is emitted.
            // Setting it to DontSendNotifications would drop the attribute from the XML.
            this.msg_acknow = TypeHeader_BaseMsg_acknow.AlwaysSendNotifications;
            // Local time of object creation, not of sending.
            this.time = DateTime.Now;
            this.standart = "1207";
            this.version = "1.5";
            this.charset = "UTF-8";
            // A new upper-case GUID per header instance, so each message gets a distinct id.
            this.msg_id = Guid.NewGuid().ToString().ToUpper();
            this.from_system = "JalmeZo";
            this.to_sys_id = "99999999";
            this.to_system = "СЕВ";
            // Placeholder addressee values stay in the message unless the caller overwrites them.
            this.to_organization = DUMMY_TO_ORGANIZATION;
            this.to_org_id = DUMMY_TO_ORG_ID;
        }

        /// <summary>
        /// 	Наименование стандарта электронного взаимодействия на котором сгенерировано данное сообщение
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string standart { get; set; }

        /// <summary>
        /// Версия стандарта электронного взаимодействия
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version { get; set; }

        /// <summary>
        /// 	Время фомирования сообщения
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DateTime time { get; set; }

        /// <summary>
        /// 	Уникальный идентификатор сообщения (реквизит ИД_ХмсМСоо), обязательный реквизит.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string msg_id { get; set; }

        /// <summary>
        /// 	Набор символов, использованный при кодировании сообщения
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string charset { get; set; }

        /// <summary>
        /// Признак необходимости уведомления о доставке и об обработке данного сообщения. 
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(TypeHeader_BaseMsg_acknow.DontSendNotifications)]
        public TypeHeader_BaseMsg_acknow msg_acknow { get; set; }





        /// <summary>
        /// 	Идентификатор организации-отправителя по реестру (НСИ)
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string from_org_id { get; set; }


        /// <summary>
        /// 	Наименование полное организации-отправителя сообщения
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string from_organization { get; set; }


        /// <summary>
        /// 	Наименование подразделения отправителя сообщения
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string from_department { get; set; }


        /// <summary>
        /// 	Идентификатор внутренней системы отправителя по справочнику (НСИ)
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string from_sys_id { get; set; }


        /// <summary>
        /// 	Наименование интегрируемой системы, от которой посылается сообщение 
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string from_system { get; set; }


        /// <summary>
        /// 	Детальное описание источника сообщения
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string from_system_details { get; set; }




        /// <summary>
        /// 	Идентификатор организации-адресата по реестру (НСИ)
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string to_org_id { get; set; }


        /// <summary>
        /// 	Наименование полное организации-адресата сообщения
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string to_organization { get; set; }


        /// <summary>
        /// 	Наименование подразделения адресата сообщения
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string to_department { get; set; }


        /// <summary>
        /// 	Идентификатор внутренней системы адресата по справочнику (НСИ)
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string to_sys_id { get; set; }


        /// <summary>
        /// 	Наименование интегрируемой системы, которой посылается сообщение
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string to_system { get; set; }


        /// <summary>
        /// 	Детальное описание назначения сообщения 
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string to_system_details { get; set; }

    }
}
