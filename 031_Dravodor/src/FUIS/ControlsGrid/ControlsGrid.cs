/*
 * Lays out a vertical list of editor rows inside a split container, with the label column width
 * set by the splitter. `RepositionRows` collects rows that are not HiddenEx, orders them by
 * `DisplayIndex` and renumbers them, and assigns tab order. It then sizes the container to the
 * rows' total height and places each row at a running Y while measuring label widths to set the
 * splitter. Data and view behaviour come from swappable site objects that default to built-in
 * ones; the view site supplies separator heights. `GridDesignMode` reloads the rows and also lays
 * out invisible rows. `SuspendLayoutEx` and `ResumeLayoutEx` bracket bulk changes so layout runs
 * once at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.FUIS.ControlsGrid;
using Dravodor.FUIS.ControlsGrid.Interface;
using System.Drawing.Design;

namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// Grid for list of inputu components.
    /// </summary>
    public class ControlsGrid : UserControl, Interface.IControlsGrid
    {
        /// <summary>
        /// The row collection is created with a reference back to this grid.
        /// </summary>
        private readonly ControlsGridRowCollection _ControlsGridRowCollection;
        /// <summary>
        /// The default sites are kept in fields so the `Default*` properties still return them
        /// after `ControlsGridDataSite` or `ControlsGridViewSite` is replaced.
        /// </summary>
        private readonly DefaultControlsGridDataSite _DefaultControlsGridDataSite;
        private readonly DefaultControlsGridViewSite _DefaultControlsGridViewSite;

        /// <summary>
        /// Create the grid object.
        /// </summary>
        public ControlsGrid()
        {
            InitializeComponent();

            _ControlsGridRowCollection = new ControlsGridRowCollection(this);
            _DefaultControlsGridDataSite = new DefaultControlsGridDataSite();
            this.ControlsGridDataSite = this.DefaultControlsGridDataSite;

            _DefaultControlsGridViewSite = new DefaultControlsGridViewSite();
            this.ControlsGridViewSite = _DefaultControlsGridViewSite;

            // Drag-and-drop support for rows. Its positions are recalculated at the end of every
            // reposition.
            this._ControlsGridRowDragDropHelper = new ControlsGridRowDragDropHelper(this);
            // Layout is enabled from construction. Only `SuspendLayoutEx` turns it off.
            AllowedRepositionRows = true;
        }

        #region Layout

        /// <summary>
        /// Label column cap in pixels. It is also used when no row was measured.
        /// </summary>
        private const int MAX_CONTROL_WIDHT = 250;

        /// <summary>
        /// Change page allowed.
        /// </summary>
        public bool AllowedRepositionRows { get; set; }

        /// <summary>
        /// Reentrancy guard: a call to `RepositionRows` made while one is already running returns
        /// at once.
        /// </summary>
        bool _RepositionRows = false;
        /// <summary>
        /// Recalc the layout and position the rows in page.
        /// </summary>
        public void RepositionRows()
        {
            // Cleared by `SuspendLayoutEx`, so calls made between Ex suspend and resume do
            // nothing.
            if (!AllowedRepositionRows)
                return;
            if (this._RepositionRows) return;
            this._RepositionRows = true;


            // Temporary rows are joined to the grid before counting, so they take part in layout.
            this.Rows.AddTemporaryRowsToGrid();
            if (this.Rows.Count == 0)
            {
                // The guard must be reset on this early exit too, because the try/finally below
                // has not been entered yet.
                _RepositionRows = false;
                return;
            }

            this.SuspendLayout();

            try
            {
                // Groups rows by `DisplayIndex` in ascending order. Rows sharing an index keep
                // collection order. For indexes 5, 2, 5 the order is 2, first 5, second 5,
                // renumbered 0, 1, 2.
                SortedDictionary<int, List<ControlsGridRow>> originalRows = new SortedDictionary<int, List<ControlsGridRow>>();
                foreach (ControlsGridRow row in this.Rows)
                {
                    // HiddenEx rows are left out completely: they get no new index, no tab index
                    // and no position.
                    if (row.HiddenEx) continue;
                    List<ControlsGridRow> originalGroups;
                    if (!originalRows.TryGetValue(row.DisplayIndex, out originalGroups))
                    {
                        originalGroups = new List<ControlsGridRow>();
                        originalRows.Add(row.DisplayIndex, originalGroups);
                    }
                    originalGroups.Add(row);
                }

                int availableHeight = 0;
                int tabIndex = 0;

                int displayIndex = 0;
                // Позиционируем элементы для редактирования
                foreach (KeyValuePair<int, List<ControlsGridRow>> originalGroupsPair in originalRows)
                {
                    foreach (ControlsGridRow row in originalGroupsPair.Value)
                    {
                        // Every row that is not HiddenEx gets the next consecutive index,
                        // including invisible ones.
                        row.InternalDisplayIndex = displayIndex++;

                        // In design mode invisible rows are laid out as well, so their show
                        // buttons can be used.
                        if (this.GridDesignMode || row.Visible)
                        {
                            if (this.GridDesignMode && !row.Visible)
                            {
                                // создаём контролы, чтобы используемые в дизайн моде кнопки показа для скрытых полей изменяли высоту строки (внутри Row.Height)
                                if (!row.ControlCreated)
                                    row.CreateControl(); 
                            }
                            // Tab order follows display order. Only rows whose editor control
                            // exists take a tab index.
                            if (row.Edit.ControlCreated)
                                row.Edit.Control.TabIndex = tabIndex++;
			    // First pass: total height is each row height plus one separator. Three rows of 24
			    // with a separator of 2 give 78, and the container becomes 82 high.
			    availableHeight += row.Height + GridSeporatorHeight;
                        }

                    }
                }

                //Изменим размеры контейнера и таблицы
                Size actualGridControlSize = new Size(this.ClientSize.Width, this._SplitContainer.Height);
                actualGridControlSize.Height = availableHeight+4;
                this._SplitContainer.Size = actualGridControlSize;
                // The total is reused as the running Y for the second pass.
                availableHeight = 0;

                int MaxControlWidth = 0;

                // The `Graphics` object is only for measuring label text and is disposed by
                // `using`.
                using (Graphics g = this.CreateGraphics())
                {
                    foreach (KeyValuePair<int, List<ControlsGridRow>> originalGroupsPair in originalRows)
                    {
                        foreach (ControlsGridRow row in originalGroupsPair.Value)
                        {
                            if (this.GridDesignMode || row.Visible)
                            {
                                SizeF labelSize = g.MeasureString(row.Label.Text, row.Label.Control.Font);
                                // Column width is the rounded-up text width plus the label's X and
                                // its left and right margins. For example, text 117.3 wide at X 3
                                // with margins of 3 gives 118 + 3 + 3 + 3 = 127.
                                int calcWidth = (int)Math.Ceiling(labelSize.Width) + row.Label.Control.Location.X + row.Label.Control.Margin.Left + row.Label.Control.Margin.Right;
                                if (calcWidth > MaxControlWidth) MaxControlWidth = calcWidth;

                                // Rows are stacked top-down at the running Y and sized to the
                                // right panel's width.
                                row.SetRowYPosition(availableHeight, this._SplitContainer.Panel2.Width);
                                availableHeight += row.Height + GridSeporatorHeight;
                            }
                        }
                    }
                }

                //Ограничим ширину метки
                if (MaxControlWidth > MAX_CONTROL_WIDHT || MaxControlWidth == 0) MaxControlWidth = MAX_CONTROL_WIDHT;

                // Splitter goes to the widest label, capped at 250. With no visible rows the width
                // stays 0 and is raised to 250.
                this._SplitContainer.SplitterDistance = MaxControlWidth;

                // Runs after all rows have their final positions.
                _ControlsGridRowDragDropHelper.RecalculatePosition();
            }
            finally
            {
                // The finally block resumes layout and clears the guard even if positioning
                // throws. Passing true performs any pending layout.
                this.ResumeLayout(true);
                _RepositionRows = false;
            }
        }

        /// <summary>
        /// Design mode uses its own separator height from the view site.
        /// </summary>
        private int GridSeporatorHeight
        {
            get
            {
                if (this.GridDesignMode)
                    return this.ControlsGridViewSite.GridDesignModeSeporatorHeight;
                else
                    return this.ControlsGridViewSite.GridSeporatorHeight;
            }
        }


        /// <summary>
        /// Suspend page layout operation.
        /// </summary>
        /// <see cref="ResumeLayout()"/>
        public void SuspendLayoutEx()
        {
            // Stops `RepositionRows` as well as normal layout until `ResumeLayoutEx`.
            AllowedRepositionRows = false;
            this.SuspendLayout();
        }

        /// <summary>
        /// Resume page layout operation.
        /// </summary>
        /// <see cref="SuspendLayout()"/>
        public void ResumeLayoutEx()
        {
            // The flag has to be set before `RepositionRows`, or that call would return at once.
            AllowedRepositionRows = true;
            RepositionRows();
            this.ResumeLayout();
        }

        #endregion

        #region base navigation
        /// <summary>
        /// Collection of rows.
        /// </summary>
        public IControlsGridRowCollection Rows
        {
            get { return this._ControlsGridRowCollection; }
        }

        /// <summary>
        /// Access to default data site manager.
        /// </summary>
        public IControlsGridDataSite DefaultControlsGridDataSite
        {
            get { return _DefaultControlsGridDataSite; }
        }

        /// <summary>
        /// Access to the data site manager.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IControlsGridDataSite ControlsGridDataSite { get; set; }

        /// <summary>
        /// Access to default view site manager.
        /// </summary>
        public IControlsGridViewSite DefaultControlsGridViewSite
        {
            get { return _DefaultControlsGridViewSite; }
        }

        /// <summary>
        /// Access to the view site manager.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IControlsGridViewSite ControlsGridViewSite { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private bool _ReadOnly = false;

        /// <summary>
        /// Manage the grid in input mode.
        /// </summary>
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                // Setting the same value skips the row loop and the relayout.
                if (this._ReadOnly == value)
                    return;
                this._ReadOnly = value;

                foreach (ControlsGridRow row in this.Rows)
                {
                    // The read-only state is pushed to every row in the collection, then the rows
                    // are laid out again.
                    row.GridReadOnly = _ReadOnly;
                }
                this.RepositionRows();
            }
        }


        #endregion

        private void _SplitContainer_MouseUp(object sender, MouseEventArgs e)
        {
            // Moves focus to the next tab-stop control after the split container, searching nested
            // controls and wrapping around.
            this.SelectNextControl(this._SplitContainer, true, true, true, true);
        }


        internal ControlsGridRowDragDropHelper _ControlsGridRowDragDropHelper;

        private bool _GridDesignMode = false;

        /// <summary>
        /// Manage designer mode of form
        /// </summary>
        public bool GridDesignMode
        {
            get
            {
                return _GridDesignMode;
            }
            set
            {
                // Every set reloads the rows and clears the dirty flag, even when the value is
                // unchanged.
                _GridDesignMode = value;

                _ControlsGridRowCollection.Reload();

                if (value)
                {
                    // Entering design mode scrolls back to the top.
                    this.VerticalScroll.Value = 0;
                    this.VerticalScroll.Value = 0;
                }

                this.FieldsSettingsDirty = false;
            }
            
        }

        private bool _FieldsSettingsDirty = false;

        /// <summary>
        /// True when row visible of one or more fields changed in GridDesignMode. 
        /// </summary>
        public bool FieldsSettingsDirty
        {
            get { return _FieldsSettingsDirty; }
            // Only code in this assembly can set it. Each set raises `OnFieldsSettingsDirty`, even
            // when the value is unchanged.
            internal set 
            { 
                _FieldsSettingsDirty = value;
                this._FireOnFieldsSettingsDirty();
            }
        }

        public event EventHandler OnFieldsSettingsDirty;
        private void _FireOnFieldsSettingsDirty()
        {
            if (this.OnFieldsSettingsDirty != null) this.OnFieldsSettingsDirty(this, new EventArgs());
        }

        #region Designer realization
        /// <summary>
        /// Free resources.
        /// </summary>
        /// <param name="disposing">Is free resoyrces.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._SplitContainer = new System.Windows.Forms.SplitContainer();
            this._SplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SplitContainer
            // 
            this._SplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this._SplitContainer.Location = new System.Drawing.Point(0, 0);
            this._SplitContainer.Name = "_SplitContainer";
            this._SplitContainer.Size = new System.Drawing.Size(541, 275);
            this._SplitContainer.SplitterDistance = 250;
            this._SplitContainer.TabIndex = 0;
            this._SplitContainer.TabStop = false;
            this._SplitContainer.MouseUp += new System.Windows.Forms.MouseEventHandler(this._SplitContainer_MouseUp);
            // 
            // ControlsGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SplitContainer);
            this.Name = "ControlsGrid";
            this.Size = new System.Drawing.Size(541, 275);
            this._SplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            
        }

        /// <summary>
        /// SplitContainer
        /// </summary>
        internal System.Windows.Forms.SplitContainer _SplitContainer;
        private System.ComponentModel.IContainer components;
        #endregion
    }
}
