// Stand-in for SourceGrid.Range of the SourceGrid library, written from its callers (part 037):
// a rectangle of cells from a start to an end position, both included.
namespace SourceGrid
{
    public struct Range
    {
        public Range(int startRow, int startColumn, int endRow, int endColumn)
        {
            Start = new Position(startRow, startColumn);
            End = new Position(endRow, endColumn);
        }

        public Position Start { get; private set; }

        public Position End { get; private set; }

        public bool Contains(Position position)
        {
            return position.Row >= Start.Row && position.Row <= End.Row
                && position.Column >= Start.Column && position.Column <= End.Column;
        }
    }
}
