/*
 * Sets per-user read status on a task when it is sent. The author's copy is marked read and, when
 * the executor is a user, the executor's copy is marked unread, both written in one SetProperties
 * call. When author and executor are the same object, the read status is removed from the task
 * instead of being set.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.ObjectIsUser;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.ReadStatus
{
    using ApplicationServer.ObjectDataManagment;
    using ApplicationServer.ObjectDataManagment.Schema;
    
    /// <summary>
    /// Расстановка статуса "прочитан". Устанавливается при отсылке задания, отвечает
    /// за устнановку статуса прочитанности объектов для пользователей-отправителей и исполнителей
    /// </summary>
    class ReadStatusOnDelivery : IReadStatusOnDelivery
    {
        IObjectDataManager _Obj;

        IBelongToUser _BelongToUser;
        
        public ReadStatusOnDelivery(IObjectDataManager obj, IBelongToUser belongToUser)
        {
            this._Obj = obj ?? throw new ArgumentNullException(nameof(obj));
            this._BelongToUser   = belongToUser   ?? throw new ArgumentNullException(nameof(belongToUser));
        }

        /// <summary>
        /// DeleteAllUserProperties takes one inner array per object in its ID array; here there is
        /// a single task with the single read-status tag.
        /// </summary>
        static readonly DS.TPropertyTag[][] _DEL_PROPS_READ = new DS.TPropertyTag[][]
        {
            new DS.TPropertyTag[]{PropertyTags.ObjectReaded}
        };

        public void ApplyReadStatus(DS.OID taskID, DS.OID authorID, DS.OID executorID)
        {
            if (authorID.IsEquals(executorID))
            {
                this._Obj.DeleteAllUserProperties(new DS.OID[] { taskID }, _DEL_PROPS_READ);
                return;
            }
            
            DS.ObjectProperty prop = new DS.ObjectProperty { PropertyTag = PropertyTags.ObjectReaded };

            prop.Value.SetbVal(true);            
            List<UserProperty> userProperties = new List<UserProperty>(2);
            userProperties.Add(new UserProperty(prop, authorID));

            // When the executor is not a user, no unread flag is written for it, and only the
            // author's entry is sent.
            if (this._BelongToUser.IsUser(executorID))
            {
                prop = new DS.ObjectProperty { PropertyTag = PropertyTags.ObjectReaded };
                prop.Value.SetbVal(false);
                userProperties.Add(new UserProperty(prop, executorID));
            }

            this._Obj.SetProperties(new DS.OID[] { taskID }, new UserProperty[][] { userProperties.ToArray() });            
        }
    }
}
