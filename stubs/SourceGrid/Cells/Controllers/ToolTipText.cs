// Stand-in for SourceGrid.Cells.Controllers.ToolTipText of the SourceGrid library, written from its callers
// (part 037): when the mouse comes onto a cell, sets the grid's tooltip text (the grid then shows it).
using System;
using SourceGrid.Cells.Models;

namespace SourceGrid.Cells.Controllers
{
    public class ToolTipText : ControllerBase
    {
        public override void OnMouseEnter(CellContext sender, EventArgs e)
        {
            base.OnMouseEnter(sender, e);
            ApplyToolTipText(sender, e);
        }

        public override void OnMouseLeave(CellContext sender, EventArgs e)
        {
            base.OnMouseLeave(sender, e);
            sender.Grid.ToolTipText = string.Empty;
        }

        /// <summary>Takes the text of the cell's tooltip model; a cell without one shows no tooltip.</summary>
        protected virtual void ApplyToolTipText(CellContext sender, EventArgs e)
        {
            IToolTipText model = sender.Cell == null ? null : sender.Cell.Model.FindModel(typeof(IToolTipText)) as IToolTipText;
            string text = model == null ? null : model.GetToolTipText(sender);
            sender.Grid.ToolTipText = text ?? string.Empty;
        }
    }
}
