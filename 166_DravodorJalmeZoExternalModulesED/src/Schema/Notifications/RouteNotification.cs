using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications
{
    /// <summary>
    /// Класс схемы "JalmeZo.EDMS.Routes.Notification" 
    /// </summary>
    public static class RouteNotification
    {
        /// <summary>
        /// Класс схемы категории "JalmeZo.EDMS.Routes.Notification"
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Уникальное имя категории документа 
            /// </summary>
            public const string Name = "JalmeZo.EDMS.Routes.Notification";

            /// <summary>
            /// Уникальный идентификатор категории документа
            /// </summary>
            public static readonly DS.OID ID = Converters.OID.FromString("00000004638E3BF1CB46480E8662F49806BBCD4B");
        }

        /// <summary>
        /// Класс схемы атрибутов категории "JalmeZo.EDMS.Routes.Notification"
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Класс атрибута "JalmeZo.EDMS.Routes.Notification.Route closed notification"
            /// </summary>
            public static class RouteClosedNotification
            {
                /// <summary>
                /// Имя атрибута "JalmeZo.EDMS.Routes.Notification.Route closed notification"
                /// </summary>
                public const string Name = "Route closed notification";

                /// <summary>
                /// Уникальный тэг атрибута "JalmeZo.EDMS.Routes.Notification.Route closed notification"
                /// </summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x8430000B);
            }
        }
    }
}
