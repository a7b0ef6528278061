// Stand-in for SourceGrid.Cells.Cell of the SourceGrid library, written from its callers (part 037):
// a cell that can be placed in a grid; its value, tooltip and image live in the models of its ModelContainer.
using System;
using SourceGrid.Cells.Models;
using SourceGrid.Cells.Virtual;

namespace SourceGrid.Cells
{
    public class Cell : CellVirtual, ICell
    {
        private int _RowSpan = 1;
        private int _ColumnSpan = 1;

        public Cell() : this(null)
        {
        }

        public Cell(object value)
        {
            Model = new ModelContainer();
            Model.ValueModel = new ValueModel();
            Model.AddModel(new Models.ToolTip());
            Model.AddModel(new Models.Image());
            View = new Views.Cell();
            Value = value;
        }

        public Grid Grid { get; internal set; }

        public Grid.GridRow Row { get; internal set; }

        public Grid.GridColumn Column { get; internal set; }

        public int RowSpan
        {
            get { return _RowSpan; }
            set
            {
                _RowSpan = Math.Max(1, value);
                OnChanged();
            }
        }

        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set
            {
                _ColumnSpan = Math.Max(1, value);
                OnChanged();
            }
        }

        public object Value
        {
            get { return Model.ValueModel == null ? null : Model.ValueModel.Value; }
            set
            {
                Model.ValueModel.Value = value;
                OnChanged();
            }
        }

        public virtual string DisplayText
        {
            get
            {
                object value = Value;
                return value == null ? string.Empty : value.ToString();
            }
        }

        /// <summary>
        /// The image of the first image model; setting it needs the standard Models.Image model.
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                IImage model = Model.FindModel(typeof(IImage)) as IImage;
                return model == null ? null : model.GetImage(CreateContext());
            }
            set
            {
                Models.Image model = Model.FindModel(typeof(Models.Image)) as Models.Image;
                if (model == null)
                    throw new InvalidOperationException("The cell has no image model to hold an image.");
                model.Value = value;
                OnChanged();
            }
        }

        public string ToolTipText
        {
            get
            {
                IToolTipText model = Model.FindModel(typeof(IToolTipText)) as IToolTipText;
                return model == null ? null : model.GetToolTipText(CreateContext());
            }
            set
            {
                Models.ToolTip model = Model.FindModel(typeof(Models.ToolTip)) as Models.ToolTip;
                if (model == null)
                    Model.AddModel(model = new Models.ToolTip());
                model.ToolTipText = value;
            }
        }

        public object Tag { get; set; }

        internal Position Position
        {
            get { return Grid == null ? Position.Empty : new Position(Row.Index, Column.Index); }
        }

        /// <summary>Whether the grid may put its focus on this kind of cell at all.</summary>
        internal virtual bool Focusable
        {
            get { return true; }
        }

        internal CellContext CreateContext()
        {
            return new CellContext(Grid, Position, this);
        }

        protected override void OnChanged()
        {
            if (Grid != null)
                Grid.InvalidateCell(this);
        }
    }
}
