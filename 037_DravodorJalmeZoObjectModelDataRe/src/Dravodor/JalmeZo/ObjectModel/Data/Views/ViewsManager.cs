using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Filtering;
using System.IO;

namespace Dravodor.JalmeZo.ObjectModel.Data.Views
{
    /// <summary>
    /// Менеджер представлений.
    /// </summary>
    public class ViewsManager : IViewManager
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="session"></param>
        public ViewsManager(IJalmeZoSession session)
        {
            // Every object open, save and server view lookup in this class goes through this
            // session.
            _Session = session;
        }
        #region IViewManager Members

        /// <summary>
        /// Выгрузить представление объекта.
        /// </summary>
        /// <param name="viewDescriptor"></param>
        /// <returns>Массив полей в представлении.</returns>
        public IFieldSettings[] LoadView(ViewDescriptor viewDescriptor)
        {
            return LoadView(viewDescriptor.ID);
        }

        /// <summary>
        /// Выгрузить представление объекта.
        /// </summary>
        /// <param name="viewOID"></param>
        /// <returns>Массив полей в представлении.</returns>
        public IFieldSettings[] LoadView(DS.OID viewOID)
        {
            // The holder is disposed only after LoadView has finished reading the body.
            using (IObjectHolder viewHolder = _Session.OpenObject(viewOID))
            {
                return LoadView(viewHolder);
            }
        }

        /// <summary>
        /// Получить представление объекта.
        /// </summary>
        /// <param name="viewHolder"></param>
        /// <returns>Массив полей в представлении.</returns>
        public IFieldSettings[] LoadView(IObjectHolder viewHolder)
        {
            if (viewHolder == null) throw new ArgumentNullException("viewHolder");

            IObjectPropertyHolder PH = viewHolder[View.Attributes.Body.Tag];
            // A view with no stored body yields null rather than an empty array, so callers must
            // tell the two apart.
            if (PH == null || !PH.Exists) return null;

            // The stream is closed before the result is returned, so nothing stays open on the
            // holder.
            using (Stream dataReadStream = viewHolder[View.Attributes.Body.Tag].OpenStream(BinaryStreamAccessMode.Read))
            {
                return FieldSettingsManager.Load(dataReadStream);
            }
        }

        /// <summary>
        /// Сохранить представление.
        /// </summary>
        /// <param name="fieldSettingsCollection"></param>
        /// <param name="viewDescriptor"></param>
        public void SaveView(IFieldSettings[] fieldSettingsCollection, ViewDescriptor viewDescriptor)
        {
            using (IObjectHolder viewHolder = _Session.OpenObject(viewDescriptor.ID))
            {
                SaveViewToObject(fieldSettingsCollection, viewHolder);
            }
        }

        /// <summary>
        /// Получить активное представление объекта.
        /// </summary>
        /// <param name="viewContainer"></param>
        /// <param name="containerAttribute"></param>
        /// <returns></returns>
        public ViewDescriptor GetActiveViewDescriptor(IObjectHolder viewContainer, IAttributeDescriptionHolder containerAttribute)
        {
            // The active view is looked up by container object and attribute tag, so one container
            // can have a different view per attribute.
            return _Session.ObjectDataManager.ViewsManager.GetView(viewContainer.Id, containerAttribute.Tag);
        }
        #endregion

        IJalmeZoSession _Session;
        IFieldSettingsManager _FieldSettingsManager;

        /// <summary>
        /// Менеджер настроек полей.
        /// </summary>
        public IFieldSettingsManager FieldSettingsManager
        {
            get
            {
                // Built on first use, so callers that never load or save a body never create it.
                if (_FieldSettingsManager == null)
                {
                    _FieldSettingsManager = new FieldSettingsManager(_Session);
                }
                return _FieldSettingsManager;
            }
        }

        /// <summary>
        /// Сохранить представление в объекте.
        /// </summary>
        /// <param name="fieldSettingsCollection"></param>
        /// <param name="viewObject"></param>
        public void SaveViewToObject(IFieldSettings[] fieldSettingsCollection, IObjectHolder viewObject)
        {
            IObjectPropertyHolder PH = viewObject[View.Attributes.Body.Tag];
            // The old body is removed and committed before the new one is written. If writing then
            // fails, the view has no body and LoadView returns null.
            PH.DeleteValue();
            viewObject.SaveChanges(); //На всякий случай, дабы избежать сбоев по OID, если в будущем PH.DeleteValue(); изменится.

            // The write stream is closed inside FillViewInObject before the final commit below.
            FillViewInObject(fieldSettingsCollection, viewObject);

            // This commit stores the new body; FillViewInObject itself never saves.
            viewObject.SaveChanges();
        }

        /// <summary>
        /// Заполнить представление в объекте.
        /// </summary>
        /// <param name="fieldSettingsCollection"></param>
        /// <param name="viewObject"></param>
        public void FillViewInObject(IFieldSettings[] fieldSettingsCollection, IObjectHolder viewObject)
        {
            // Writes over whatever is there and does not commit; SaveViewToObject clears and saves
            // around it.
            IObjectPropertyHolder PH = viewObject[View.Attributes.Body.Tag];

            using (Stream dataReadStream = PH.OpenStream(BinaryStreamAccessMode.Write))
            {
                FieldSettingsManager.Save(fieldSettingsCollection, dataReadStream);
            }
        }

        /// <summary>
        /// Создать представление по умолчанию.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="viewContainer"></param>
        /// <param name="containerAttribute"></param>
        /// <param name="templateViewID">Идентификатор шаблонного представления.</param>
        /// <returns></returns>
        public ViewDescriptor CreateDefaultView(string name, IObjectHolder viewContainer,
            IAttributeDescriptionHolder containerAttribute, DS.OID templateViewID)
        {
            // The parent and the owner come from the container's session, while the view itself is
            // created through this manager's session.
            DS.OID parentOid = viewContainer.Session.ObjectDataManager.ViewsManager.GetParentForNewUserView(viewContainer.Id, containerAttribute.Tag);

            ViewDescriptor vd = new ViewDescriptor();
            vd.ContainerTag = containerAttribute.Tag;
            vd.DefaultView = true;
            vd.Name = name;
            vd.ParentOID = parentOid;
            vd.TemplateViewID = templateViewID;
            // The view belongs to the user that the container's session acts as.
            vd.UserID = viewContainer.Session.ActAsUserOID;
            vd.UserView = true;
            return _Session.ObjectDataManager.ViewsManager.CreateView(vd);
        }
    }
}
