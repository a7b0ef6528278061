// Stand-in for the cell models of the SourceGrid library (namespace SourceGrid.Cells.Models), written from their
// callers (part 037): a cell's value, tooltip and image are each kept or worked out by a model in its
// ModelContainer.
using System;
using System.Collections.Generic;

namespace SourceGrid.Cells.Models
{
    public interface IModel
    {
    }

    public class ModelContainer
    {
        private readonly List<IModel> _Models = new List<IModel>();

        public ValueModel ValueModel { get; set; }

        public void AddModel(IModel model)
        {
            if (model != null)
                _Models.Add(model);
        }

        /// <summary>Removing a model the container does not hold (or null) does nothing.</summary>
        public void RemoveModel(IModel model)
        {
            _Models.Remove(model);
        }

        /// <summary>The first model that is of the given type (a class or an interface), or null.</summary>
        public IModel FindModel(Type modelType)
        {
            return _Models.Find(modelType.IsInstanceOfType);
        }
    }

    /// <summary>Holds the cell's value.</summary>
    public class ValueModel : IModel
    {
        public object Value { get; set; }
    }

    public interface IToolTipText : IModel
    {
        string GetToolTipText(CellContext context);
    }

    /// <summary>Holds the cell's tooltip text.</summary>
    public class ToolTip : IToolTipText
    {
        public string ToolTipText { get; set; }

        public string GetToolTipText(CellContext context)
        {
            return ToolTipText;
        }
    }

    internal interface IImage : IModel
    {
        System.Drawing.Image GetImage(CellContext context);
    }

    /// <summary>Holds the image shown in the cell beside its text (ICell.Image).</summary>
    public class Image : IImage
    {
        public System.Drawing.Image Value { get; set; }

        System.Drawing.Image IImage.GetImage(CellContext context)
        {
            return Value;
        }
    }

    /// <summary>Shows the cell's value as its image, when the value is an image.</summary>
    public class ValueImage : IImage
    {
        public static readonly ValueImage Default = new ValueImage();

        System.Drawing.Image IImage.GetImage(CellContext context)
        {
            return context.Value as System.Drawing.Image;
        }
    }
}
