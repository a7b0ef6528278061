/*
 * Schema identifiers for the work-statistics settings: the settings category, the settings object
 * and three attribute tags.
 */
using System;

using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema
{
    public static class Settings
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Statistics.Settings";
            public static readonly DS.OID OID = Converters.OID.FromString("0000000428585F59E3724E7383D404C4DB623FED");
        }

        /// <summary>
        /// Attributes has its own nested Object class. Inside Attributes the simple name Object
        /// means that tag holder, not this class with the settings object's OID.
        /// </summary>
        public static class Object
        {
            public static readonly DS.OID OID = Converters.OID.FromString("00000000441D88255E21401292643C502659E2E2");
        }

        public static class Attributes
        {
            public static class CheckUserActivityTimeout
            {
                /// <summary>
                /// These tags are built from integers. The Objects value exceeds int.MaxValue,
                /// which is why it goes through FromUInt32 while the other two use FromInt32.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(1191247892);
            }

            public static class Object
            {
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(1343495936);
            }

            public static class Objects
            {
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2153324288);
            }
        }
    }
}
