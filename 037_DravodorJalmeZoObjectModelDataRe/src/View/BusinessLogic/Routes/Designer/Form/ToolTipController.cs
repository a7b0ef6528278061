/*
 * A SourceGrid tooltip controller for the route designer grid. Every cell with a tooltip model
 * gets the cell value's text as its title. When the value is a StepItem tagged with an object
 * holder, PointsStateCalculator computes that point's state and its description becomes the
 * tooltip text. The time used is taken from the session's UTC clock, converted to local time and
 * cached for the controller's lifetime.
 */
using System;
using System.Windows.Forms;


using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS;
using SourceGrid.Cells.Controllers;
using SourceGrid;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
    internal class ToolTipController : SourceGrid.Cells.Controllers.ToolTipText
    {
        private IJalmeZoSession _Session;
        private IObjectHolder[] _Points;
        private DesignerForm _DesignerForm;
        
        
        protected override void ApplyToolTipText(SourceGrid.CellContext sender, System.EventArgs e)
        {
            // With no cell the base SourceGrid behaviour applies.
            if (sender.Cell == null)
            {
                base.ApplyToolTipText(sender, e);
                return;
            }
            // Cells without a tooltip model return before the reset below, so the grid keeps its
            // previous tooltip text.
            if (!(sender.Cell.Model.FindModel(typeof(SourceGrid.Cells.Models.IToolTipText)) is SourceGrid.Cells.Models.IToolTipText))
                return;
            SourceGrid.Cells.ICell cell = sender.Cell as SourceGrid.Cells.ICell;
            if (cell == null)
                return;
            // Title and text are cleared first, so a cell whose value is not a step never shows
            // the description of the previously hovered point.
            sender.Grid.ToolTipText = String.Empty;
            sender.Grid.ToolTip.ToolTipTitle = String.Empty;
            sender.Grid.ToolTip.ToolTipIcon = ToolTipIcon.Info;

            if (cell.Value != null)
            {
                sender.Grid.ToolTip.ToolTipTitle = cell.Value.ToString();
                StepItem item = cell.Value as StepItem;
                if(item != null)
                {
                    IObjectHolder holder =  item.Tag as IObjectHolder;;
                    if(holder != null)
                    {
                        // Only one OID is passed, so only the first result's description is used.
                        PointStateInfo[] infoes = PointsStateCalculator.GetPointsState(_Session,new DS.OID[] { holder.Id }, _DesignerForm, CurrentTime);
                        if(infoes!= null && infoes.Length > 0)
                        {
                            sender.Grid.ToolTipText = infoes[0].Description;
                        }
                    }
                }
            }
        }

        private DateTime? _CurrentTime;
        private DateTime CurrentTime
        {
            get
            {
                // The session time is read once and then reused, so later tooltips show states as
                // of that moment; without a session, DateTime.Now is returned on every call and is
                // not cached.
                if ((!_CurrentTime.HasValue) && (_Session != null))
                    _CurrentTime = _Session.Session.UTCTime.ToLocalTime();
                else if (!_CurrentTime.HasValue)
                    return DateTime.Now;

                return _CurrentTime.Value;
            }
        }

        internal ToolTipController(IJalmeZoSession session, IObjectHolder[] points,  DesignerForm designerForm)
        {
            _DesignerForm = designerForm;
            _Session = session;
            _Points = points;
        }
    }
}
