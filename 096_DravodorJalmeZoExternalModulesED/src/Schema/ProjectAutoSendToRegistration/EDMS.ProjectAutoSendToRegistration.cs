using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.ProjectAutoSendToRegistration
{
    /// <summary>
    /// Dictionary that drives automatic sending of document projects to registration in
    /// departments.
    /// </summary>
    public static class Dictionary
    {
        /// <summary>
        /// The stored dictionary object. Its category is given separately below.
        /// </summary>
        public static readonly DS.OID ObjectID = OID.FromString("00000000DF577AD70C1F496583A4EF4447C478DC");

        /// <summary>
        /// Name and ID must name the same category.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// 
            /// Name: JalmeZo.Business logic.Document project.Registration in department dictionary
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Document project.Registration in department dictionary";

            /// <summary>
            /// 
            /// Name: JalmeZo.Business logic.Document project.Registration in department dictionary
            /// </summary>
            public static readonly DS.OID ID = OID.FromString("0000000466D7A0875D4541D28A5293E8EAE46CC2");
        }

        /// <summary>
        /// Attributes of the dictionary object.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Sub-object records of the dictionary. AssistantsSystem.Records uses the same tag and
            /// name.
            /// </summary>
            public static class Records
            {
                /// <summary>
                /// 
                /// Sub objects
                /// Name Documents
                /// </summary>
                public const string Name = "Documents";

                /// <summary>
                /// 
                /// Sub objects
                /// Name Documents
                /// Description 
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x360F1F00);
            }
        }
    }
}
