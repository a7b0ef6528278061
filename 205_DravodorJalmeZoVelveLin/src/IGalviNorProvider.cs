namespace Dravodor.JalmeZo.VelveLin
{
    /// <summary>
    /// Address type names used to tell the two address kinds apart.
    /// </summary>
    public static class AddressTypesNames
    {
        public const string AddressTypesGalviNor = "FMAIL";
        public const string AddressTypesSMTP = "SMTP";
    }

    /// <summary>
    /// Account-management operations for addresses, boxes and route levels of this transport.
    /// </summary>
    public interface IAccountManager2
    {
        /// <summary>
        /// Изменение префикса адресов всем аккаунтам InfoStore и публичным папкам
        /// </summary>
        /// <param name="oldPrefix">The old prefix.</param>
        /// <param name="newPrefix">The new prefix.</param>
        /// <param name="objectOIDs">Объекты</param>
        void ChangeAddressPrefix(string oldPrefix, string newPrefix, params DS.OID[] objectOIDs);

        /// <summary>
        /// Usings the box.
        /// </summary>
        /// <param name="objectOID">InfoStore, Department, SecurityGroup.</param>
        /// <param name="boxName">Name of the box.</param>
        /// <param name="address">Адрес.</param>
        /// <param name="createBox">If set to <c>true</c> [create box].</param>
        DS.OID UseBox(DS.OID objectOID, string boxName, string address, bool createBox);

        /// <summary>
        /// Для наименования ящика и сформированного email создает ассоциацию с префиксом и ящиком
        /// </summary>
        /// <param name="objectOID">Сами infostore</param>
        /// <param name="boxName">Наименование ящика</param>
        /// <param name="galviNorAddress">GalviNor-Префикс адреса без наименования ящика</param>
        /// <param name="emailAddress">Наименование с сформирвоанным email</param>
        void UseBoxEmailAddress(DS.OID objectOID, string boxName, string galviNorAddress, string emailAddress);

        /// <summary>
        /// Смена адреса InfoStore\SecurityGroup, с учетом SMTP\Dravodor Mail типов адресов.
        /// Брандмауэр SMTP (исходящие сообщения) меняется соответствующе.
        /// </summary>
        void RenameEmailAddress(DS.OID objectOID, string boxName, string oldEMailAddress, string newEmailAddress);

        /// <summary>
        /// Generates the email address.
        /// </summary>
        /// <param name="boxName">Name of the box.</param>
        string GenerateEmailAddress(string boxName);

        string GetAddressLocationString(string address, bool createAddressLevels);

        /// <summary>
        /// Creates one route level with the given value under the parent folder, for the given
        /// object.
        /// </summary>
        DS.OID CreateRouteLevel(DS.OID objectOID, DS.OID parentFolderOID, string levelValue, GalviNor.Provider.RouteLevel routeLevel);

        /// <summary>
        /// Determines whether [is address exist] [the specified address].
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns>
        ///   <c>true</c> if [is address exist] [the specified address]; otherwise, <c>false</c>.
        /// </returns>
        bool IsAddressExist(string address);

        /// <summary>
        /// Gets the account manager.
        /// </summary>
        /// <value>The account manager.</value>
        GalviNor.Provider.IAccountManager AccountManager { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is SMTP gate active.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is SMTP gate active; otherwise, <c>false</c>.
        /// </value>
        bool IsSMTPGateActive { get;}
    }
}
