/*
 * Holds fixed identifiers for EDMS schema objects. Each nested static class groups one category,
 * attribute or dictionary entry and exposes up to three values: its display name as a string
 * constant, its object identifier parsed by OID.FromString, and, for attributes, a property tag
 * built by PropertyTag.FromUInt32. Callers reach a value by its nesting path, for example
 * Reminder.Attributes.Recipients.Tag, so the nesting is the lookup key and renaming a nested class
 * changes every caller. There are no methods and no shared logic, and each static field is set
 * before its enclosing class is first used. Some tag values appear under more than one path, so
 * the same attribute can be reached from different categories.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
    /// <summary>
    /// Groups outcome, document-type and task identifiers that are bare OIDs with no name string or
    /// tag, unlike the category classes further down.
    /// </summary>
    public static class Documents
    {
        /// <summary>
        /// Each field parses its hex string when AgreementResult is first used. If any string
        /// failed to parse, that first use would throw a TypeInitializationException, and none of
        /// the four values would be available.
        /// </summary>
        public static class AgreementResult
        {
            public static readonly DS.OID Agree = OID.FromString("00000000F6B3B7F57CD3413E96B3BFDD34720D73");
            public static readonly DS.OID Disagree = OID.FromString("000000005E5DE5C4DEF5498EA2D4FD26CE1B24E0");
            public static readonly DS.OID AgreementCanceled = OID.FromString("000000009CB46EA782DC47AE8D97781EAE52C75D");
            public static readonly DS.OID SignRejected = OID.FromString("000000005E82F7FF4D19406BB8312DCA248AB2E5");
        }

        public static class DocumentTypes
        {
            /// <summary>
            /// Distinct from Task.TaskType.Resolution and from Schema.Resolution.Category.OID: the
            /// three Resolution identifiers carry different hex strings, so the nesting path
            /// decides which one a caller gets.
            /// </summary>
            public static readonly DS.OID Resolution = OID.FromString("00000000BB729FBB3122482C85BB596F19528341");
        }

        public static class Task
        {
            public static DS.OID TaskMarkDictionary = OID.FromString("000000008C2DEE3086894BF2A33CE2363F46E3A8");
            public static DS.OID TaskArchiveFolder = OID.FromString("0000000067148F054C984A0CB51D11AF9347F97B");
            /// <summary>
            /// Nine separate task-type OIDs. Execution and ExecutionAutoClose are different values,
            /// so a check meant to cover both kinds of execution task has to test both fields.
            /// </summary>
            public static class TaskType
            {
                public static DS.OID Execution = OID.FromString("00000000AC67BB4551554B9B9B57A6CA69152598");
                public static DS.OID ExecutionAutoClose = OID.FromString("00000000661242037D7A47A09D154197CC8A013B");
                public static DS.OID Examination = OID.FromString("0000000070F82D1D91B244708E12B7C31FDC78DA");
                public static DS.OID Signing = OID.FromString("00000000B3631CB6D9A84DCBA73C3A6C82BC8B86");
                public static DS.OID Registration = OID.FromString("0000000047296A1B9628433C8B81D74EFC5B5E74");
                public static DS.OID Resolution = OID.FromString("000000006C0AD96E946A483597AB5EC0126697C1");
                public static DS.OID Approval = OID.FromString("000000009C62531B48C240DAAC3C8B778D927403");
                public static DS.OID Notification = OID.FromString("00000000FC05CD1AEEC24396B348250C1D1072E0");
                public static DS.OID Vise = OID.FromString("0000000068583803D0E94B1D9EAD09AD7EBED2A2");
            }
        }
    }

    /// <summary>
    /// The category pairs a dotted name with an OID. The name is a compile-time constant, usable in
    /// switch labels and attribute arguments, while the OID exists only at run time.
    /// </summary>
    public static class BaseAbstractDocument
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Document.Base document abstract";
            public static readonly DS.OID ID = OID.FromString("000000047B76AE0299484281B7C00C0CFD35D1E1");
        }
    }

    public static class CorrespondentsDictionary
    {
        public static class Objects
        {
            /// <summary>
            /// Objects.ID and Category.ID hold different hex strings, so a caller must pick the
            /// path that matches the object it wants.
            /// </summary>
            public static readonly DS.OID ID = OID.FromString("000000001BF41792DCE04348A5A4367D8BABD435");
        }

        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Korrespondent dictionary";
            public static readonly DS.OID ID = OID.FromString("000000049D76C6DA83B046F5B621DE5BF554F697");
        }
    }

    public static class ObjectWithLinkedDocuments
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Object with linked documents";
            public static readonly DS.OID ID = OID.FromString("00000004C14188368F5E42D2AC4AEE25CE62B98F");
        }

        public static class Attributes
        {
            public static class LinkedDocuments
            {
                public const string Name = "EDMS_FIELD_LINKED_DOCUMENTS";
                /// <summary>
                /// Only a name and a tag are declared here, with no attribute OID, so this
                /// attribute is addressed by its tag alone.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1353391872u);
            }
        }
    }

    public static class Reminder
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Reminder";
            /// <summary>
            /// Written fully qualified because, inside this class, the simple name OID resolves to
            /// the field being declared rather than to the converter type that provides FromString.
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040765F1808E494A639F8451D973564A3C");
        }

        public static class Attributes
        {
            public static class LinkedDocument
            {
                public const string Name = "Linked document";
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043C8B8F56E466435B847B6F48604AD9E9");
                /// <summary>
                /// This is not the same tag as
                /// ObjectWithLinkedDocuments.Attributes.LinkedDocuments.Tag, even though both names
                /// refer to linked documents, so the two cannot be swapped.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2178420480u);
            }

            public static class EDMS_FIELD_DOCUMENT_CONTENT
            {
                public const string Name = "EDMS_FIELD_DOCUMENT_CONTENT";
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B993DD52A9CC47CF9B5AE7A91D0B602D");
                /// <summary>
                /// The value 2154102814u is repeated in
                /// Resolution.Attributes.EDMS_FIELD_DOCUMENT_CONTENT and in the SEV
                /// NPADocument.Attributes.Content, so all three paths address one attribute.
                /// Changing one number without the others would split them.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2154102814u);
            }

            public static class Recipients
            {
                public const string Name = "Recipients";
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B54A1631BB9E48199A3263D7D2E7FBC2");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1745428224u);
            }

            public static class EDMS_FIELD_DOC_TYPE
            {
                public const string Name = "EDMS_FIELD_DOC_TYPE";
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040B0A1443BD9E4859981E48ABEC0F74B0");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1353453312u);
            }

            public static class EDMS_FIELD_SEND_TO_AUTOR
            {
                /// <summary>
                /// The Name string is "Send to author", not the class name, so any lookup by name
                /// must use the string.
                /// </summary>
                public const string Name = "Send to author";
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000434C9CCACE6164962836CBA66EC369CAA");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2157969419u);
            }
        }

        public static class Document
        { 
            public static class Category
            {
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F981B581450543E58EAEF9DE8E783326");
                /// <summary>
                /// Unlike the Name constants elsewhere, this value is a static readonly string. It
                /// therefore cannot appear where a constant is required, such as a switch case
                /// label or an attribute argument.
                /// </summary>
                public static readonly string UniqueName = "JalmeZo.EDMS.Reminder.Document";
            }

            public static class Attribute
            {
                public static class Reminders
                {
                    public const string Name = "Reminders";
                    public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000448A5FC3FA8164BFC80EAF6ADEE2DFC65");
                    public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2217156352u);
                }
            }
        }

        /// <summary>
        /// Holds only a nested category; StatementOnControl declares no members of its own.
        /// </summary>
        public class StatementOnControl
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Reminder.Statement on control";
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D5B9B8EA597C4E09BE0CD983960CD5A7");
            }
        }
    }

    public static class Resolution
    {
        public class Category
        {
            /// <summary>
            /// This Name begins with a different dotted prefix from the other categories in this
            /// file. Code that selects categories by the "JalmeZo." prefix would not match it.
            /// </summary>
            public const string Name = "Dravodor.Document.SB.Resolution";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004779AB636B76A45C481635B3F4111891E");
        }

        public class Attributes
        {
            public class EDMS_FIELD_DOCUMENT_CONTENT
            {
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2154102814u);
            }

            public class EDMS_FIELD_DATE_CREATION
            {
                /// <summary>
                /// These three attributes carry only tags. The value 1352859712u is also used by
                /// the SEV NPADocument.Attributes.StateRegDate tag, so both paths reach the same
                /// attribute.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(1352859712u);
            }

            public class EDMS_FIELD_WORKER
            {
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(1351028480u);
            }
        }

        public static class Licensing
        {
            /// <summary>
            /// Because LicenseKey is a const, reading it does not run the static initializers of
            /// Resolution's nested classes, and so does not parse any OID.
            /// </summary>
            public const string LicenseKey = "EDMS_Resolutions";
        }
    }

    public static class ResolutionDocument
    {
        public class Category
        {
            public const string Name = "JalmeZo.EDMS.Object with resolutions";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043632E143B96C482190F6A71B0B006DE2");
        }

        public class Attributes
        {
            public class Resolutions
            {
                /// <summary>
                /// This Name is the field code itself rather than a readable caption, so it must
                /// match the stored field code exactly.
                /// </summary>
                public const string Name = "EDMS_RESOLUTION";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(1378098944u);
            }
        }
    }
}

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.WorkTask
{
    /// <summary>
    /// Declared in its own child namespace, so callers need a using directive for Schema.WorkTask
    /// or a qualified name to reach this Folder.
    /// </summary>
    public static class Folder
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.WorkTask.Folder";
            public static readonly DS.OID ID = OID.FromString("00000004935A69D0F9D949F499EC607121FAA2B0");
        }
    }
}

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.ToNumber
{
    public static class DepartmentSettings
    {
        public static class Category
        {
            /// <summary>
            /// The class is named DepartmentSettings, but the Name reads "Search settings", so a
            /// lookup by name must use the string rather than the class name.
            /// </summary>
            public const string Name = "JalmeZo.EDMS.ToNumber.Search settings";
            public static readonly DS.OID ID = OID.FromString("000000041C51F53CE196401EBEED6F2849BB1AB3");
        }

        public static class Attributes
        {
            public static class DepartmentToSearchForRelatedDocuments
            {
                public const string Name = "Department in which to search for related documents";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1910443776u);
            }
        }
    }
}
