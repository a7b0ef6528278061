/*
 * Reacts to changes of a route point's Executor reference. When a new executor is copied in, it
 * delivers the point's task to that employee or department. When an employee executor is removed,
 * it takes the point out of that employee's task inbox. The add handler acts only once the point
 * has a start date, and only when the change came from an agent other than the one current at
 * construction or the point carries the transfer-to-another-employee flag. After an employee
 * delivery that flag is deleted. Delivery itself goes through the injected task delivery service.
 */
using System;
using System.Collections.Generic;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.TransferToAnotherExecutor;
using TraceSources = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    /// <summary>
    /// Обработчик события - изменился сотрудник ответственный за задачу для исходящих.
    /// </summary>
    internal class ChangeExecutorController :
        EventControllerBase2
    {
        /// <summary>
        /// Идентификатор внутреннего пользователя, для событий, которые инициированы не сотрудником, текущего пользователя не окажется. В этом случае используем этот пользователь.
        /// </summary>
        private OID _InternalUserID;

        /// <summary>
        /// Performs the delivery to the new executor; it is required, so the constructor throws
        /// ArgumentNullException on null.
        /// </summary>
        private ITaskDeliveryInternal _TaskDeliveryInternal;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ChangeExecutorController(ISession session, ITaskDeliveryInternal taskDeliveryInternal) : base(session, "ChangeExecutorController", TraceSources.Main.Instance)
        {
            // Captured once at construction: events whose acting agent equals this user count as
            // system-initiated and, unless the transfer flag is set, trigger no redelivery.
            _InternalUserID = _Session.AccessControlManager.CurrentUserOID;            
            _TaskDeliveryInternal = taskDeliveryInternal ?? throw new ArgumentNullException("taskDeliveryInternal");
        }

        /// <summary>
        /// The arrays are parallel, so index i of parentOIDs, containerTags and events describes
        /// the same added row; only ChildRefCopied rows on a point's Executor reference are
        /// handled.
        /// </summary>
        protected override void _OnRowsAdded(
            OID[] parentOIDs,
            OID[] parentCategoryOIDs,
            TPropertyTag[] containerTags,
            OID[] newObjectOIDs,
            OID[] newObjectCategoryOIDs,
            _Event[] events)
        {
            for (int i = 0; i < events.Length; i++)
            {
                if (!containerTags[i].IsEquals(RoutePoint.Attributes.Executor.Tag))
                {
                    continue;
                }

                OID pointID = parentOIDs[i];
                _Event e = events[i];

                if (e.Info.Discriminator == EventTypeEnum.eChildRefCopied)
                {
                    ChildRefCopied ev = e.Info.GetaChildRefCopied();
                    OID valueCategoryID = ev.ObjectCategory.GetValueCategory();

                    // The executor kind is decided by exact category match, so a category merely
                    // derived from Employee or Department matches neither and the row is ignored.
                    bool newExecutorIsEmployee = valueCategoryID.IsEquals(Employee.Category.OID);
                    bool newExecutorIsDepartment = valueCategoryID.IsEquals(Department.Category.OID);

                    if (newExecutorIsEmployee || newExecutorIsDepartment)
                    {
                        OID currentUserID = e.ActingAuthorInfo.AgentId;
                        ObjectProperty[] pointProps = _Session.ObjectDataManager.GetProperties(pointID, new[] { RoutePointTransferToAnotherExecutor.Attributes.TransferToAnotherEmployee.Tag });

                        bool transferToAnotherEmployee = false;

                        // The flag counts only if the property came back under the requested tag;
                        // otherwise it stays false.
                        if (pointProps != null && pointProps.Length > 0 && pointProps[0].PropertyTag.IsEquals(RoutePointTransferToAnotherExecutor.Attributes.TransferToAnotherEmployee.Tag))
                        {
                            transferToAnotherEmployee = pointProps[0].Value.GetbVal();
                        }

                        // Example: a change made under the construction-time user with the flag
                        // unset is ignored; the same change with the flag set, or any change by
                        // another agent, proceeds to delivery.
                        if (transferToAnotherEmployee || !currentUserID.IsEquals(_InternalUserID))
                        {
                            OID newRealExecutorID = ev.ObjectId;
                            ObjectProperty[] props = _Obj.GetProperties(pointID, new[] { RoutePoint.Attributes.StartDate.Tag });

                            // Without a returned StartDate no delivery happens, so executor edits
                            // before the route is launched only change the reference.
                            if (props != null && props[0].PropertyTag.IsEquals(RoutePoint.Attributes.StartDate.Tag)) // маршрут запущен
                            {
                                if (newExecutorIsEmployee)
                                {
                                    _TaskDeliveryInternal.DeliverToExecutorOnly(pointID, newRealExecutorID);

                                    // attention Нужно удалять, если атрибут выставлен, чтобы не возвращать ошибку при изменении в диалоге.
                                    if (transferToAnotherEmployee)
                                    {
                                        var objectsTags = new List<TPropertyTag[]>
                                                              {
                                                                  new[]
                                                                      {
                                                                          RoutePointTransferToAnotherExecutor.Attributes.
                                                                              TransferToAnotherEmployee.Tag
                                                                      }
                                                              };

                                        // Object locks are ignored for this deletion so it goes
                                        // through even when the point is locked.
                                        using (_Session.ObjectDataManager.BeginIgnoreObjectLocks())
                                        {
                                            // Removes only the transfer flag from this one point;
                                            // the list holds one tag array per object passed.
                                            _Session.ObjectDataManager.DeleteProperties(new[] { pointID }, objectsTags.ToArray());
                                        }
                                    }
                                }
                                else if (newExecutorIsDepartment)
                                {
                                    _TaskDeliveryInternal.DeliverToDepartmentOnly(pointID, newRealExecutorID);
                                }
                            }
                        }
                    }
                }
            } // foreach Event
        }

        /// <summary>
        /// Handles removal of the Executor reference; unlike the add handler, it reads the point id
        /// from the event itself rather than from parentOIDs.
        /// </summary>
        protected override void _OnRowsDeleted(
            OID[] parentOIDs,
            OID[] parentCategoryOIDs,
            TPropertyTag[] containerTags,
            OID[] objectOIDs,
            OID[] objectCategoryOIDs,
            _Event[] events)
        {
            for (int i = 0; i < events.Length; i++)
            {
                if (!containerTags[i].IsEquals(RoutePoint.Attributes.Executor.Tag))
                {
                    continue;
                }

                _Event e = events[i];

                if (e.Info.Discriminator == EventTypeEnum.eChildRefDeleted)
                {
                    ChildRefDeleted ev = e.Info.GetaChildRefDeleted();

                    OID instanceID = ev.ObjectId;
                    OID pointID = ev.ParentObjectId;

                    // Unlike the add handler, this check also accepts categories inheriting from
                    // Employee; removed department executors are not handled here.
                    if (ev.ObjectCategory.Discriminator && _Obj.CategoriesManager.IsOrInheritedFrom(ev.ObjectCategory.GetValueCategory(), Employee.Category.OID))
                    {
                        // The removed employee is looked up in the session's users cache to find
                        // the task inbox folder holding the point.
                        OID inboxID = UsersCache.GetCurrentInstance(_Session).GetUser(instanceID).TaskInbox;

                        _Obj.RemoveChild(inboxID, Folder.Attributes.Documents.Tag, pointID); // При удалении точки удаляется и задача.
                    }
                }
            } // foreach Event
        }
    }
}
