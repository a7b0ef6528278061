/*
 * Names a department category and its one attribute, an inbox folder, as constants: the category
 * name and OID identify the category, and the attribute pairs its name with a numeric property
 * tag.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    public class Department
    {
        public static class Category
        {
            /// <summary>
            /// Имя категории.
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Department.Vchasno";

            /// <summary>
            /// Идентификатор категории.
            /// </summary>
            public static DS.OID ID = OID.FromString("00000004C9D78013947D43B5981651E285E50643");
        }

        /// <summary>
        /// Each attribute gets its own nested static class holding name and tag, so callers write
        /// Department.Attributes.VchasnoInboxFolder.Tag.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// VchasnoInboxFolder
            /// </summary>
            public static class VchasnoInboxFolder
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "VchasnoInboxFolder";

                /// <summary>
                /// VchasnoInboxFolder
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2364542720);
            }
        }
    }
}
