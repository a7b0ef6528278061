/*
 * Holds schema constants for a route point: its category, given both as a name string and as an
 * OID, and one attribute, Sign point, given as a name and a property tag. The names are const, so
 * their text is compiled into calling code and callers must be rebuilt if it changes. The OID and
 * tag are static readonly, built by the application-server converters when each nested class is
 * first used.
 */
using System;
using System.Windows.Forms;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.DigitalSignature
{
    public class RoutePoint
    {
        public class Category
        {
            /// <summary>
            /// Категория "Точка маршрута"
            /// </summary>
            public const String Name = "JalmeZo.EDMS.DigitalSignature.Route point";

            /// <summary>
            /// Категория "Точка маршрута"
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C476D286B34546569EE47D36A101C607");
        }
        
        public class Attributes
        {
            public static class SignPoint
            {
                /// <summary>
                /// Атрибут "Точка подписания"
                /// </summary>
                public const String Name = "Sign point";
                
                /// <summary>
                /// Атрибут "Точка подписания"
                /// </summary>
                public static readonly DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(1682571275);
            }
        }
    }
}
