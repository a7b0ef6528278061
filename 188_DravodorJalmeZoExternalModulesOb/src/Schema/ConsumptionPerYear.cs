/*
 * Declares the consumption-per-year category and two attributes, month_name and month_value. Each
 * attribute is reached as Attributes.X.Name for lookup by text and as Attributes.X.Tag for the
 * numeric tag.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    public class ConsumptionPerYear
    {
        public ConsumptionPerYear()
        {
        }


        public static class Category
        {
            public const string Name = "JalmeZo.Oblero.Consumption per year";

            public static DS.OID ID = OID.FromString("00000004DC60CEB7566D4B2CB5032C2E3D9C722D");
        }

        #region Attributes

        public static class Attributes
        {
            public static class MonthName
            {
                #region Members

                public const string Name = "month_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x612e001e);

                #endregion Members
            }
            /// <summary>
            /// Its tag differs from MonthName's, and neither value is reused by any other attribute
            /// in these schema classes, so the two keys stay distinct.
            /// </summary>
            public static class MonthValue
            {
                #region Members

                public const string Name = "month_value";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x612f001e);

                #endregion Members
            }
        }
        #endregion Attributes
    }
}
