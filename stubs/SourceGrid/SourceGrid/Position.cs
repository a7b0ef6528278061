// Stand-in for SourceGrid.Position of the SourceGrid library, written from its callers (part 037):
// a row and column index pair; Empty (-1, -1) is "no cell".
namespace SourceGrid
{
    public struct Position
    {
        public static readonly Position Empty = new Position(-1, -1);

        public Position(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public bool IsEmpty
        {
            get { return Row < 0 || Column < 0; }
        }

        public static bool operator ==(Position a, Position b)
        {
            return a.Row == b.Row && a.Column == b.Column;
        }

        public static bool operator !=(Position a, Position b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Position && (Position)obj == this;
        }

        public override int GetHashCode()
        {
            return (Row << 16) ^ Column;
        }
    }
}
