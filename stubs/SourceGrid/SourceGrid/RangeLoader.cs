// Stand-in for SourceGrid.RangeLoader of the SourceGrid library, written from its callers (part 037):
// hands a fixed range of cells to the controllers that work on it (see SortableHeader).
namespace SourceGrid
{
    public class RangeLoader
    {
        private readonly Range _Range;

        public RangeLoader(Range range)
        {
            _Range = range;
        }

        public virtual Range GetRange(Grid grid)
        {
            return _Range;
        }
    }
}
