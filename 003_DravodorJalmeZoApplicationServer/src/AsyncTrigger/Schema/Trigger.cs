/*
 * Schema constants for the asynchronous trigger category and its attributes, grouped in nested
 * classes. Each attribute pairs a unique name with an OID parsed from a string and a property tag
 * built from a 32-bit value. Callers refer to the nested classes directly.
 */
using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTagHelper = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema
{
    public class Trigger
    {
        #region Internal classes
        /// <summary>
        /// Identifies the trigger category by unique name and by OID.
        /// </summary>
        public class Category
        {
            /// <summary>
            /// Being const, the value is copied into calling assemblies at compile time, so they
            /// must be rebuilt if it changes.
            /// </summary>
            public const string UniqueName = "JalmeZo.System.AsyncTriggers.Trigger";

            /// <summary>
            /// Static readonly, so it is parsed when Category is first touched; a bad string makes
            /// that class's initializer throw.
            /// </summary>
            public readonly static DS.OID OID = OIDHelper.FromString("0000000449B345EBFF1141F1AA9D2FD1A04D1C18");
        }

        /// <summary>
        /// Each nested class pairs an attribute's unique name with its OID and with a property tag
        /// that FromInt32 builds from a signed 32-bit value.
        /// </summary>
        public class Attributes
        {
            public class EventsSource
            {
                public const string UniqueName = "Events source";

                public readonly static DS.OID OID = OIDHelper.FromString("00000004788C08A043A34B4BA1729B7ACB9D68E5");

                /// <summary>
                /// Each nested class has its own static initializer, so a bad value in one class
                /// does not affect the others.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = PropertyTagHelper.FromInt32(1343627008);
            }

            public class ProcessedObjectsCategories
            {
                public const string UniqueName = "Processed objects categories";

                public readonly static DS.OID OID = OIDHelper.FromString("000000042F5395F119D74DB992BD9020E6DAECAD");

                /// <summary>
                /// Tags are given in decimal here, unlike the hexadecimal strings used by other
                /// schema classes.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = PropertyTagHelper.FromInt32(1343692544);
            }

            public class Priority
            {
                public const string UniqueName = "Priority";

                public readonly static DS.OID OID = OIDHelper.FromString("00000004CCF37537EB0040F1A973E9813F4E2B7C");

                public readonly static DS.TPropertyTag Tag = PropertyTagHelper.FromInt32(1343815683);
            }

            public class TurnedOn
            {
                public const string UniqueName = "Turned on";

                public readonly static DS.OID OID = OIDHelper.FromString("000000044874F157C5444810A46E4E826904DA48");

                public readonly static DS.TPropertyTag Tag = PropertyTagHelper.FromInt32(1343750155);
            }

            public class ProcessedEventsTypes
            {
                public const string UniqueName = "Processed events types";

                public readonly static DS.OID OID = OIDHelper.FromString("00000004B374838D87B94A59FA69EFBEBA54BF0F");

                public readonly static DS.TPropertyTag Tag = PropertyTagHelper.FromInt32(1343885342);
            }

            public class References
            {
                public const string UniqueName = "References";

                public readonly static DS.OID OID = OIDHelper.FromString("000000041AD204531D8C4B1791E575A809C17982");

                public readonly static DS.TPropertyTag Tag = PropertyTagHelper.FromInt32(1343950878);
            }

            public class Debug
            {
                public const string UniqueName = "Debug";

                public readonly static DS.OID OID = OIDHelper.FromString("00000004FB3FB1FB50B8404CBF9D71EE6A1D6853");

                public readonly static DS.TPropertyTag Tag = PropertyTagHelper.FromInt32(1344012299);
            }

            public class ConvertationsScripts
            {
                public const string UniqueName = "Attached files";

                public readonly static DS.OID OID = OIDHelper.FromString("000000044874F157C5444810A46E4E826904DA48");

                public readonly static DS.TPropertyTag Tag = PropertyTagHelper.FromInt32(236134144);
            }

        }
        #endregion
    }
}
