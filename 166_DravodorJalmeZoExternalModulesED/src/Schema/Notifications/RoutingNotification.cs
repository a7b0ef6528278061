using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications
{
    /// <summary>
    /// класс, описывающий схему категории "JalmeZo.EDMS.Routing documents.Routing notification"
    /// </summary>
    public static class RoutingNotification
    {
        /// <summary>
        /// категория настроек библиотеки электронного документооборота, предназначена для хранения свойств этой категории
        /// </summary>
        public class Category
        {
            /// <summary>
            /// уникальное имя категории "JalmeZo.EDMS.Routing documents.Routing notification"
            /// </summary>
            public const string UniqueName = "JalmeZo.EDMS.Routing documents.Routing notification";

            /// <summary>
            /// OID категории "JalmeZo.EDMS.Routing documents.Routing notification"
            /// </summary>
            public static readonly DS.OID OID = Converters.OID.FromString("000000044ABA478911AE404D84B3E3FF30685B5B");
        }

        /// <summary>
        /// описывает атрибуты категории "JalmeZo.EDMS.Routing documents.Routing notification"
        /// </summary>
        public class Attributes
        {
            /// <summary>
            /// описывает атрибут "Notify about approaching term of task" категории "JalmeZo.EDMS.Routing documents.Routing notification"
            /// </summary>
            public class NotifyAboutApproachingTermOfTask
            {
                /// <summary>
                /// наименование атрибута
                /// </summary>
                public const string Name = "Notify about approaching term of task";

                /// <summary>
                /// идентификатор атрибута OID "Notify about approaching term of task"
                /// </summary>
                public static DS.OID OID = Converters.OID.FromString("00000004474215F5C43D47B8869BE77D49B1D66B");

                /// <summary>
                /// свойство "Notify about approaching term of task"
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x9013000B");
            }

            /// <summary>
            /// описывает атрибут "Term approximation of task" категории "JalmeZo.EDMS.Routing documents.Routing notification"
            /// </summary>
            public class TermApproximationOfTask
            {

                /// <summary>
                /// дефолтное значение за сколько дней уведомлять
                /// </summary>
                public const int DEFAULT_DAYS_NOTIFY_DUE_DATE_APPROACH = 1;

                /// <summary>
                /// наименование атрибута
                /// </summary>
                public const string Name = "Term approximation of task";

                /// <summary>
                /// идентификатор атрибута OID "Term approximation of task"
                /// </summary>
                public static DS.OID OID = Converters.OID.FromString("00000004EDD4EDE02DE34BCDA433B84A3677B3A3");

                /// <summary>
                /// свойство "Term approximation of task"
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2417229827U);
               
            }

            /// <summary>
            /// описывает атрибут "Notify about overdue task" категории "JalmeZo.EDMS.Routing documents.Routing notification"
            /// </summary>
            public class NotifyAboutOverdueTask
            {
                /// <summary>
                /// наименование атрибута
                /// </summary>
                public const string Name = "Notify about overdue task";
             
                /// <summary>
                /// идентификатор атрибута OID "Notify about overdue task"
                /// </summary>
                public static DS.OID OID = Converters.OID.FromString("00000004DD0681CE586C4A13A923298EAD5C8106");

                /// <summary>
                /// свойство "Notify about overdue task"
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x9015000B");
            }

           
            /// <summary>
            /// описывает атрибут "Number of reminders about the approaching term of task" категории "JalmeZo.EDMS.Routing documents.Routing notification"
            /// </summary>
            public class NumberOfRemindersAboutTheApproachingTermOfTask
            {

                /// <summary>
                /// Дефолтное значение количество напоминаний о приближении срока выполнения
                /// </summary>
                public const short DEFAULT_DUE_DATE_APPROACHING_REMINDERS_COUNT = 1;

                /// <summary>
                /// наименование атрибута
                /// </summary>
                public const string Name = "Number of reminders about the approaching term of task";

           
                /// <summary>
                /// свойство "Number of reminders about the approaching term of task"
                /// </summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2417360898U);
            }

            /// <summary>
            /// описывает атрибут "Number of reminders about overdue task" категории "JalmeZo.EDMS.Routing documents.Routing notification"
            /// </summary>
            public class NumberOfRemindersAboutOverdueTask
            {

                /// <summary>
                /// Дефолтное значение количества напоминаний о просрочке
                /// </summary>
                public const short DEFAULT_OVERDUE_REMINDERS_COUNT = 1;

                /// <summary>
                /// наименование атрибута
                /// </summary>
                public const string Name = "Number of reminders about overdue task";

       
                /// <summary>
                /// свойство "Number of reminders about overdue task"
                /// </summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2417426434U);
            }

            /// <summary>
            /// описывает атрибут "Reminder interval (minutes)" категории "JalmeZo.EDMS.Routing documents.Routing notification"
            /// </summary>
            public class ReminderIntervalMinutes
            {
                /// <summary>
                /// Дефолтное значение временного интервала напоминания в минутах
                /// </summary>
                public const short DEFAULT_INTERVAL_MINUTES = 60;

                /// <summary>
                /// наименование атрибута
                /// </summary>
                public const string Name = "Reminder interval (minutes)";

                /// <summary>
                /// свойство "Reminder interval (minutes)"
                /// </summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2417491970U);
            }

            /// <summary>
            /// описывает атрибут "Reminder methods" категории "JalmeZo.EDMS.Routing documents.Routing notification"
            /// Список способов уведомления о задаче, который может включать в себя необходимый набор значений 0,2.
            /// </summary>
            public class ReminderMethods
            {
                /// <summary>
                /// наименование атрибута
                /// </summary>
                public const string Name = "Reminder methods";
          

                /// <summary>
                /// свойство "Reminder methods"
                /// </summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(1941045250U);
            }
        }
    }
}
