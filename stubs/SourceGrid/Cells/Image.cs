// Stand-in for SourceGrid.Cells.Image of the SourceGrid library, written from its callers (part 037):
// a cell that shows an image and no text; an image given as the value is shown through its Image model.
namespace SourceGrid.Cells
{
    public class Image : Cell
    {
        public Image() : this(null)
        {
        }

        public Image(object value) : base(value)
        {
            System.Drawing.Image image = value as System.Drawing.Image;
            if (image != null)
                Image = image;
        }

        public override string DisplayText
        {
            get { return string.Empty; }
        }
    }
}
