/*
 * Publishes the fixed identifiers of the EDMS library: its category, the library object OID, two
 * template category OIDs and six library attributes. Each attribute gives a display Name and a
 * property Tag, and four of the six also carry an OID.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema
{
    public class Library
    {
        #region Классы публикации

        public class Category
        {
            public const String Name = "JalmeZo.EDMS.EDMS library";
            /// <summary>
            /// Named ID rather than OID as in the other schema classes, so callers write
            /// Library.Category.ID.
            /// </summary>
            public static readonly DS.OID ID = ApplicationServer.Converters.OID.FromString("00000004AAC2B3BD045941C3B17E6717F98E51AF");

        }

        public class Objects
        {
            /// <summary>
            /// GlobalSettings in the QR codes schema sets its ObjectID to this OID, so those
            /// settings point at the library object as well.
            /// </summary>
            public static DS.OID LibraryOID = ApplicationServer.Converters.OID.FromString("00000000484F3A98A87540A2B56052A97F1A597A");
            public static DS.OID TemplateFolderCategoryOID = ApplicationServer.Converters.OID.FromString("00000004888D8D9B00DA4A46867C34CD16F8B9A2");
            public static DS.OID TemplateDictionaryCategoryOID = ApplicationServer.Converters.OID.FromString("0000000476713E5C475747F58DADC9E1A0ACB379");
        }

        public class Attributes
        {
            /// <summary>Проверка на наличие одинаковых документов от одной организации</summary>
            public class CheckSimilarDocumentsFromOneOrganization
            {
                public const String Name = "Check similar documents from one organization";
                /// <summary>
                /// This attribute gives only a Name and a Tag, so no attribute OID is available for
                /// it from this class.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x8036000B");
            }
            
            ///<summary>Не закрывать удаленное пользовательское задание</summary>
            public class DoNotCloseRemovedTask
            {
                public const String Name = "Do not close of the removed user task";
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000047AE969F2EFC44D1D83D58B6901F864C9");
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x8229000B");
            }
            
            /// <summary>Добавлять ссылки на созданный проект без регистрации</summary>
            public class AddLinkToCreatedProjectWithoutRegistration
            {
                public const String Name = "Add a link to created project without registration";
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004B515C23AC74D40509574EDFD356B4F99");
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x88E2000B");
            }

            /// <summary>Автоматическая подача подписанного проекта на регистрацию</summary>
            public class AutomaticSendSignedProjectToRegistration
            {
                public const String Name = "Automatic send signed project to registration";
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000044115B713C46D44DB9092DADC00E46FF2");
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x8810000B");
            }

            /// <summary>Подписание документа требует ЭЦП</summary>
            public static class DocumentSignRequiresDigitalSignature
            {
				public const String Name = "Document sign requires digital signature";
				/// <summary>
				/// Built by PropertyTag.FromUInt32 from a numeric literal, while the other tags in
				/// this class are parsed from hex strings by PropertyTag.FromString.
				/// </summary>
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x29A1000B);
            }
			
			/// <summary>
            /// Меняет состояние точки маршрута "На регистрации" (Блокировать на время выполнения регистрации).
            /// </summary>
            public static class BlockRoutePointForRegistration
            {
                public const String Name = "Block route point For registration";
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000459ACC8D4E0E9426D9FAB3E7496F8C08F");
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x808C000B");
            }


        }

        #endregion

    }

}
