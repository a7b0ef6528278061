/*
 * Places the children of ObjectContainerControl by hand on each layout. The empty-results label is
 * centred below the column headers. Then, depending on the splitter's dock, the grid takes the top
 * or left part, followed by a 3-pixel splitter and, filling the rest, either the placeholder label
 * or the current preview form's control. Without a visible preview the grid fills the display
 * rectangle. The grid size used with the preview is clamped and written back to
 * ObjectContainerInplaceFormSizeWithPreview.
 */
#region ============================================================ Using def

using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer 
{
    public partial class ObjectContainerControl
    {


        private class ObjectContainerControlLayoutEngine : LayoutEngine
        {

            /// <summary>
            /// One shared instance, created on first use; the engine keeps no state of its own.
            /// </summary>
            private static ObjectContainerControlLayoutEngine _Instance;

            public static ObjectContainerControlLayoutEngine Instance
            {

                get
                {
                    if (_Instance == null)
                        _Instance = new ObjectContainerControlLayoutEngine();
                    return _Instance;
                }
            }

            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {

                // Containers of another type and hidden controls are left as they are.
                ObjectContainerControl containerControl = container as ObjectContainerControl;
                if (containerControl == null)
                    return false;

                if (!containerControl.Visible)
                    return false;

                // Each layout marks the row cache dirty, since a new size can change which rows
                // are displayed; the next CellValueNeeded then loads them.
                containerControl._DataGridView.CacheDirty = true;

                Control plagInControl = null;
                // The preview control is read under the control's lock, the same lock the preview
                // methods take when they replace FormsSupport.
                lock (containerControl)
                {

                    if (containerControl._FormsSupport != null && containerControl._FormsSupport.IsInplaceFormInstanceCreated)
                        plagInControl = containerControl._FormsSupport.CurrentInplaceForm.Control;

                }

                Label notFoundLabel = containerControl._LabelSearchResultsEmpty;
                if (notFoundLabel.Visible)
                {
                    const int paddingTop = 10;
                    // Top is the display top plus the header height plus 10. Example: header 22
                    // high at Y 0 gives 32; a 200-wide label in a 600-wide control gets left (600
                    // - 200) / 2 = 200, and a label wider than the control starts at
                    // DisplayRectangle.X.
                    int top = containerControl.DisplayRectangle.Y + containerControl.DataGridView.ColumnHeadersHeight + paddingTop;
                    int width = notFoundLabel.Width;
                    int height = notFoundLabel.Height;
                    int left = containerControl.DisplayRectangle.Width - width;
                    if (left < 0)
                        left = containerControl.DisplayRectangle.X;
                    else
                        left = left / 2;
                    notFoundLabel.SetBounds(left, top, width, height);
                }

                // Splitter thickness, used for both docks.
                int splitterSize = 3;

                if (containerControl._Splitter.Dock == DockStyle.Top)
                {

                    int dataGridTop = 0;
                    int dataGridHeight = 0;

                    if (containerControl.FormPreviewVisible)
                    {
                        //calculate the size of DataGridView before height changing
                        if (containerControl.IsHorizontalSplitterMoved)//changed by mouse
                        {
                            if (containerControl._DataGridView.Height >=
                                (containerControl.DisplayRectangle.Height - containerControl._Splitter.MinExtra - 30))
                            {
                                dataGridHeight = containerControl.DisplayRectangle.Height - containerControl._Splitter.MinExtra - 30;
                            }
                            else
                            {
                                dataGridHeight = containerControl._DataGridView.Height;
                            }
                        }
                        else
                        {
                            containerControl._DataGridView.Height = containerControl.ObjectContainerInplaceFormSizeWithPreview.Height;
                            if (containerControl._DataGridView.Height >=
                                (containerControl.Height - containerControl._Splitter.MinExtra - 30))
                            {
                                containerControl._DataGridView.Height = containerControl.Height - containerControl._Splitter.MinExtra - 30;
                                dataGridHeight = containerControl.Height - containerControl._Splitter.MinExtra - 30;
                            }
                            else
                            {
                                dataGridHeight = containerControl._DataGridView.Height;
                            }
                        }
                        // A result of zero or less falls back to the saved height and then to half
                        // the display height; the final value is saved back as the preferred
                        // height.
                        if (dataGridHeight <= 0)
                        {
                            dataGridHeight = containerControl.ObjectContainerInplaceFormSizeWithPreview.Height;
                        }
                        if (dataGridHeight <= 0)
                        {
                            dataGridHeight = containerControl.DisplayRectangle.Height / 2;
                        }
                        if (dataGridHeight > 0)
                        {
                            containerControl.ObjectContainerInplaceFormSizeWithPreview = new Size(containerControl.ObjectContainerInplaceFormSizeWithPreview.Width, dataGridHeight);
                        }
                    }
                    else
                    {
                        dataGridHeight = containerControl.DisplayRectangle.Height;
                    }

                    //set the size of DataGridView
                    containerControl._DataGridView.SetBounds(
                        containerControl.DisplayRectangle.X,
                        containerControl.DisplayRectangle.Y + dataGridTop,
                        containerControl.DisplayRectangle.Width,
                        dataGridHeight);
                    // dataGridTop holds the next free y offset: after the grid, then after the
                    // splitter, then after the label or preview control.
                    dataGridTop = dataGridTop + dataGridHeight;

                    if (containerControl.FormPreviewVisible)
                    {
                        //set the size of Splitter
                        containerControl._Splitter.SetBounds(
                            containerControl.DisplayRectangle.X,
                            containerControl.DisplayRectangle.Y + dataGridTop,
                            containerControl.DisplayRectangle.Width,
                            splitterSize);
                        dataGridTop = dataGridTop + splitterSize;

                        //set the size of Control(Label)
                        if (containerControl._Label.Visible)
                        {
                            containerControl._Label.SetBounds(
                                containerControl.DisplayRectangle.X,
                                containerControl.DisplayRectangle.Y + dataGridTop,
                                containerControl.DisplayRectangle.Width,
                                containerControl.DisplayRectangle.Height - dataGridTop);
                            dataGridTop = dataGridTop + containerControl._Label.Height;
                        }
                        else if (plagInControl != null)
                        {
                            // MinimumSize is cleared so the preview form can shrink to whatever
                            // space is left.
                            plagInControl.MinimumSize = new Size(0, 0);
                            plagInControl.SetBounds(
                                containerControl.DisplayRectangle.X,
                                containerControl.DisplayRectangle.Y + dataGridTop,
                                containerControl.DisplayRectangle.Width,
                                containerControl.DisplayRectangle.Height - dataGridTop);
                            dataGridTop = dataGridTop + plagInControl.Height;
                        }
                    }
                }

                if (containerControl._Splitter.Dock == DockStyle.Left)
                {
                    // Left dock: the same steps are done on widths. Every child spans from
                    // dataGridTop, which stays 0 here, down to the bottom.
                    int dataGridTop = 0;
                    int dataGridWidth = 0;

                    int splitterWidth = splitterSize;

                    if (containerControl.FormPreviewVisible)
                    {
                        //calculate the size of DataGridView before width changing
                        if (containerControl.IsVerticalSplitterMoved)//changed by mouse
                        {
                            if (containerControl._DataGridView.Width >=
                                (containerControl.DisplayRectangle.Width - containerControl._Splitter.MinExtra - 30))
                            {
                                dataGridWidth = containerControl.DisplayRectangle.Width - containerControl._Splitter.MinExtra - 30;
                            }
                            else
                            {
                                dataGridWidth = containerControl._DataGridView.Width;
                            }
                        }
                        else
                        {
                            // Example: width 800, MinExtra 25 and saved width 900 give a grid 745
                            // wide, leaving 55 for the splitter and the preview.
                            containerControl._DataGridView.Width = containerControl.ObjectContainerInplaceFormSizeWithPreview.Width;
                            if (containerControl._DataGridView.Width >=
                                (containerControl.Width - containerControl._Splitter.MinExtra - 30))
                            {
                                containerControl._DataGridView.Width = containerControl.Width - containerControl._Splitter.MinExtra - 30;
                                dataGridWidth = containerControl.Width - containerControl._Splitter.MinExtra - 30;
                            }
                            else
                            {
                                dataGridWidth = containerControl._DataGridView.Width;
                            }
                        }
                        if (dataGridWidth <= 0)
                        {
                            dataGridWidth = containerControl.ObjectContainerInplaceFormSizeWithPreview.Width;
                        }
                        if (dataGridWidth <= 0)
                        {
                            dataGridWidth = containerControl.DisplayRectangle.Width / 2;
                        }
                        if (dataGridWidth > 0)
                        {
                            containerControl.ObjectContainerInplaceFormSizeWithPreview = new Size(dataGridWidth, containerControl.ObjectContainerInplaceFormSizeWithPreview.Height);
                        }
                    }
                    else
                    {
                        dataGridWidth = containerControl.DisplayRectangle.Width;
                    }

                    //set the size of DataGridView
                    containerControl._DataGridView.SetBounds(
                        containerControl.DisplayRectangle.X,
                        containerControl.DisplayRectangle.Y + dataGridTop,
                        dataGridWidth,
                        containerControl.DisplayRectangle.Height - dataGridTop);
                    // totalWidth holds the next free x offset: after the grid, then after the
                    // splitter.
                    int totalWidth = dataGridWidth;
                    if (containerControl.FormPreviewVisible)
                    {
                        //set the size of Splitter
                        containerControl._Splitter.SetBounds(
                            containerControl.DisplayRectangle.X + totalWidth,
                            containerControl.DisplayRectangle.Y + dataGridTop,
                            splitterWidth,
                            containerControl.DisplayRectangle.Height - dataGridTop);
                        totalWidth = totalWidth + splitterWidth;

                        //set the size of Control(Label)
                        if (containerControl._Label.Visible)
                        {
                            containerControl._Label.SetBounds(
                                containerControl.DisplayRectangle.X + totalWidth,
                                containerControl.DisplayRectangle.Y + dataGridTop,
                                containerControl.DisplayRectangle.Width - totalWidth,
                                containerControl.DisplayRectangle.Height - dataGridTop);
                            dataGridTop = dataGridTop + containerControl._Label.Height;
                        }
                        else if (plagInControl != null)
                        {
                            plagInControl.SetBounds(
                                containerControl.DisplayRectangle.X + totalWidth,
                                containerControl.DisplayRectangle.Y + dataGridTop,
                                containerControl.DisplayRectangle.Width - totalWidth,
                                containerControl.DisplayRectangle.Height - dataGridTop);
                            dataGridTop = dataGridTop + plagInControl.Height;
                        }
                    }
                }

                return true;

            }
        }
    }
}
