/*
 * Holds schema constants for the notifications dictionary: the OID of one object, the category's
 * name and OID, and the name, OID and property tag of its Notification templates attribute. The
 * names are const and compiled into callers, while the OIDs and tag are static readonly, built by
 * the application-server converters when their class is first used.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Notification
{
    public class NotificationDictionary
    {
        /// <summary>
        /// This OID identifies a single object, while Category.OID below identifies the category.
        /// They are different values, so one cannot be passed where the other is expected.
        /// </summary>
        public static readonly DS.OID ObjectOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000986C0E0C788F4B81B58A2B61CB8C0AAC"); // Объект JalmeZo.EDMS.Notifications.Dictionary
        
        public class Category
        {
            /// <summary>
            /// Категория "Справочник"
            /// </summary>
            public const String Name = "JalmeZo.EDMS.Notifications.Dictionary";

            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004378DD528B6E24BF3B8A23E934A003FCA"); // Категория "Справочник"
        }

        public class Attributes
        {
            public class NotificationTemplates
            {
                /// <summary>
                /// Атрибут "Шаблоны оповещений"
                /// </summary>
                public const String Name = "Notification templates";
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043593D21F8A984DB6ADE4D054692FF70D");
                public static readonly DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(2217025280);
            }
        }
    }
}
