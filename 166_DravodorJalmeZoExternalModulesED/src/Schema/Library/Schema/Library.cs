using System;
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema
{
    /// <summary>
    /// класс, описывающий схему категории "JalmeZo.EDMS.Routing documents library"
    /// </summary>
    public class Library
    {
        /// <summary>
        /// группа объектов библиотеки документооборота
        /// </summary>
        public class Objects
        {
            /// <summary>
            /// идентификатор объекта библиотеки документооборота
            /// </summary>
            public static DS.OID LibraryOID = Converters.OID.FromString("0000000408743DEA365146BBA874F16C941B9848");
        }

        /// <summary>
        /// категория настроек библиотеки электронного документооборота, предназначена для хранения свойств этой категории
        /// </summary>
        public class Category
        {
            /// <summary>
            /// уникальное имя категории "JalmeZo.EDMS.Routing documents library"
            /// </summary>
            public const string UniqueName = "JalmeZo.EDMS.Routing documents library";

            /// <summary>
            /// OID категории "JalmeZo.EDMS.Routing documents library"
            /// </summary>
            public static readonly DS.OID OID = Converters.OID.FromString("00000004DDE9DED5B55347B28064BC0F3EE0DE64");
        }

        /// <summary>
        /// описывает атрибуты категории "JalmeZo.EDMS.Routing documents library"
        /// </summary>
        public class Attributes
        {
            /// <summary>
            /// описывает атрибут "Close the card after a report by the task or agreement" категории "JalmeZo.EDMS.Routing documents library"
            /// </summary>
            public class CloseCard
            {
                /// <summary>
                /// наименование атрибута 
                /// </summary>
                public const string Name = "Close the card after a report by the task or agreement";

                /// <summary>
                /// идентификатор атрибута "Close the card after a report by the task or agreement"
                /// </summary>
                public static DS.OID OID = Converters.OID.FromString("00000004B3C21DECF317411AB8AAC8AC3ECDF722");

                /// <summary>
                /// тег атрибута "Close the card after a report by the task or agreement"
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x8058800B");
            }

            /// <summary>
            /// описывает атрибут "Enable notifications by route points" категории "JalmeZo.EDMS.Routing documents library"
            /// </summary>
            public class EnableNotificationsByRoutePoints
            {
                /// <summary>
                /// наименование атрибута 
                /// </summary>
                [Obsolete("Use RoutePointNotificationSettings schema")]
                public const string Name = "Enable notifications by route points";

                /// <summary>
                /// идентификатор атрибута "Enable notifications by route points"
                /// </summary>
                [Obsolete("Use RoutePointNotificationSettings schema")]
                public static DS.OID OID = Converters.OID.FromString("00000004C03D86B2CA704AE8AA2A4646BBA5D7C7");

                /// <summary>
                /// тег атрибута "Enable notifications by route points" 
                /// </summary>
                [Obsolete("Use RoutePointNotificationSettings schema")]
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x805A000B");
            }

            /// <summary>
            /// описывает атрибут "Do not substitute the content of the document for task" категории "JalmeZo.EDMS.Routing documents library"
            /// </summary>
            public class DoNotSubstituteTheContentOfTheDocumentForTask
            {
                /// <summary>
                /// наименование атрибута 
                /// </summary>
                public const string Name = "Do not substitute the content of the document for task";

                /// <summary>
                /// идентификатор атрибута "Do not substitute the content of the document for task"
                /// </summary>
                public static DS.OID OID = Converters.OID.FromString("000000042194B8A0552640E48A07CB059268ABBE");

                /// <summary>
                /// тег атрибута "Do not substitute the content of the document for task"
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x639F000B");
            }

            /// <summary>
            /// описывает атрибут "Do not demand the cancel of the route with a negative result of approval" категории "JalmeZo.EDMS.Routing documents library"
            /// </summary>
            public class DoNotDemandCancelRouteWithNegativeResultApproval
            {
                /// <summary>
                /// наименование атрибута 
                /// </summary>
                public const string Name = "Do not demand the cancel of the route with a negative result of approval";

                /// <summary>
                /// идентификатор атрибута "Do not demand the cancel of the route with a negative result of approval"
                /// </summary>
                public static DS.OID OID = Converters.OID.FromString("000000041A2A94356DCA4BD69130EC9699A4E49E");

                /// <summary>
                /// тег атрибута "Do not demand the cancel of the route with a negative result of approval"
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x805B000B");
            }

            /// <summary>
            /// описывает атрибут "Number of days after which you must close task with manual processing" категории "JalmeZo.EDMS.Routing documents library"
            /// </summary>
            public class NumberOfDaysAfterWhichMustCloseTaskWithManualProcessing
            {
                /// <summary>
                /// наименование атрибута 
                /// </summary>
                public const string Name = "Number of days after which you must close task with manual processing";

                /// <summary>
                /// идентификатор атрибута "Number of days after which you must close task with manual processing"
                /// </summary>
                public static DS.OID OID = Converters.OID.FromString("00000004F09B2A984E6649779DFBAF7ED8416257");

                /// <summary>
                /// тег атрибута "Number of days after which you must close task with manual processing"
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x821A0003");
            }

            /// <summary>
            /// описывает атрибут "Close manual tasks only by document function inheritance" категории "JalmeZo.EDMS.Routing documents library"
            /// </summary>
            public class CloseManualTasksOnlyByDocumentFunctionInheritance
            {
                /// <summary>
                /// наименование атрибута 
                /// </summary>
                public const string Name = "Close manual tasks only by document function inheritance";

                /// <summary>
                /// идентификатор атрибута "Close manual tasks only by document function inheritance"
                /// </summary>
                public static DS.OID OID = Converters.OID.FromString("00000004166EC8E00A78499B8CC1DA99661D0F8C");

                /// <summary>
                /// тег атрибута "Close manual tasks only by document function inheritance"
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2220490763U);
            }

            /// <summary>
            /// описывает атрибут "Color highlighting of tasks" категории "JalmeZo.EDMS.Routing documents library"
            /// </summary>
            public class ColorHighlightingOfTasks
            {
                /// <summary>
                /// наименование атрибута
                /// </summary>
                public const string Name = "Color highlighting of tasks";

                /// <summary>
                /// идентификатор атрибута "Color highlighting of tasks"
                /// </summary>
                public static DS.OID OID = Converters.OID.FromString("000000045F5A9D113D4A4FBC976D09A1CAC7C548");

                /// <summary>
                /// тег атрибута "Color highlighting of tasks"
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2221146123U);
            }

            /// <summary>
            /// описывает атрибут "Highlight due date is approaching" категории "JalmeZo.EDMS.Routing documents library"
            /// </summary>
            public class ColorHighlightDueDateApproaching
            {
                /// <summary>
                /// наименование атрибута
                /// </summary>
                public const string Name = "Highlight due date is approaching";

                /// <summary>
                /// тег атрибута "Highlight due date is approaching"
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(1287585803U);
            }

            /// <summary>
            /// описывает атрибут "Highlight due date is approaching (number of days)" категории "JalmeZo.EDMS.Routing documents library"
            /// </summary>
            public class ColorHighlightDueDateApproaching_NumberOfDays
            {
                /// <summary>
                /// наименование атрибута
                /// </summary>
                public const string Name = "Highlight due date is approaching (number of days)";

                /// <summary>
                /// Значение по умолчанию
                /// </summary>
                public const short DEFAULT_NUMBER_OF_DAYS = 7;

                /// <summary>
                /// Минимально возможное значение
                /// </summary>
                public const short DEFAULT_NUMBER_OF_DAYS_MIN = 1;

                /// <summary>
                /// Максимально возможное значение
                /// </summary>
                public const short DEFAULT_NUMBER_OF_DAYS_MAX = 365;

                /// <summary>
                /// тег атрибута "Highlight due date is approaching (number of days)"
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(1285619714U);
            }


            /// <summary>
            /// описывает атрибут "Deactivation of cleaning up expired finished selection colors dates" категории "JalmeZo.EDMS.Routing documents library"
            /// </summary>
            public class ColorHighlightDeactivationCleanupDate
            {

                /// <summary>
                ///  тег атрибута "Deactivation of cleaning up expired finished selection colors dates "
                /// </summary>
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(1286733888U);
            }
        }
    }
}
