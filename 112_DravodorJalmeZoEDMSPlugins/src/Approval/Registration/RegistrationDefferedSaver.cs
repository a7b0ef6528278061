/*
 * Delays registration of a request until its holder has been saved to the server. The constructor
 * reads the linked document's OID and category, acquires the registration manager through an
 * interface holder, and subscribes to AfterSave. The handler runs RegistrationHelper with this
 * object as its site, which supplies the document, category, date and number, then disposes the
 * manager holder. The instance stays reachable through its event subscription until the first
 * successful server save.
 */
using System;
using DS;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.EDMS.Plugins.Interfaces.Approval.Registration;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval.Registration
{
    /// <summary>
    /// Регистрация заявки после сохранения
    /// </summary>
    /// <remarks>Объект самоуничтожается после выполнения регистрации</remarks>
    class RegistrationDefferedSaver : IRegistrationHelperSite, IDisposable
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="objectHolder">Холдер заявки на регистрацию</param>
        public RegistrationDefferedSaver(IObjectHolder objectHolder)
        {
            IObjectPropertyHolder docHolder = objectHolder[RoutePoint.Attributes.LinkedDocument.Tag];
            // Without a linked document, DocumentOID and CategoryOID keep their default values.
            // The manager is still acquired and the save handler still attached.
            if (docHolder.Exists)
            {
                _DocumentOID = docHolder.OID;

                IJalmeZoSession session = objectHolder.Session;

                IPropertyValueHolder[][] res = session.GetObjectsProperties(
                    new OID[] { DocumentOID }, new TPropertyTag[] { PropertyTags.ObjectCategoryOID });
                // One object and one tag are requested, so only res[0][0] is read. Each level is
                // checked before the category is taken.
                if (res != null && res.Length > 0 && res[0] != null && res[0][0] != null && res[0][0].Exists)
                   CategoryOID = res[0][0].Property.GetoidVal();
            }

            _RegistrationManager = new InterfaceHolder<IRegistrationManager>(objectHolder.Session,
                "Business logic", typeof(IRegistrationManager).FullName);
            IRegistrationManager m = _RegistrationManager.Interface;

            objectHolder.AfterSave += new AfterSaveObjectHolderEventHandler(objectHolder_AfterSave);
        }

        //	Обработка сохранения холдера заявки.
        private void objectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            // A failed save, or one that does not go to the server, leaves the subscription in
            // place. A later successful save still triggers registration.
            if (e.SavingToServer && e.Succeeded)
            {
                IObjectHolder holder = sender as IObjectHolder;
                if (holder != null)
                    holder.AfterSave -= new AfterSaveObjectHolderEventHandler(objectHolder_AfterSave);

                RegistrationHelper registrationHelper = new RegistrationHelper(this);
                // The flag is true when no registration number has been set on this site
                // beforehand.
                registrationHelper.Register(RegistrationNumber == null);

                Dispose();
            }
        }

        #region IRegistrationHelperSite Members

        public InterfaceHolder<IRegistrationManager> RegistrationManager
        {
            get { return _RegistrationManager; }
        }

        public OID DocumentOID
        {
            get { return _DocumentOID; }
        }

        public OID CategoryOID { get; set; }

        public DateTime RegistrationDate { get; set; }

        public string RegistrationNumber { get; set; }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Disposable.TryDisposeAndClear(ref _RegistrationManager);
        }

        #endregion

        #region Поля

        /// <summary>
        /// Passed to RegistrationHelper through the RegistrationManager property and released in
        /// Dispose.
        /// </summary>
        private InterfaceHolder<IRegistrationManager> _RegistrationManager;
        private readonly OID _DocumentOID;

        #endregion        
    }
}
