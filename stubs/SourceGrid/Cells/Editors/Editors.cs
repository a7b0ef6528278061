// Stand-in for the cell editors of the SourceGrid library (namespace SourceGrid.Cells.Editors), written from their
// callers (part 037): an editor opens over a cell (double click or F2) and writes the edited value back to it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SourceGrid.Cells.Editors
{
    public abstract class EditorBase
    {
        protected EditorBase(Type valueType)
        {
            ValueType = valueType;
        }

        public Type ValueType { get; private set; }

        internal abstract void BeginEdit(CellContext context, Rectangle bounds);
    }

    public static class Factory
    {
        /// <summary>An editor for values of the given type: an image picker for images, else a text box.</summary>
        public static EditorBase Create(Type type)
        {
            if (typeof(System.Drawing.Image).IsAssignableFrom(type))
                return new ImagePicker();
            return new TextBoxEditor(type);
        }
    }

    /// <summary>Lets the user pick an image file; the loaded image becomes the cell's value.</summary>
    public class ImagePicker : EditorBase
    {
        public ImagePicker() : base(typeof(System.Drawing.Image))
        {
        }

        internal override void BeginEdit(CellContext context, Rectangle bounds)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico|*.*|*.*";
                if (dialog.ShowDialog(context.Grid) == DialogResult.OK)
                    ((ICell)context.Cell).Value = System.Drawing.Image.FromFile(dialog.FileName);
            }
        }
    }

    /// <summary>
    /// A text box over the cell; Enter or leaving it writes the text back, converted to the value type (text that
    /// does not convert is dropped), and Escape drops the edit.
    /// </summary>
    internal class TextBoxEditor : EditorBase
    {
        internal TextBoxEditor(Type valueType) : base(valueType)
        {
        }

        internal override void BeginEdit(CellContext context, Rectangle bounds)
        {
            ICell cell = (ICell)context.Cell;
            TextBox textBox = new TextBox { Bounds = bounds, Text = cell.DisplayText };
            bool closed = false;
            Action<bool> close = commit =>
            {
                if (closed)
                    return;
                closed = true;
                if (commit)
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(ValueType);
                    try
                    {
                        cell.Value = ValueType == typeof(string) ? textBox.Text : converter.ConvertFromString(textBox.Text);
                    }
                    catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex.InnerException is FormatException)
                    {
                    }
                }
                context.Grid.Controls.Remove(textBox);
                textBox.Dispose();
                context.Grid.Focus();
            };
            textBox.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;
                    close(e.KeyCode == Keys.Enter);
                }
            };
            textBox.Leave += (sender, e) => close(true);
            context.Grid.Controls.Add(textBox);
            textBox.Focus();
            textBox.SelectAll();
        }
    }
}
