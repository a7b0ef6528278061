/*
 * Receives object-change events from the application server through an EventsFilter bound to this
 * module's event context, and turns each modification into work. Changes to task-type records
 * trigger a reload of task types. Other changes whose tags survive the task tag filter are
 * gathered into one batch for the task-modified processor. Every modification event also clears
 * the cached settings. The three collaborators are injected through the constructor and must not
 * be null.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskTypes;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments
{
	internal class EventBasedManagement : EventControllerBase2
	{
		#region

		private EventsFilter _EventsFilter;
		private ITaskTypesReload _TaskTypesReload;
		private ITaskModifiedProcessor _TaskModifiedProcessor;
		private ISettingsLoaderCached _SettingsLoaderCached;

		#endregion


		public EventBasedManagement(ISession session,
				ITaskTypesReload taskTypesReload,
				ITaskModifiedProcessor taskModifiedProcessor,
				ISettingsLoaderCached settingsLoaderCached)
				: base(session, "EventBasedManagement", TraceSources.Main.Instance)
		{
			if (taskTypesReload == null) throw new ArgumentNullException("taskTypesReload");
			if (taskModifiedProcessor == null) throw new ArgumentNullException("taskModifiedProcessor");
			if (settingsLoaderCached == null) throw new ArgumentNullException("settingsLoaderCached");

			_TaskTypesReload = taskTypesReload;
			_TaskModifiedProcessor = taskModifiedProcessor;
			_SettingsLoaderCached = settingsLoaderCached;
		}

		/// <summary>
		/// Created on first read and reused afterwards, so the base class subscribes through a
		/// single filter tied to this controller; Dispose releases it.
		/// </summary>
		protected override IObjectContainerNotifierEx _InternalSubcriber
		{
			get
			{
				if (_EventsFilter == null)
				{
					_EventsFilter = new EventsFilter(this);
				}
				return _EventsFilter;
			}
		}

		/// <summary>
		/// The four arrays are parallel: the entry at index in each one describes the same object,
		/// and objectOIDs.Length bounds the loop.
		/// </summary>
		protected override void _OnRowsModified(OID[] objectOIDs,
				OID[] objectCategoryOIDs,
				TPropertyTag[][] modifiedTags,
				DS.Events._Event[] events)
		{
			try
			{
				var taskModifications = new List<EventHolderModified2>(objectOIDs.Length);

				for (var index = 0; index < objectOIDs.Length; index++)
				{
					var eventInfo = events[index];
					if (eventInfo.Info.Discriminator != DS.Events.EventTypeEnum.eObjectModified) continue;

					// Runs before the tag checks, so a modification clears the settings cache even
					// when its tags are later filtered out.
					_SettingsLoaderCached.ClearCacheOnModification(objectOIDs, objectCategoryOIDs, modifiedTags, events);

					var modifiedTagsByIndex = modifiedTags[index];
					if ((modifiedTagsByIndex == null) || (modifiedTagsByIndex.Length == 0)) continue;

					HashSet<TPropertyTag> modifiedTagsFiltered;
					var needProcessModify = Routes.TaskModified.TaskModifiedProcessor.RowsModifiedTagsFilter
							.FilterTags(modifiedTagsByIndex, out modifiedTagsFiltered);
					if (!needProcessModify) continue;

					var objModifiedInfo = eventInfo.Info.GetaObjectModified();

					// Task-type records are handled by reloading the types and are never added to
					// the batch.
					if (objectCategoryOIDs[index].IsEquals(TaskSubsystem_TaskType.CategoryId))
					{
						_TaskTypesReload.ReloadTaskTypes(objModifiedInfo);
						continue;
					}

					var taskModification = new EventHolderModified2(
							objectOIDs[index],
							objectCategoryOIDs[index],
							modifiedTagsFiltered,
							eventInfo,
							eventInfo.AuthorInfo.AgentId,
							eventInfo.ActingAuthorInfo.AgentId);
					taskModifications.Add(taskModification);
				}

				// The processor is called once for the whole batch, and not at all when nothing
				// qualified.
				if (taskModifications.Count <= 0) return;

				_TaskModifiedProcessor.Process(taskModifications);
			}
			catch (Exception ex)
			{
				// Errors are logged and swallowed so they do not reach the event source; a failure
				// inside the loop means Process is not called for this batch.
				TraceSources.Main.Instance.TraceError("EventBasedManagement.OnRowsModified failed: " + ex);
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
				Disposable.TryDisposeAndClear(ref _EventsFilter);
			}
		}
	}
}
