/*
 * Relays server events about route objects to a route designer form so the diagram follows data
 * changes. OnEvent hands each event batch to EventTranslator.Translate with this object as the
 * target, and that call reaches the row handlers below. Each handler returns early unless the form
 * has a designer control with a selected item. It then walks the parallel arrays by index: added
 * next-point links are drawn, removed route points are erased, and edits to dates, the Active flag
 * or the report-date tag reload the form.
 */
using System;
using UL = DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
    class DesignerEventSubscription: System.MarshalByRefObject,IEventSubscriber, IObjectContainerNotifierEx
    {
        
        /// <summary>
        /// Set once in the constructor; its designer control and selected item gate every handler.
        /// </summary>
        private DesignerForm _DesignerForm;
        /// <summary>
        /// Used only by OnRowsAdded, to read a parent point's current NextRoutePoints value back
        /// from the server.
        /// </summary>
        private IJalmeZoSession _Session;

        #region TagReportDate

            /// <summary>
            /// Checked in OnRowsModified next to the route point date and Active tags, so a change
            /// to it also reloads the form.
            /// </summary>
            public static readonly UL.TPropertyTag TagReportDate = PropertyTag.FromUInt32(0x50A50040);

        #endregion

        #region Constructor

        public DesignerEventSubscription(DesignerForm designerForm, IJalmeZoSession session)
        {
            _DesignerForm = designerForm;
            _Session = session;
        }

        #endregion

        #region IEventSubscriber Members

        public void OnEvent(UL.Events._Event[] events)
        {
            EventTranslator.Translate(events, this);
        }

        #endregion

        #region IObjectContainerNotifierEx Members

        public void OnRowsAdded(
            UL.OID[] parentOIDs,
            UL.OID[] parentCategoryOIDs,
            UL.TPropertyTag[] containerTags,
            UL.OID[] newObjectOIDs,
            UL.OID[] newObjectCategoryOIDs,
            UL.Events._Event[] events)
        {
            try
            {
                if ((_DesignerForm.DesignerControl == null) || (_DesignerForm.DesignerControl.SelectedItem == null))
                    return;
                
                // The arrays are parallel, so entry i of each belongs to events[i]. Every array
                // must be at least as long as events, or the loop throws and the catch below logs
                // it.
                for (int i = 0; i < events.Length; i++)
                {
                    // Only additions to a point's NextRoutePoints container draw a link; rows
                    // added to any other container are ignored.
                    if (containerTags[i].IsEquals(RoutePoint.Attributes.NextRoutePoints.Tag))
                    {
                        UL.ObjectProperty[] ops = _Session.ObjectDataManager.GetProperties(
                                                                                parentOIDs[i],
                                                                                new UL.TPropertyTag[] { RoutePoint.Attributes.NextRoutePoints.Tag });
                        // Guards against a null or empty result and against a property other than the one
                        // requested being returned.
                        if ((ops != null) && (ops.Length > 0) && ops[0].PropertyTag.IsEquals(RoutePoint.Attributes.NextRoutePoints.Tag))
                        {
                            // The whole current successor list read from the server is passed on,
                            // not just the added OID, together with the new object's OID.
                            UL.OID[] val = ops[0].Value.GetMVoidVal();
                            _DesignerForm.AddPointIntoDesignerControl(parentOIDs[i],val, newObjectOIDs[i]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        public void OnRowsDeleted(
            UL.OID[] parentOIDs,
            UL.OID[] parentCategoryOIDs,
            UL.TPropertyTag[] containerTags,
            UL.OID[] objectOIDs,
            UL.OID[] objectCategoryOIDs,
            UL.Events._Event[] events)
        {
            try
            {
                if ((_DesignerForm.DesignerControl == null) || (_DesignerForm.DesignerControl.SelectedItem == null))
                    return;

                // Deletions are matched on the Route's RoutePoints container, and the point is
                // erased by its own OID; deletions from other containers are ignored.
                for (int i = 0; i < events.Length; i++)
                    if (containerTags[i].IsEquals(Route.Attributes.RoutePoints.Tag))
                    {
                        _DesignerForm.RemovePointIntoDesignerControl(objectOIDs[i]);
                    }

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        public void OnRowsModified(
            UL.OID[] objectOIDs,
            UL.OID[] objectCategoryOIDs,
            UL.TPropertyTag[][] modifiedTags,
            UL.Events._Event[] events)
        {
            try
            {
                if ((_DesignerForm.DesignerControl == null) || (_DesignerForm.DesignerControl.SelectedItem == null))
                    return;

                // A reload applies only when the selected item's Tag carries an IObjectHolder;
                // with any other selection the whole batch is skipped.
                if (_DesignerForm.DesignerControl.SelectedItem.Tag is IObjectHolder == false)
                    return; 
                
                for (int i = 0; i < events.Length; i++)
                {
                    // modifiedTags is jagged: modifiedTags[i] lists the tags changed on
                    // objectOIDs[i].
                    for (int j = 0; j < modifiedTags[i].Length; j++)
                    {
                        if (
                            modifiedTags[i][j].IsEquals(RoutePoint.Attributes.StartDate.Tag)
                            || modifiedTags[i][j].IsEquals(RoutePoint.Attributes.FinishDate.Tag)
                            || modifiedTags[i][j].IsEquals(RoutePoint.Attributes.Active.Tag)
                            || modifiedTags[i][j].IsEquals(TagReportDate))
                        {
                            // Reload is marshalled through SynchronizeInvoker onto the designer
                            // control. Each matching tag queues its own call, so an object whose
                            // StartDate and FinishDate both changed queues two reloads.
                            SynchronizeInvoker.InvokeAsync(_DesignerForm.DesignerControl, () => { _DesignerForm.Reload(); });
                        }
                    }
                }
            }
            catch (Exception)
            {
                ;
            }
        }

        #endregion
        public override object InitializeLifetimeService()
        {
            // A null lease gives this remoting object an infinite lifetime, so the server can keep
            // calling it without the proxy expiring.
            return null;
        }
    }


}
