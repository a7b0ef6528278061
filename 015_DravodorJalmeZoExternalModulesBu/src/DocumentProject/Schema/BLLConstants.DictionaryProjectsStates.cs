/*
 * Identifiers for the document-project state dictionary: its category, the object that holds the
 * state records, and the OIDs of ten project states from New through RegistrationDenied. Each
 * value is parsed from a fixed string once, when its nested class is first touched.
 */
using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema
{
    public class DictionaryProjectsStates
    {
        #region Nested Types

        public static class Category
        {
            #region Constants and Fields

            /// <summary>
            /// The category OID identifies the dictionary's type, not the stored dictionary object.
            /// </summary>
            public static readonly DS.OID OID = Converters.OID.FromString("00000004F8875BA0CB354DFEB57B956EEAA9E2FD");

            /// <summary>
            /// Unlike the const names in the sibling schema classes, this Name is static readonly,
            /// so it is read at run time and not copied into callers.
            /// </summary>
            public static readonly string Name = "JalmeZo.Business logic.Document project.Dictionary state project";

            #endregion
        }

        /// <summary>
        /// Определяет электронные записи, хранящие статусы проекта документа. 
        /// Должны быть получены через метод IObjectDataManager.GetObjectIDsFromDictionary
        /// от объекта Objects.Dictionary
        /// </summary>
        public static class States
        {
            #region Constants and Fields

            /// <summary>
            /// Unlike the readonly fields in this file, the state OIDs are plain static fields.
            /// Each holds one fixed OID parsed on first use of States.
            /// </summary>
            public static DS.OID New = Converters.OID.FromString("00000000590BAD5992E84402912048A217073FD7");

            public static DS.OID Registered = Converters.OID.FromString("000000004FDAB5400C10435BB9CCF15E303BD6A6");

            public static DS.OID OnRegistration = Converters.OID.FromString("00000004281D42E720054982B57B63341CE48F88");

            public static DS.OID Signed = Converters.OID.FromString("000000009E22642CF5A64864B10407B4DEBBDCCD");

            public static DS.OID OnSignature = Converters.OID.FromString("00000000679FEF7372AA4C168F538C479E8E495A");

            public static DS.OID NotSigned = Converters.OID.FromString("00000000A74066F99AC3411A8644215B947AC32A");

            public static DS.OID Approved = Converters.OID.FromString("00000000CED79B2698164475ABDCC397658E5BB3");

            public static DS.OID OnApproval = Converters.OID.FromString("0000000004AA68DE315A4CC9AE01592ABCF41B66");

            public static DS.OID NotApproved = Converters.OID.FromString("00000000A3E401FB4EAA48E588075D7CB6B9FCC8");

            public static DS.OID RegistrationDenied = Converters.OID.FromString("00000000E7CE36F006FA4A1DB656232B1C786957");

            #endregion
        }

        /// <summary>
        /// Separate from Category.OID: this identifies the stored object, while the category OID
        /// identifies its type.
        /// </summary>
        public static class Objects
        {
            #region Constants and Fields

            /// <summary>
            /// Определяет объект, для хранения электронных записей, 
            /// хранящих статусы проекта документа.
            /// </summary>
            public static readonly DS.OID OID = Converters.OID.FromString("00000000E4C87A43C110483BA1D63B7A9CD6E7D9");

            #endregion
        }

        #endregion
    }
}
