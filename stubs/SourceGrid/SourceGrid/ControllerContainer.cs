// Stand-in for the grid-wide controller list of the SourceGrid library (Grid.Controller), written from its
// callers (part 037): controllers added here receive the events of every cell of the grid.
using System.Collections.Generic;
using SourceGrid.Cells.Controllers;

namespace SourceGrid
{
    public class ControllerContainer
    {
        private readonly List<ControllerBase> _Controllers = new List<ControllerBase>();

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
    }
}
