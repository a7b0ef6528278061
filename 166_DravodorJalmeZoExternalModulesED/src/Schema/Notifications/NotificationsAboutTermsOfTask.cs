using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications
{
    /// <summary>
    /// класс, описывающий схему категории "JalmeZo.EDMS.Routing documents.Notifications about terms of task"
    /// </summary>
    public class NotificationsAboutTermsOfTask
    {
        /// <summary>
        /// категория настроек библиотеки электронного документооборота, предназначена для хранения свойств этой категории
        /// </summary>
        public class Category
        {
            /// <summary>
            /// уникальное имя категории "JalmeZo.EDMS.Routing documents.Notifications about terms of task"
            /// </summary>
            public const string UniqueName = "JalmeZo.EDMS.Routing documents.Notifications about terms of task";

            /// <summary>
            /// OID категории "JalmeZo.EDMS.Routing documents.Notifications about terms of task"
            /// </summary>
            public static readonly DS.OID OID = Converters.OID.FromString("000000043574173A48C64F49B65A3D665E6C78E1");
        }

        /// <summary>
        /// описывает атрибуты категории "JalmeZo.EDMS.Routing documents.Notifications about terms of task"
        /// </summary>
        public class Attributes
        {
            /// <summary>
            /// описывает атрибут "Date of notification of approaching deadline task" категории "JalmeZo.EDMS.Routing documents.Notifications about terms of task"
            /// </summary>
            public class DateOfNotificationOfApproachingDeadlineTask
            {
                /// <summary>
                /// наименование атрибута
                /// </summary>
                public const string Name = "Date of notification of approaching deadline task";
         
                /// <summary>
                /// идентификатор атрибута OID "Date of notification of approaching deadline task"
                /// </summary>
                public static DS.OID OID = Converters.OID.FromString("000000041717FFF1BDE845F6A7E15C1D80602012");

                /// <summary>
                /// свойство "Date of notification of approaching deadline task"
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2417033280U);
            }

            /// <summary>
            /// описывает атрибут "Date of notification of overdue task" категории "JalmeZo.EDMS.Routing documents.Notifications about terms of task"
            /// </summary>
            public class DateOfNotificationOfOverdueTask
            {
                /// <summary>
                /// наименование атрибута
                /// </summary>
                public const string Name = "Date of notification of overdue task";

                /// <summary>
                /// идентификатор атрибута OID "Date of notification of overdue task"
                /// </summary>
                public static DS.OID OID = Converters.OID.FromString("000000040142EE7F5D544DCC93265FDC2CC0B664");
  
                /// <summary>
                /// свойство "Date of notification of overdue task"
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2417098816U);
            }

            /// <summary>
            /// описывает атрибут "Sent number of reminders about the approaching term of task" категории "JalmeZo.EDMS.Routing documents.Notifications about terms of task"
            /// </summary>
            public class SentNumberOfRemindersAboutTheApproachingTermOfTask
            {
                /// <summary>
                /// наименование атрибута
                /// </summary>
                public const string Name = "Sent number of reminders about the approaching term of task";
        
                /// <summary>
                /// свойство "Sent number of reminders about the approaching term of task"
                /// </summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2467954690U);
            }

            /// <summary>
            /// описывает атрибут "Sent number of reminders about overdue task" категории "JalmeZo.EDMS.Routing documents.Notifications about terms of task"
            /// </summary>
            public class SentNumberOfRemindersAboutOverdueTask
            {
                /// <summary>
                /// наименование атрибута
                /// </summary>
                public const string Name = "Sent number of reminders about overdue task";

                /// <summary>
                /// свойство "Sent number of reminders about overdue task"
                /// </summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2477916162U);
            }
        }
    }
}
