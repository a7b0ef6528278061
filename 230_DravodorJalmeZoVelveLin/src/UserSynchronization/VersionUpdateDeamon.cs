using System;
using M = Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging;
using MC = Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts;
using CP = Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using O = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using V = Dravodor.JalmeZo.ApplicationServer.VersionControl;
using GalviNor = Dravodor.GalviNor.Provider;
using OS = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using MSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using VSchema = Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema;
using Dravodor.JalmeZo.VelveLin.UserSynchronization;
using FMS = Dravodor.JalmeZo.VelveLin.FMSchema;
using Dravodor.JalmeZo.VelveLin.Extenders;

namespace Dravodor.JalmeZo.VelveLin.UserSynchronization
{
    /// <summary>
    /// Расширение обновлятора версии,которое поддерживает обновление данных для VelveLin
    /// </summary>
    internal class VersionUpdaterEx : ApplicationServer.VersionControl.VersionUpdater
    {
        /// <summary>
        /// Создает экземпляр
        /// </summary>
        /// <param name="session">Сессия обновления(ипользуйте SessiontemUser)</param>
        /// <param name="callback">Обратный вызов, содержащий логику обновления по каждой версии</param>
        /// <param name="galviNorUpdater">Объект выполняющий синхронизацию пользователей JalmeZo и сервера GalviNor</param>
        internal VersionUpdaterEx(ApplicationServer.ISession session,
            ApplicationServer.VersionControl.IVersionUpdaterCallback callback, GalviNorUpdater galviNorUpdater)
            : base(session, callback)
        {
            GalviNorUpdater = galviNorUpdater;
        }

        /// <summary>
        /// Свойство, возвращающее синхронизатор пользователей
        /// </summary>
        internal GalviNorUpdater GalviNorUpdater
        {
            get;
            private set;
        }
    }
}

namespace Dravodor.JalmeZo.VelveLin.UserSynchronization
{
    /// <summary>
    /// Обратный вызов с логикой обновления версии обЪектов VelveLin
    /// </summary>
    class VersionUpdaterCallback : ApplicationServer.VersionControl.IVersionUpdaterCallback
    {
        private void _UpgradeTo1(ApplicationServer.VersionControl.IVersionUpdaterContext versionUpdater)
        {
            // Version 0 to 1 does a full user synchronisation with the mail server's address book.
            TraceSources.Main.Instance.TraceInformation(Resources.UpgradingAddressbook);

            // When the mail server version is unknown (null) the check is skipped and the upgrade
            // goes ahead.
            Version attribute = Dravodor.GalviNor.Provider.FPKProcessor.ProcessorStarter.GalviNorVersion;
            if (attribute != null)
            {
                Version minVersionAllowed = new Version(4, 4, 12);
                if (attribute < minVersionAllowed)
                {
                    TraceSources.Main.Instance.TraceInformation(Resources.GalviNorVersionTooLow);
                    // This exception defers the step rather than failing it, so the version stays
                    // at 0 and the step is tried again later.
                    throw new ApplicationServer.VersionControl.DefferedExecutionExeception();
                }
            }

            DS.OID[] users = versionUpdater.Session.AccessControlManager.UserManagment.Users;
            VersionUpdaterEx versionUpdaterEx = versionUpdater as VersionUpdaterEx;
            // Synchronisation runs only when the context is a VersionUpdaterEx, since only that
            // type carries the updater. Otherwise the version still advances without any user
            // sync.
            if (versionUpdaterEx != null)
                versionUpdaterEx.GalviNorUpdater.SyncUsers(users);

            TraceSources.Main.Instance.TraceInformation(Resources.UpgradingAddressbookFinished);
        }

        /// <summary>
        /// Version 1 to 2 sets the container class "IPF.Contact" on the global address book and on
        /// its direct child folders.
        /// </summary>
        private void _UpgradeTo2(ApplicationServer.VersionControl.IVersionUpdaterContext versionUpdater)
        {
            TraceSources.Main.Instance.TraceInformation(Resources.UpgradingAddressbook);

            DS.OID[] oidsAddress = versionUpdater.Session.ObjectDataManager.GetChildren(new DS.OID[] { MSchema.GlobalAddressBook.Objects.GlobalAddressBookOID },
                                                                          new DS.TPropertyTag[] { MSchema.AddressBookFolder.Attributes.Folders.Tag }, default(DS.TableRestriction));
            using (ApplicationServer.Utilities.ObjectPropertiesHolder holder = new ApplicationServer.Utilities.ObjectPropertiesHolder(versionUpdater.Session))
            {
                holder.AddProperties(MSchema.GlobalAddressBook.Objects.GlobalAddressBookOID, new DS.ObjectProperty[] 
                    { CP.ObjectPropertyBuilder.Create("IPF.Contact", MSchema.MessagesFolder.PR_CONTAINER_CLASS) });
                if (oidsAddress != null)
                {
                    for (int iAddress = 0; iAddress < oidsAddress.Length; iAddress++)
                        holder.AddProperties(oidsAddress[iAddress], new DS.ObjectProperty[] 
                            { CP.ObjectPropertyBuilder.Create("IPF.Contact", MSchema.MessagesFolder.PR_CONTAINER_CLASS) });
                }
                // All changes gathered in the holder are written in a single call.
                holder.SetProperties();
            }

            TraceSources.Main.Instance.TraceInformation(Resources.UpgradingAddressbookFinished);
        }

        #region IVersionUpdaterCallback
        /// <summary>
        /// Метод, содержащий код обновления объекта по условиям в контексте обновления
        /// </summary>
        /// <param name="versionUpdater">Объект, содержащий условия обновления(версии с которой обновляем до версии по которую обновляем(включительно)</param>
        public void Update(ApplicationServer.VersionControl.IVersionUpdaterContext versionUpdater)
        {
            // Each call moves one step up from CurrentVersion. Versions outside 0 and 1 do
            // nothing.
            switch (versionUpdater.CurrentVersion)
            {
                case 0:
                    _UpgradeTo1(versionUpdater);
                    break;
                case 1:
                    _UpgradeTo2(versionUpdater);
                    break;
            }
        }
        /// <summary>
        /// Свойство, определяющее объект в котором хранится информация о версии обновления
        /// </summary>
        public DS.OID ObjectOIDWithVersion
        {
            get
            {
                // The version number is stored on the global address book object itself.
                return MSchema.GlobalAddressBook.Objects.GlobalAddressBookOID;
            }
        }

        /// <summary>
        /// Свойство, определяющее последнюю версию обновления
        /// </summary>
        public int FinalVersion
        {
            get
            {
                // This must match the highest step handled in Update. Raising it needs a new case
                // there.
                return 2;
            }
        }

        /// <summary>
        /// Свойство, определяющее тег свойства в котором хранится номер версии
        /// </summary>
        public DS.TPropertyTag VersionTag
        {
            get
            {
                return VSchema.PropertyTags.Version;
            }
        }

        /// <summary>
        /// Свойство, определяющее тег свойства, в котором располагался номер версии в прошлых версиях программы
        /// </summary>
        public DS.TPropertyTag VersionOldTag
        {
            get
            {
                // An empty tag is returned, meaning there is no older location to read the version
                // from.
                return new DS.TPropertyTag();
            }
        }
        #endregion // IVersionUpdaterCallback
    }
}
