using PropertyTagHelper = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema
{
    /// <summary>
    /// Property tags of user, group and session objects; each pairs an Id with a type, set in the
    /// static constructor.
    /// </summary>
    public static class PropertyTags
    {
        public readonly static TPropertyTag UserContainer;

        public readonly static TPropertyTag LastLoginTime;

        /// <summary>
        /// Доп. точка входа для пользователя, которая помечается только при завершении работы с СЭД (поэтому аваризные выходы не подсчитываются).
        /// </summary>
        public readonly static TPropertyTag UserAuxilaryPoint;

        /// <summary>
        /// Закрытая точка входа, хранящаяся на сервере для каждого пользователя.
        /// Используется для хранения на сервере истории и состояния работы с отчетами Stimulsoft. Право записи имеет ТОЛЬКО сервер.
        /// </summary>
        public readonly static TPropertyTag UserPrivateEntryPoint;

        /// <summary>
        /// Точка входа для пользователя
        /// TPT.Type = PT_OBJECT
        /// </summary>
        public readonly static TPropertyTag UserEntryPoint;

        /// <summary>
        /// "Корзина" пользователя, в которую попадают удаленные объекты.
        /// TPT.Type = PT_OBJECT
        /// </summary>
        public readonly static TPropertyTag Wastebasket;

        /// <summary>
        /// Имя(логин) пользователя
        /// TPT.Type = PT_UNICODE
        /// </summary>
        public readonly static TPropertyTag UserLogin;

        /// <summary>
        /// Фотография пользователя
        /// TPT.Type = PT_BINARY
        /// </summary>
        public readonly static TPropertyTag UserPhoto;

        /// <summary>
        /// Пароль пользователя
        /// TPT.Type = PT_UNICODE
        /// </summary>
        public readonly static TPropertyTag UserPassword;

        /// <summary>
        /// SHA1 от пароля пользователя
        /// </summary>
        public readonly static TPropertyTag UserPasswordBinary;

        /// <summary>
        /// Опции учетной записи
        /// TPT.Type = PT_LONG
        /// </summary>
        public readonly static TPropertyTag AccountOptions;

        /// <summary>
        /// Дата и время истечения срока действия учетной записи
        /// TPT.Type = PT_SYSTIME
        /// </summary>
        public readonly static TPropertyTag AccountExpirationDate;

        /// <summary>
        /// Контейнер объектов-групп
        /// </summary>
        public readonly static TPropertyTag GroupContainer;

        /// <summary>
        /// Множество запрещенных на чтение объектов
        /// TPT.Type = PT_MV_CLSID
        /// </summary>
        public readonly static TPropertyTag ExpicitDenyToReadObjects;

        /// <summary>
        /// Множество разрешенных на чтение объектов
        /// TPT.Type = PT_MV_CLSID
        /// </summary>
        public readonly static TPropertyTag ExpicitAllowToReadObjects;

        /// <summary>
        /// Строковый идентификатор сервера (приложения в целом)
        /// </summary>
        public readonly static TPropertyTag ServerUID;

        /// <summary>
        /// Контейнер с сертификатами у объектов-пользователей.
        /// </summary>
        public readonly static TPropertyTag CertificatesContainer;

        /// <summary>
        /// Точки входа для публичных папок.
        /// </summary>
        public readonly static TPropertyTag PublicFoldersEntryPoints;

        /// <summary>
        /// Точка входа для общих папок.
        /// </summary>
        public readonly static TPropertyTag SharedFolder;

        /// <summary>
        /// Точка входя для проверки авторизации.
        /// </summary>
        public readonly static TPropertyTag LoginTime;

        /// <summary>
        /// Значащие свойства RSA ключа.
        /// </summary>
        public readonly static TPropertyTag RSAKey;
        /// <summary>
        /// Set from a packed hex value, not from an Id and type.
        /// </summary>
        public readonly static TPropertyTag UserSessions;

        /// <summary>
        /// Set from a packed hex value, not from an Id and type.
        /// </summary>
        public readonly static TPropertyTag UserSettings;

        /// <summary>
        /// Значащие свойства сессии пользователя
        /// </summary>
        public static class UserSession
        {
            /// <summary>
            /// OID пользователя для которого создана сессия
            /// </summary>
            public readonly static TPropertyTag UserOID;

            /// <summary>
            /// Строковый идентификатор сессии
            /// </summary>
            public readonly static TPropertyTag USID;

            /// <summary>
            /// Источник сессии
            /// </summary>
            public readonly static TPropertyTag Origin;
            /// <summary>
            /// Session creation time, stored as PT_SYSTIME.
            /// </summary>
            public readonly static TPropertyTag CreationTime;
            /// <summary>
            /// Session last access time, stored as PT_SYSTIME.
            /// </summary>
            public readonly static TPropertyTag LastAccessTime;

            /// <summary>
            /// Объекты сессий создаются с некоторым сроком жизни и ее можно продлить 
            /// </summary>
            public readonly static TPropertyTag ExpirationTime;
            /// <summary>
            /// Делается заметка о том что сессия все еще активна пользователь работает с системой
            /// </summary>
            public readonly static TPropertyTag Active;

            /// <summary>
            /// Session Ids run from -32768 up through -32762 in a row; a new tag should take the
            /// next free Id to avoid a clash.
            /// </summary>
            static UserSession()
            {
                UserOID.Id = -32768;
                UserOID.Type = DS.ptOID.ConstVal;

                USID.Id = -32767;
                USID.Type = DS.ptString8.ConstVal;

                Origin.Id = -32766;
                Origin.Type = DS.ptString8.ConstVal;

                CreationTime.Id = -32765;
                CreationTime.Type = DS.ptTime.ConstVal;

                LastAccessTime.Id = -32764;
                LastAccessTime.Type = DS.ptTime.ConstVal;

                ExpirationTime.Id = -32763;
                ExpirationTime.Type = DS.ptTime.ConstVal;

                Active.Id = -32762;
                Active.Type = DS.ptBoolean.ConstVal;
            }
        }

        /// <summary>
        /// Packed hex tags come first, then tags built from an Id and a type; all must be set
        /// before first use of the class.
        /// </summary>
        static PropertyTags()
        {

            // Each hex value packs an Id and a type into one number.
            UserPasswordBinary = PropertyTagHelper.FromString("0xF0150102");
            CertificatesContainer = PropertyTagHelper.FromString("0x56001F00");
            PublicFoldersEntryPoints = PropertyTagHelper.FromString("0x84951F00");
            SharedFolder = PropertyTagHelper.FromString("0x84960F00");
            LoginTime = PropertyTagHelper.FromString("0x840B0040");
            RSAKey = PropertyTagHelper.FromString("0x88880102");
            UserSessions = PropertyTagHelper.FromString("0x80591F00");
            UserSettings = PropertyTagHelper.FromString("0x66990102");

            // Negative Ids are stored as is, as signed values.
            LastLoginTime.Id = -4071;
            LastLoginTime.Type = DS.ptTime.ConstVal;

            UserAuxilaryPoint.Id = -4041;
            UserAuxilaryPoint.Type = DS.ptOID.ConstVal;

            UserPrivateEntryPoint.Id = 13792;
            UserPrivateEntryPoint.Type = DS.ptOID.ConstVal;

            UserEntryPoint.Id = 26172;
            UserEntryPoint.Type = DS.ptOID.ConstVal;

            ExpicitAllowToReadObjects.Id = -4069;
            // PT_MV_ANY combined with PT_CLSID marks a multi-valued list of OIDs.
            ExpicitAllowToReadObjects.Type = (short)(DS.ptOID.ConstVal | DS.ptfMultiValue.ConstVal);

            ExpicitDenyToReadObjects.Id = -4068;
            ExpicitDenyToReadObjects.Type = (short)(DS.ptOID.ConstVal | DS.ptfMultiValue.ConstVal);

            // These three were typed with the other version's TPropertyType.PT_UNICODE, which is the 8-bit
            // string type (30) here: the server reads them with GetstrVal and checks the server UID's type for 30.
            UserLogin.Id = -4044;
            UserLogin.Type = DS.ptString8.ConstVal;

            UserPhoto.Id = -3946;
            UserPhoto.Type = DS.ptBinary.ConstVal;

            UserPassword.Id = -4075;
            UserPassword.Type = DS.ptString8.ConstVal;

            AccountOptions.Id = -4074;
            AccountOptions.Type = DS.ptLong.ConstVal;

            AccountExpirationDate.Id = -4073;
            AccountExpirationDate.Type = DS.ptTime.ConstVal;

            GroupContainer.Id = 13838;
            // Group and user containers hold several OIDs and use the adjacent Ids 13838 and
            // 13839.
            GroupContainer.Type = (short) (DS.ptOID.ConstVal | DS.ptfMultiValue.ConstVal);

            UserContainer.Id = 13839;
            UserContainer.Type = (short)(DS.ptOID.ConstVal | DS.ptfMultiValue.ConstVal);

            // Id 2 is a very low Id; check for clashes before reusing it.
            ServerUID.Id = 2;
            ServerUID.Type = DS.ptString8.ConstVal;
        }

    }

}
