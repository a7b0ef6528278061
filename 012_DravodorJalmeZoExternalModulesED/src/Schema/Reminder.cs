/*
 * Gathers the fixed identifiers used to address reminders in the application server's store: the
 * reminder category, the attributes a reminder carries, the category and Reminders attribute of
 * the reminder document, and the folder category. Each nested static class pairs a string name
 * with an OID parsed from a hex string and, for attributes, a property tag built from a 32-bit
 * number. No mutable state is kept, since each value is set once by its class's static initializer
 * on first access.
 */
using System;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schema
{
    /// <summary>
    /// Объекты, атрибуты и категории напоминания.
    /// </summary>
    public static class Reminder
    {
        /// <summary>
        /// Категория напоминания.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// As a const, this string is copied into referencing assemblies at compile time, so
            /// changing it needs those callers rebuilt; the OID below is read at run time instead.
            /// </summary>
            public const string Name = "JalmeZo.EDMS.Reminder";
            /// <summary>
            /// Parsed once, when this class is first touched; if FromString throws, the error
            /// surfaces as a TypeInitializationException on that access and the class stays
            /// unusable afterwards.
            /// </summary>
            public static readonly OID OID = ApplicationServer.Converters.OID.FromString("000000040765F1808E494A639F8451D973564A3C");
        }

        /// <summary>
        /// Атрибуты напоминания.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Each attribute class below has the same shape of a Name, an OID and a Tag, and all
            /// three must describe the same attribute, so they are edited together.
            /// </summary>
            public static class LinkedDocument
            {
                public const string Name = "Linked document";
                public static readonly OID OID = ApplicationServer.Converters.OID.FromString("000000043C8B8F56E466435B847B6F48604AD9E9");
                public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(2178420480);
            }

            public static class EDMS_FIELD_DOCUMENT_CONTENT
            {
                public const string Name = "EDMS_FIELD_DOCUMENT_CONTENT";
                public static readonly OID OID = ApplicationServer.Converters.OID.FromString("00000004B993DD52A9CC47CF9B5AE7A91D0B602D");
                public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(2154102814);
            }

            public static class Recipients
            {
                public const string Name = "Recipients";
                public static readonly OID OID = ApplicationServer.Converters.OID.FromString("00000004B54A1631BB9E48199A3263D7D2E7FBC2");
                public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(1745428224);
            }

            public static class EDMS_FIELD_DOC_TYPE
            {
                public const string Name = "EDMS_FIELD_DOC_TYPE";
                public static readonly OID OID = ApplicationServer.Converters.OID.FromString("000000040B0A1443BD9E4859981E48ABEC0F74B0");
                public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(1353453312);
            }

            public static class EDMS_FIELD_SEND_TO_AUTOR
            {
                public const string Name = "Send to author";
                public static readonly OID OID = ApplicationServer.Converters.OID.FromString("0000000434C9CCACE6164962836CBA66EC369CAA");
                public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(2157969419);
            }

            /// <summary>
            /// Lookups through Name use the string EDMS_FIELD_WORKER, not the class name Author.
            /// </summary>
            public static class Author
            {
                public const string Name = "EDMS_FIELD_WORKER";
                public static readonly OID OID = ApplicationServer.Converters.OID.FromString("000000049F02DD8FCD9C4F03A1476E00CD04266E");
                public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(1351028480);
            }

            public static class DueDate
            {
                public const string Name = "Due date";
                public static readonly OID OID = ApplicationServer.Converters.OID.FromString("000000043400DC773B1348EBA2FE14D9E0F18C4B");
                public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(1792475139);
            }
        }

        /// <summary>
        /// Документ напоминания.
        /// </summary>
        public static class Document
        {
            public static class Category
            {
                public static readonly OID OID = ApplicationServer.Converters.OID.FromString("00000004F981B581450543E58EAEF9DE8E783326");
                /// <summary>
                /// Unlike Reminder.Category.Name, this is static readonly rather than const, so it
                /// is read at run time and callers see a change without recompiling.
                /// </summary>
                public static readonly string UniqueName = "JalmeZo.EDMS.Reminder.Document";
            }

            public static class Attribute
            {
                public static class Reminders
                {
                    public const string Name = "Reminders";
                    public static readonly OID OID = ApplicationServer.Converters.OID.FromString("0000000448A5FC3FA8164BFC80EAF6ADEE2DFC65");
                    public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(2217156352);
                }
            }
        }

        /// <summary>
        /// Типы папок.
        /// </summary>
        public static class Folder
        {
            public static class Category
            {
                public static readonly OID OID = ApplicationServer.Converters.OID.FromString("00000004F6074F7369144614A7D70658788DB01A");
                public static readonly string UniqueName = "JalmeZo.EDMS.Reminder.Folder";
            }
        }
    }
}
