/*
 * Keeps a grouped-views form in step with changes to stored objects. Each of its three callbacks
 * receives parallel arrays describing added, deleted or modified rows and works out which report
 * controls on the form must reload. A change in the container's own grouped-views collection adds
 * or removes a report on the form and ends the call. Any other change is matched against each
 * report's source objects and the form's child-to-report map. Affected controls are gathered into
 * a dictionary used as a set, so each reloads once per call. OnRowsAdded sets the form's
 * AfterAdded flag, which OnRowsModified consumes to skip the next modification notice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.GroupedViews.GroupedViewsContainer;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer
{
	class RecordsContainerObserver
		: IObjectContainerNotifier
	{
		/// <summary>
		/// Holder of the container object whose own GroupedViews collection is watched;
		/// OnRowsDeleted returns early when it is null.
		/// </summary>
		private IObjectHolder _ObjectHolder;
		private GroupedViewsContainerForm _GroupedViewsContainerForm;

		#region Construction
		public RecordsContainerObserver(IObjectHolder objectHolder, GroupedViewsContainerForm groupedViewsContainerForm)
		{
			_ObjectHolder = objectHolder;
			_GroupedViewsContainerForm = groupedViewsContainerForm;
		}
		#endregion
        #region OnRowsAdded
        /// <summary>
        /// parentOIDs, containerTags and newObjectOIDs are read at the same index i, so the other
        /// two arrays must be at least as long as parentOIDs. Nothing is done while the form is
        /// loading.
        /// </summary>
        public void OnRowsAdded(DS.OID[] parentOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs)
        {
            if (_GroupedViewsContainerForm.Loading)
            {
                return;
            }
            Dictionary<IGroupedViewControl, Object> controlsToUpdate = null;
            for (int i = 0; i < parentOIDs.Length; i++)
            {
                // A new report in the container's own GroupedViews collection is opened, added to
                // the form and selected. The method then returns at once, so any later entries in
                // the same batch are not processed.
                if (parentOIDs[i].IsEquals(_ObjectHolder.Id)
                    && containerTags[i].IsEquals(GrouppedViewContainer.Attributes.GroupedViews.Tag))
                {
                    IObjectHolder addedReportHolder = _ObjectHolder.OpenObject(null, newObjectOIDs[i]);
                    // Leaving welcome view touches the form, so from a non-UI thread the change
                    // goes through SynchronizeInvoker; on the UI thread the same check-then-switch
                    // runs directly.
                    if (_GroupedViewsContainerForm.InvokeRequired)
                    {
                        SynchronizeInvoker.Invoke(_GroupedViewsContainerForm, new SynchronizeInvoker.VoidInvoker(delegate
                            {
                                if (_GroupedViewsContainerForm.WelcomeViewMode)
                                {
                                    _GroupedViewsContainerForm.WelcomeViewMode = false;
                                }
                            }));
                    }
                    else
                    {
                        if (_GroupedViewsContainerForm.WelcomeViewMode)
                        {
                            _GroupedViewsContainerForm.WelcomeViewMode = false;
                        }
                    }
                    // AfterAdded makes the next OnRowsModified call return without reloading. The
                    // two cached collections are reset to null before AddReport runs.
                    _GroupedViewsContainerForm.AfterAdded = true;
                    _GroupedViewsContainerForm.ReportsPsitionCollction = null;
                    _GroupedViewsContainerForm.ReportOIDToInterface = null;
                    IGroupedViewControl newReportControl = _GroupedViewsContainerForm.AddReport(addedReportHolder);
                    // Selecting the new control is marshalled the same way as the welcome-view
                    // switch.
                    if (_GroupedViewsContainerForm.InvokeRequired)
                    {
                        SynchronizeInvoker.Invoke(_GroupedViewsContainerForm, new SynchronizeInvoker.VoidInvoker(() => _GroupedViewsContainerForm.SelectedGroupedView = newReportControl));
                    }
                    else
                    {
                        _GroupedViewsContainerForm.SelectedGroupedView = newReportControl;
                    }
                    return;
                }
                else
                {
                    // For a row added elsewhere, each report whose SourceOIDs include the parent,
                    // under that report's own ContainerTag, gets the new object recorded in
                    // ChildrenToParent and is marked for reload. That record is what lets later
                    // modifications and deletions of the object reach the report.
                    foreach (KeyValuePair<DS.OID, IGroupedViewControl> pair in _GroupedViewsContainerForm.ReportOIDToInterface)
                    {
                        if (pair.Value.SourceOIDs.Contains(parentOIDs[i])
                            && containerTags[i].IsEquals(pair.Value.ContainerTag))
                        {
                            HashSet<IGroupedViewControl> reportsControlsFroThisChild = null;
                            if (!_GroupedViewsContainerForm.ChildrenToParent.TryGetValue(newObjectOIDs[i], out reportsControlsFroThisChild))
                            {
                                reportsControlsFroThisChild = new HashSet<IGroupedViewControl>();
                                _GroupedViewsContainerForm.ChildrenToParent[newObjectOIDs[i]] = reportsControlsFroThisChild;
                            }
                            reportsControlsFroThisChild.Add(pair.Value);
                            if (controlsToUpdate == null)
                            {
                                controlsToUpdate = new Dictionary<IGroupedViewControl, object>();
                            }
                            controlsToUpdate[pair.Value] = null;
                        }
                    }
                    
                    // If the parent is itself a report and the row went into one of its two
                    // source-object collections, that report reloads too.
                    IGroupedViewControl reportControl;
                    if (_GroupedViewsContainerForm.ReportOIDToInterface.TryGetValue(parentOIDs[i], out reportControl))
                    {
                        if (containerTags[i].IsEquals(GropedView.Attributes.SourceObjectsWithoutChildrenProcessing.Tag) ||
                            containerTags[i].IsEquals(GropedView.Attributes.SourceObjectsWithChildrenProcessing.Tag))
                        {
                            if (controlsToUpdate == null)
                            {
                                controlsToUpdate = new Dictionary<IGroupedViewControl, object>();
                            }
                            controlsToUpdate[reportControl] = null;
                        }
                    }
                }
            }

            if (controlsToUpdate == null)
            {
                return;
            }

            // Dictionary keys collapse duplicates, so a report hit by several entries in the batch
            // reloads only once.
            foreach (KeyValuePair<IGroupedViewControl, object> controlPair in controlsToUpdate)
            {
                int currentIndex = controlPair.Key.SelectedRowIndex;
                controlPair.Key.Reload(ContainerAction.Modify);
            }

        }
        #endregion
		#region OnRowsDeleted
		/// <summary>
		/// Takes the same parallel arrays as OnRowsAdded, with objectOIDs naming the removed rows.
		/// It returns while the form is loading or when there is no container holder.
		/// </summary>
		public void OnRowsDeleted(DS.OID[] parentOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs)
		{
            if (_GroupedViewsContainerForm.Loading || _ObjectHolder == null)
			{
				return;
			}

            Dictionary<IGroupedViewControl, Object> controlsToUpdate = null;
            for (int i = 0; i < parentOIDs.Length; i++)
            {
                if (parentOIDs[i].IsEquals(_ObjectHolder.Id)
                    && containerTags[i].IsEquals(GrouppedViewContainer.Attributes.GroupedViews.Tag))
                {
                    // Computed before any marshalling so the delegate captures it. It is true when
                    // the deleted report is the one currently selected.
                    bool needToChangeSelection = false;
                    if (_GroupedViewsContainerForm.SelectedGroupedView != null)
                    {
                        needToChangeSelection = _GroupedViewsContainerForm.SelectedGroupedView.Object.Id.IsEquals(objectOIDs[i]);
                    }

                    // The caches are reset to null and InternalDirty is set before the selection
                    // is touched.
                    _GroupedViewsContainerForm.ReportsPsitionCollction = null;
                    _GroupedViewsContainerForm.ReportOIDToInterface = null;
                    _GroupedViewsContainerForm.InternalDirty = true;
                    // If the form flags LastReportDeleted, it switches to welcome view and clears
                    // the flag. Otherwise, a deleted selected report is replaced by the control
                    // returned from GetFirstGroupedViewControl.
                    if (_GroupedViewsContainerForm.InvokeRequired)
                    {
                        SynchronizeInvoker.Invoke(_GroupedViewsContainerForm, new SynchronizeInvoker.VoidInvoker(
                            delegate
                            {
                                if (_GroupedViewsContainerForm.LastReportDeleted)
                                {
                                    _GroupedViewsContainerForm.WelcomeViewMode = true;
                                    _GroupedViewsContainerForm.LastReportDeleted = false;
                                }
                                else
                                {
                                    if (needToChangeSelection)
                                    {
                                        _GroupedViewsContainerForm.SelectedGroupedView = _GroupedViewsContainerForm.GetFirstGroupedViewControl();
                                    }
                                }
                            }));
                    }
                    else
                    {
                        if (_GroupedViewsContainerForm.LastReportDeleted)
                        {
                            _GroupedViewsContainerForm.WelcomeViewMode = true;
                            _GroupedViewsContainerForm.LastReportDeleted = false;
                        }
                        else
                        {
                            if (needToChangeSelection)
                            {
                                _GroupedViewsContainerForm.SelectedGroupedView = _GroupedViewsContainerForm.GetFirstGroupedViewControl();
                            }
                        }
                    }
                    return;
                }
                else
                {
                    // Unlike additions, only reports already listed for this child in
                    // ChildrenToParent are reloaded. A child never recorded there reaches no
                    // report through this loop.
                    foreach (KeyValuePair<DS.OID, IGroupedViewControl> pair in _GroupedViewsContainerForm.ReportOIDToInterface)
                    {
                        if (pair.Value.SourceOIDs.Contains(parentOIDs[i])
                            && containerTags[i].IsEquals(pair.Value.ContainerTag))
                        {
                            HashSet<IGroupedViewControl> reportsControlsFroThisChild = null;
                            if (_GroupedViewsContainerForm.ChildrenToParent.TryGetValue(objectOIDs[i], out reportsControlsFroThisChild))
                            {
                                if (controlsToUpdate == null)
                                {
                                    controlsToUpdate = new Dictionary<IGroupedViewControl,object>();
                                }
                                foreach (IGroupedViewControl control in reportsControlsFroThisChild)
                                {
                                    controlsToUpdate[control] = null;
                                }
                            }
                        }
                    }
                    // Same direct-report check as in OnRowsAdded, here reloading with Delete.
                    IGroupedViewControl reportControl;
                    if (_GroupedViewsContainerForm.ReportOIDToInterface.TryGetValue(parentOIDs[i], out reportControl))
                    {
                        if (containerTags[i].IsEquals(GropedView.Attributes.SourceObjectsWithoutChildrenProcessing.Tag) ||
                            containerTags[i].IsEquals(GropedView.Attributes.SourceObjectsWithChildrenProcessing.Tag))
                        {
                            if (controlsToUpdate == null)
                            {
                                controlsToUpdate = new Dictionary<IGroupedViewControl, object>();
                            }
                            controlsToUpdate[reportControl] = null;
                        }
                    }
                }
            }

            if (controlsToUpdate == null)
            {
                return;
            }

            foreach (KeyValuePair<IGroupedViewControl, object> controlPair in controlsToUpdate)
            {
                int currentIndex = controlPair.Key.SelectedRowIndex;
                controlPair.Key.Reload(ContainerAction.Delete);
            }
		}
		#endregion
		#region OnRowsModified
		/// <summary>
		/// objectOIDs and modifiedTags are parallel: modifiedTags[i] lists the changed tags of
		/// objectOIDs[i].
		/// </summary>
		public void OnRowsModified(DS.OID[] objectOIDs, DS.TPropertyTag[][] modifiedTags)
		{
			// This is checked before Loading, so the flag is consumed even during a load. Example:
			// OnRowsAdded sets AfterAdded, the next call here clears it and returns, and the call
			// after that is processed normally.
			if (_GroupedViewsContainerForm.AfterAdded)
			{
				_GroupedViewsContainerForm.AfterAdded = false;
                return;
			}
			
			if (_GroupedViewsContainerForm.Loading)
			{
				return;
			}
            Dictionary<IGroupedViewControl, Object> controlsToUpdate = null;
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                IGroupedViewControl control;
                // A modified report reloads unless any of its changed tags is InheritACLFromParent
                // or ObjectReaded. For tags [X, ObjectReaded], the loop breaks at the second tag
                // and no reload is queued for the report.
                if (_GroupedViewsContainerForm.ReportOIDToInterface.TryGetValue(objectOIDs[i], out control))
                {
                    bool executeUpdate = true;
                    for (int j = 0; j < modifiedTags[i].Length; j++)
                    {
                        if (modifiedTags[i][j].IsEquals(ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.InheritACLFromParent)
                            || modifiedTags[i][j].IsEquals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded))
                        {
                            executeUpdate = false;
                            break;
                        }
                    }
                    if (executeUpdate)
                    {
                        if (controlsToUpdate == null)
                        {
                            controlsToUpdate = new Dictionary<IGroupedViewControl, object>();
                        }
                        controlsToUpdate[control] = null;
                    }
                }
                // Reports that list this object as a child in ChildrenToParent reload whatever
                // tags changed.
                HashSet<IGroupedViewControl> reportsControlsForThisChild = null;
                if (_GroupedViewsContainerForm.ChildrenToParent.TryGetValue(objectOIDs[i], out reportsControlsForThisChild))
                {
                    foreach (IGroupedViewControl control1 in reportsControlsForThisChild)
                    {
                        if (controlsToUpdate == null)
                        {
                            controlsToUpdate = new Dictionary<IGroupedViewControl, object>();
                        }
                        controlsToUpdate[control1] = null;
                    }
                }
            }

            if (controlsToUpdate == null)
            {
                return;
            }

            foreach (KeyValuePair<IGroupedViewControl, object> controlPair in controlsToUpdate)
            {
                int currentIndex = controlPair.Key.SelectedRowIndex;
                controlPair.Key.Reload(ContainerAction.Modify);
            }
		}
		#endregion
	}
}
