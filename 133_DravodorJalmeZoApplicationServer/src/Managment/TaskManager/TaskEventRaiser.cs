/*
 * Builds a StartTask event stamped with the user identities and session fixed at construction, and
 * hands it to the event sender.
 */
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Time;
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
    sealed class TaskEventRaiser : ITaskEventRaiser
    {
        readonly ISender _EventsSender;
        readonly OID _ActAsUserID;
        readonly OID _ActingUserID;
        readonly OID _USID;

        /// <summary>
        /// Only the sender is null-checked. The three OIDs are stored as given, even if empty.
        /// </summary>
        public TaskEventRaiser(ISender eventsSender, OID actAsUserID, OID actingUserID, OID usid)
        {
            _EventsSender = eventsSender ?? throw new ArgumentNullException(nameof(eventsSender));
            _ActAsUserID = actAsUserID;
            _ActingUserID = actingUserID;
            _USID = usid;
        }

        /// <summary>
        /// Each call builds a fresh event. Its author is the act-as user, its acting author is the
        /// acting user and its session is the stored session ID. The task OID and category travel
        /// in the StartTask payload.
        /// </summary>
        public void RaiseStartTaskEvent(OID taskOID, OID taskCategoryOID)
        {
            DS.Events._Event _event = default(DS.Events._Event);
            _event.AuthorInfo.AgentId = _ActAsUserID;
            _event.ActingAuthorInfo.AgentId = _ActingUserID;
            _event.AuthorSessionID = _USID;
            DS.Events.StartTask startTask = new DS.Events.StartTask();
            startTask.TaskOID = taskOID;
            startTask.TaskCategoryOID.SetValueCategory(taskCategoryOID);

            _event.Info.SetaStartTask(startTask);

            _EventsSender.Send(_event);
        }

    }
}
