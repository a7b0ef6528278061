using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.DepartmentManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    /// <summary>
    /// инкапсулирует логику решения о возможной отправке на регистрацию по пути выполнения задания,
    /// набор методов и атрибутов для реализации этой логики
    /// при задержке отправки пути решается кодом место для сохранения ссылки на папку где будет ожидать документ
    /// </summary>
    internal class SendToRegistration
    {
        /// <summary>
        /// taskID is not checked for null, while the other three arguments are.
        /// </summary>
        public SendToRegistration(
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager obj,
            ITaskTypeManager taskTypeManager,
            OID taskID,
            ITaskProperties taskProperties)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
            _TaskTypeManager = taskTypeManager ?? throw new ArgumentNullException("taskTypeManager");
            _TaskID = taskID;
            _TaskProperties = taskProperties ?? throw new ArgumentNullException("taskProperties");
        }

        /// <summary>
        /// возвращает признак необходимости задержать отправку документа на регистрацию, для формирования
        /// пока функция только возвращает признак задержки отправки, в отделе
        /// протоколируется принятие решения, для реализации задержки надо сформировать
        /// значения OUT параметров id документа для регистрации и id папки в которой сохранить
        /// CategoryID - подскажет будет это папка отдела или папка закладки
        /// </summary>
        /// <param name="documentID">может быть изменен внутри метода</param>
        /// <param name="departmentToRegistrationFolderID">Входящие отдела (папка для регистрации)</param>
        /// <returns></returns>
        public bool DelaySendRequired(IDepartment executorUserDepartment,
                                      out OID documentID,
                                      out OID departmentToRegistrationFolderID)
        {
            if (executorUserDepartment == null)
            {
                throw new ArgumentNullException("executorUserDepartment");
            }
            documentID = departmentToRegistrationFolderID = OIDConverter.Unspecified;
            // Departments that do not send incoming execution documents for registration never
            // delay.
            if (!((IDepartmentInternal)executorUserDepartment).SendIncomingForExecutionDocumentsForRegistration)//не обязательно иметь право на изменение папки отдела, 
            //поскольку она не отображается в информационной системе, можно обойтись чтением ее значения?
            {
                return false;
            }
            try
            {
                // A department without a registration inbox folder raises KeyNotFoundException.
                // That is logged, and the send goes ahead without delay.
                departmentToRegistrationFolderID = executorUserDepartment.InboxFolderForRegistrationFolder;
            }
            catch (KeyNotFoundException ex)
            {
                TraceSources.Main.Instance.TraceError(
                    "DelaySendRequired: no inboxForRegistrationFolder {0} in department {1}", ex.Message,
                    executorUserDepartment.ID);
                return false;
            }
            try
            {
                var taskTypeID = _TaskProperties.TaskTypeID;
                // Task types flagged as not stopped by registration are exempt. An unknown task
                // type also counts as no delay.
                if (_TaskTypeManager[taskTypeID].TaskNotStoppedByRegistrationInDepartment)
                {
                    return false;
                }
            }
            catch (KeyNotFoundException)
            {
                // не заданный вид не надо считать признаком.
                return false;
            }
            var taskCategory = _TaskProperties.CategoryID;
            // Approval, signature and registration visas must reach the executor directly, so they
            // are never held back.
            if (
                taskCategory.IsEquals(ViseOfApproval.Category.OID) ||
                taskCategory.IsEquals(ViseOfSignature.Category.OID) ||
                taskCategory.IsEquals(ViseOfRegistration.Category.OID))
            {
                return false;
            }
            IManager categoriesManager = _Obj.CategoriesManager;
            try
            {
                // The linked object must be a Document or inherit from one. If it is missing, the
                // send is not delayed, but documentID may already be set.
                documentID = _TaskProperties.LinkedDocumentID;
                var documentCategory = categoriesManager.GetObjectCategory(documentID);
                if (!categoriesManager.IsOrInheritedFrom(documentCategory, Document.Category.OID))
                {
                    return false;
                }
            }
            catch (KeyNotFoundException)
            {
                return false;
            }

            // The filter matches only registration records whose RegDepartment equals the
            // executor's department.
            TableRestrictionHelper tableRestrictionHelper = new TableRestrictionHelper(4,
                new[]
                    {
                        new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegDepartment.Tag,
                                                      executorUserDepartment.ID, DS.relopEQ.ConstVal),
                    });


            // No such record means the document is not registered in this department yet, so the
            // task is held until it is.
            if (_Obj.GetChildren(new[] { documentID }, new[] { Document.Attributes.RegistrationRecords.Tag, }, tableRestrictionHelper).Length == 0)
            {
                TraceSources.Main.Instance.TraceInformation(
                    "DelaySendRequired document:{0} not registered in department {1}, taskID:{2}",
                    documentID.ToStringRepresentation(),
                    executorUserDepartment.ID.ToStringRepresentation(),
                    _TaskID.ToStringRepresentation());
                return true;
            }
            return false;
        }

        /// <summary>
        /// помечает задание как задержанное и организует сохранение ссылки на папку для регистрации
        /// в библиотечной папки inbox других сотрудников
        /// </summary>
        /// <param name="documentID">ид регистрируемого документа переданный в метод "DelaySendRequired"</param>
        /// <param name="departmentToRegistrationFolderID">ид папки входящих для регистрации переданный в метод "DelaySendRequired"</param>
        /// <param name="taskInboxFolderIDs">папки на которые получены ссылки по линиям других сотрудников</param>
        public void MarkAsDelayAndAddLinkToRegistrationFolder(
            OID documentID,
            OID departmentToRegistrationFolderID,
            params OID[] taskInboxFolderIDs)
        {
            if (documentID.IsEmptyOrUnspecified())
            {
                throw new ArgumentException("documentID", "documentID");
            }
            if (documentID.IsEmptyOrUnspecified())
            {
                throw new ArgumentException("departmentToRegistrationFolderID", "departmentToRegistrationFolderID");
            }

            // The document is linked into the department registration folder even when no inbox
            // folders are passed in.
            _Obj.AddChild(departmentToRegistrationFolderID, BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                           documentID);
            TraceSources.Main.Instance.TraceInformation(
                "MarkAsDelayAndAddLinkToRegistrationFolder: adding document for registration folder documentID={0} folderID={1}",
                    documentID.ToStringRepresentation(),
                    departmentToRegistrationFolderID.ToStringRepresentation());

            // mark task as delayed, may sent by registration process
            
            if (taskInboxFolderIDs != null && taskInboxFolderIDs.Length > 0)
            {
                _Obj.AddChildren(_TaskID, EDMS.Schema.PropertyTags.
                    TaskSubsystem_DelayedTask.DelaySend, taskInboxFolderIDs);                
            }
        }
        #region
        private ITaskProperties _TaskProperties;

        OID _TaskID;

        private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _Obj;
        private ITaskTypeManager _TaskTypeManager;
        #endregion
    }
}
