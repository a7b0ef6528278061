/*
 * Schema constants for the document-project Document category: its name and OID, and eight
 * attributes, each pairing a display name with the property tag used to read or write it on a
 * document. Most tags are parsed from hex strings, but two are built from integers. Both forms
 * yield the same TPropertyTag type, so callers need not care which one was used.
 */
using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema
{
    public class Document
    {
        #region Nested Types

        public static class Category
        {
            #region Constants and Fields

            public const string Name = "JalmeZo.Business logic.Document project.Document";

            public static readonly DS.OID OID = Converters.OID.FromString("000000041EFECBE15063447CA10158D90B605F1A");

            #endregion
        }

        public static class Attributes
        {
            #region Nested Types

            public static class ProjectRegistrationDepartment
            {
                #region Constants and Fields

                public static readonly string Name = "Project registration department";

                /// <summary>
                /// Built from a decimal integer rather than a hex string. The number must stay
                /// exactly as written, because any other value yields a different tag.
                /// </summary>
                public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(1657212672);

                #endregion
            }

            public static class DocumentProjectAuthor
            {
                #region Constants and Fields

                public static readonly string Name = "Document project author";

                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x80710F00");

                #endregion
            }

            public static class OriginalCreator
            {
                #region Constants and Fields

                /// <summary>
                /// The only const Name among these attributes. The others are static readonly and
                /// are read at run time.
                /// </summary>
                public const string Name = "Original creator";

                /// <summary>
                /// Also built from an integer, like ProjectRegistrationDepartment.
                /// </summary>
                public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(1839206144);

                #endregion
            }

            public static class ObjectToPublishIn
            {
                #region Constants and Fields

                public static readonly string Name = "Object to publish in";

                /// <summary>
                /// Идентификатор объекта, в который необходимо опубликовать документ
                /// </summary>
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x706E0F00");

                #endregion
            }

            public static class HierarchyTagToPublishIn
            {
                #region Constants and Fields

                public static readonly string Name = "Hierarchy tag to publish in";

                /// <summary>
                /// Тэг иерархии (категории), части иерархии к которой необходимо опубликовать документ
                /// </summary>
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x66C90003");

                #endregion
            }

            /// <summary>
            /// Inside Attributes this simple name refers to this nested class, not to the
            /// namespace-level PublicationByUniqueName schema class, so use the full name to reach
            /// the other one.
            /// </summary>
            public static class PublicationByUniqueName
            {
                #region Constants and Fields

                public static readonly string Name = "Publication by unique name";

                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x79690F00");

                #endregion
            }

            public static class StateProject
            {
                #region Constants and Fields

                public static readonly string Name = "Project state";

                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x84260F00");

                #endregion
            }

            public static class ReservedNumber
            {
                #region Constants and Fields

                /// <summary>
                /// Unlike the names beside it, this display name capitalizes its second word, which
                /// matters when searching for it.
                /// </summary>
                public static readonly string Name = "Reserved Number";

                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x7FEF0F00");

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
