// Stand-in for SourceGrid.Cells.Virtual.CellVirtual of the SourceGrid library, written from its callers (part 037):
// the part of a cell that does not depend on its place in a grid: models, view, editor and controllers.
using System.Collections.Generic;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Models;
using SourceGrid.Cells.Views;

namespace SourceGrid.Cells.Virtual
{
    public class CellVirtual : ICellVirtual
    {
        private readonly List<ControllerBase> _Controllers = new List<ControllerBase>();
        private IView _View;

        public ModelContainer Model { get; set; }

        public IView View
        {
            get { return _View; }
            set
            {
                _View = value;
                OnChanged();
            }
        }

        public EditorBase Editor { get; set; }

        public void AddController(ControllerBase controller)
        {
            if (controller != null && !_Controllers.Contains(controller))
                _Controllers.Add(controller);
        }

        public void RemoveController(ControllerBase controller)
        {
            _Controllers.Remove(controller);
        }

        internal IEnumerable<ControllerBase> Controllers
        {
            get { return _Controllers; }
        }

        /// <summary>Called when something shown by the cell changed.</summary>
        protected virtual void OnChanged()
        {
        }
    }
}
