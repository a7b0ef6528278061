/*
 * Wraps the shared attribute tree in a panel of option checkboxes and a date format combo box. It
 * forwards almost every IAttributeTreeViewControl member straight to the inner tree. A private
 * layout engine sizes the tree to fill the space left after the checkbox rows. It then places the
 * options in two columns beneath the tree, adjusting for screen DPI and
 * Settings.Default.InterfaceElementsTextSize. On load, and again after each tree selection, the
 * table, list and empty-table checkboxes are shown or hidden according to the selected attribute
 * and the two Enabled flags.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration;
using System.Drawing;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public class AttributeTreeViewControl2 : UserControl, IAttributeTreeViewControl
    {
        /// <summary>
        /// The integer value of the selected attribute's Tag.Type is compared with this constant to
        /// decide whether the table-related checkboxes appear.
        /// </summary>
        private const int TableTypeValue = 0x1F00;

        IJalmeZoSession _Session;
        private IContainer components = null;
        private bool _CheckBoxInsertAsTableEnabled = true;
        private bool _CheckBoxInsertAsListEnabled = true;
        /// <summary>
        /// The nested layout engine reads these fields' Visible, Width and Height values, so they
        /// must exist before any layout pass. InitializeComponent creates them.
        /// </summary>
        public CheckBox _CheckBox_InsertAsTable;
        public CheckBox _CheckBox_InsertAsList;
        public CheckBox _CheckBox_ShowHiddenAttributes;
        public CheckBox _RemoveEmptyTableCheckBox;
        AttributeTreeViewControl _AttributeTreeViewControl;
  

        public bool ChangeSelectionPath  { get; set; }

        public CheckBox _InsertNameFieldCheckBox;
        public CheckBox _CheckBox_NumbersInWords;
        public FormatDateTimeControl _FormatDateTimeComboBox;
        public CheckBox _InsertСurrencySymbolСheckBox;
        /// <summary>
        /// Replaces the default layout, which means the positions set from resources in
        /// InitializeComponent are overwritten whenever a layout pass runs on a visible control.
        /// </summary>
        public override LayoutEngine LayoutEngine
        {
            get
            {
                return AttributeTreeViewControl2LayoutEngine.Instance;
            }
        }
        /// <summary>
        /// A single instance, created on first use, serves every AttributeTreeViewControl2. It
        /// keeps no per-control state and reads every size from the container it is handed.
        /// </summary>
        private class AttributeTreeViewControl2LayoutEngine : LayoutEngine
        {
            private static AttributeTreeViewControl2LayoutEngine _Instance;
            public static AttributeTreeViewControl2LayoutEngine Instance
            {
                get
                {
                    if(_Instance == null)
                    {
                        _Instance = new AttributeTreeViewControl2LayoutEngine();
                    }
                    return _Instance;
                }
            }

            /// <summary>
            /// Returns false and moves nothing if the container is not an AttributeTreeViewControl2
            /// or is hidden. Otherwise it positions the tree and every option control, then returns
            /// true.
            /// </summary>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                AttributeTreeViewControl2 ctrlMenu = container as AttributeTreeViewControl2;
                if(ctrlMenu == null || !ctrlMenu.Visible)
                {
                    return false;
                }

                    // Horizontal DPI is read from a temporary Graphics object, which is disposed
                    // straight away. Values of 120 or more select the wider fixed column widths
                    // further down.
                    int dpi = 0;
                    using (Graphics g = ctrlMenu.CreateGraphics())
                    {
                        dpi = (int)g.DpiX;
                    }
                    // Space reserved below the checkbox rows. It grows by 5 for each text size
                    // step above 9, and sizes over 12 are clamped to 12. For example, size 10
                    // gives 45, size 11 gives 50, and size 12 or more gives 55. Sizes of 9 and
                    // below keep 40.
                    int textBoxHeight = 40;
                    int interfaceElementsTextSize = Settings.Default.InterfaceElementsTextSize;

                    if (interfaceElementsTextSize > 9)
                    {
                        if (interfaceElementsTextSize > 12) { interfaceElementsTextSize = 12; }
                        switch (interfaceElementsTextSize)
                        {
                            case 10: textBoxHeight += 5; break;
                            case 11: textBoxHeight += 10; break;
                            case 12: textBoxHeight += 15; break;
                        }
                    }

                    // The tree gets whatever height is left. For example, with Height 400, two
                    // 20-pixel fixed rows and size 11, the result is 400 - 20 - 20 - 50 = 310. It
                    // drops to 270 if the table and list checkboxes (20 each) are also visible.
                    int currentHeight = ctrlMenu.Height - ctrlMenu._CheckBox_ShowHiddenAttributes.Height - ctrlMenu._InsertNameFieldCheckBox.Height - textBoxHeight;
                    if (ctrlMenu._CheckBox_InsertAsTable.Visible)
                    {
                        currentHeight -= ctrlMenu._CheckBox_InsertAsTable.Height;
                    }
                    if (ctrlMenu._CheckBox_InsertAsList.Visible)
                    {
                        currentHeight -= ctrlMenu._CheckBox_InsertAsList.Height;
                    }

                    ctrlMenu._AttributeTreeViewControl.SetBounds(0, 0, ctrlMenu.Width, currentHeight);

                    // The checkbox rows start 5 pixels below the tree's bottom edge.
                    int Top = currentHeight + 5;
                    int leftStartLabel = 0;

                    // The left column is as wide as the widest of its four possible checkboxes,
                    // plus 5. Width is counted even for checkboxes that are currently hidden.
                    int titleWidth = Math.Max(Math.Max(ctrlMenu._CheckBox_ShowHiddenAttributes.Width,
                                                       ctrlMenu._InsertNameFieldCheckBox.Width),
                                              Math.Max(ctrlMenu._CheckBox_InsertAsTable.Width,
                                                       ctrlMenu._CheckBox_InsertAsList.Width));
                    titleWidth += 5;
                    int maxControlWidth = Math.Max(Math.Max(ctrlMenu._InsertСurrencySymbolСheckBox.Width,
                                                             ctrlMenu._CheckBox_NumbersInWords.Width),
                                                   ctrlMenu._RemoveEmptyTableCheckBox.Width);
                    // Chooses the right column's x position. At 120 DPI or more it is Width minus
                    // the currency checkbox width minus 30. For sizes 10 to 12 it is Width minus
                    // the widest right-column control minus 15, 20 or 25. Otherwise it is Width
                    // minus the currency checkbox width minus 10. For example, with Width 415, a
                    // 150-pixel currency checkbox, 96 DPI and size 9, the column starts at 255.
                    if (dpi >= 120)
                    {
                        leftStartLabel = ctrlMenu.Width - ctrlMenu._InsertСurrencySymbolСheckBox.Width - 30;
                    }
                    else
                    {
                        if (interfaceElementsTextSize > 9)
                        {
                            switch (interfaceElementsTextSize)
                            {
                                case 10:
                                    leftStartLabel = ctrlMenu.Width - maxControlWidth - 15; break;

                                case 11:
                                    leftStartLabel = ctrlMenu.Width - maxControlWidth - 20; break;

                                case 12:
                                    leftStartLabel = ctrlMenu.Width - maxControlWidth - 25; break;
                            }
                        }
                        else 
                        leftStartLabel = ctrlMenu.Width - ctrlMenu._InsertСurrencySymbolСheckBox.Width - 10;
                    }
                    // Width given to each right-column control: a fixed 190 at 120 DPI or more,
                    // and 170 below that. When the text size is over 9 it is the widest
                    // right-column control instead, so larger text is not cut off.
                    int labelWidth2 = 0;

                    if (dpi >= 120)
                    {
                        labelWidth2 = 190;
                    }
                    else
                    {
                        labelWidth2 = 170;
                        if (interfaceElementsTextSize > 9)
                        {
                            labelWidth2 = maxControlWidth;
                        }
                    }

                    // First row: show-hidden on the left, the currency symbol option on the right.
                    // Each row advances Top by the left control's height plus 5.
                    ctrlMenu._CheckBox_ShowHiddenAttributes.SetBounds(3, Top, titleWidth, ctrlMenu._CheckBox_ShowHiddenAttributes.Height);
                    ctrlMenu._InsertСurrencySymbolСheckBox.SetBounds(leftStartLabel, Top, labelWidth2, ctrlMenu._InsertСurrencySymbolСheckBox.Height);

                    Top = Top + ctrlMenu._CheckBox_ShowHiddenAttributes.Height + 5;

                    ctrlMenu._InsertNameFieldCheckBox.SetBounds(3, Top, titleWidth, ctrlMenu._InsertNameFieldCheckBox.Height);
                    ctrlMenu._CheckBox_NumbersInWords.SetBounds(leftStartLabel, Top, labelWidth2, ctrlMenu._CheckBox_NumbersInWords.Height);

                    Top = Top + ctrlMenu._InsertNameFieldCheckBox.Height + 5;
                  

                        // The table row, which carries the empty-table option on its right, and
                        // the list row only take up space when _UpdateControls has made them
                        // visible. This matches the heights subtracted from the tree above.
                        if (ctrlMenu._CheckBox_InsertAsTable.Visible)
                        {
                            ctrlMenu._CheckBox_InsertAsTable.SetBounds(3, Top, titleWidth, ctrlMenu._CheckBox_InsertAsTable.Height);
                            ctrlMenu._RemoveEmptyTableCheckBox.SetBounds(leftStartLabel, Top, labelWidth2, ctrlMenu._RemoveEmptyTableCheckBox.Height);
                            Top += ctrlMenu._CheckBox_InsertAsTable.Height + 5;
                        }
                        if (ctrlMenu._CheckBox_InsertAsList.Visible)
                        {
                            ctrlMenu._CheckBox_InsertAsList.SetBounds(3, Top, titleWidth, ctrlMenu._CheckBox_InsertAsList.Height);
                            Top += ctrlMenu._CheckBox_InsertAsList.Height + 5;
                        }
                        // The combo box goes below the last visible row, at its own width. The
                        // control's full height is passed as its height.
                        if (ctrlMenu._FormatDateTimeComboBox.Visible)
                        {
                            ctrlMenu._FormatDateTimeComboBox.SetBounds(3, Top, ctrlMenu._FormatDateTimeComboBox.Width, ctrlMenu.Height);
                        }
                    return true;
            }
        }
       

       
        /// <summary>
        /// InitializeComponent must run first, because the font is applied to the child controls it
        /// creates and the event handlers attach to them. Loading from inherited categories is then
        /// turned on, overriding the false value set in InitializeComponent.
        /// </summary>
        public AttributeTreeViewControl2()
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);
       
            _AttributeTreeViewControl.LoadAttributesFromInheritedCategories = true;
            _AttributeTreeViewControl.TreeView.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);
            _CheckBox_ShowHiddenAttributes.CheckedChanged += new EventHandler(_CheckBox_ShowHiddenAttributes_CheckedChanged);
        }

        /// <summary>
        /// Keeps the inner tree's hidden-attribute filter in step with the checkbox. Focus then
        /// returns to the tree so keyboard navigation carries on there.
        /// </summary>
        void _CheckBox_ShowHiddenAttributes_CheckedChanged(object sender, EventArgs e)
        {
            _AttributeTreeViewControl.ShowHiddenAttributes = _CheckBox_ShowHiddenAttributes.Checked;
            _AttributeTreeViewControl.TreeView.Focus();
        }

        void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            _UpdateControls();
        }

        /// <summary>
        /// Hides the table, empty-table and list checkboxes when nothing is selected or when either
        /// Enabled flag is true, and both flags start out true. Only when both flags are false and
        /// an attribute is selected do all three become visible, and then only if its Tag.Type
        /// equals TableTypeValue.
        /// </summary>
        private void _UpdateControls()
        {
            IAttributeDescriptionHolder attribute = _AttributeTreeViewControl.SelectedAttribute;
            if (attribute == null || CheckBoxInsertAsTableEnabled || CheckBoxInsertAsListEnabled)
            {
                _CheckBox_InsertAsTable.Visible = false;
                _RemoveEmptyTableCheckBox.Visible = false;
                _CheckBox_InsertAsList.Visible = false;
            }
            else
            {
                _CheckBox_InsertAsTable.Visible = _RemoveEmptyTableCheckBox.Visible =
                    _CheckBox_InsertAsList.Visible = (int)attribute.Tag.Type == TableTypeValue;
            }
        }

        #region IAttributeTreeViewControl Members

        /// <summary>
        /// The session is stored here and also passed to the inner tree, which does the actual
        /// attribute loading.
        /// </summary>
        public IJalmeZoSession Session
        {
            get
            {
                return _Session;
            }
            set
            {
                _Session = value;
                _AttributeTreeViewControl.Session = value;
            }
        }

        public AttributeTreeViewControl AttributeTreeViewControl
        {
            get { return _AttributeTreeViewControl; }
        }

        public TreeView TreeView
        {
            get { return _AttributeTreeViewControl.TreeView; }
        }

        public void GetSelectedAttributes(out IAttributeDescriptionHolder[] attributes, out ICategoryDescriptionHolder[] categories)
        {
            _AttributeTreeViewControl.GetSelectedAttributes(out attributes, out categories);
        }

        public IAttributeDescriptionHolder SelectedAttribute
        {
            get { return _AttributeTreeViewControl.SelectedAttribute; }
        }

        public void Clear()
        {
            _AttributeTreeViewControl.Clear();
        }

        public void RefreshAll()
        {
            _AttributeTreeViewControl.RefreshAll();
        }

        public string[] ExpandedNodes
        {
            get
            {
                return _AttributeTreeViewControl.ExpandedNodes;
            }
            set
            {
                _AttributeTreeViewControl.ExpandedNodes = value;
            }
        }

        public bool ShowHiddenAttributes
        {
            get
            {
                return _AttributeTreeViewControl.ShowHiddenAttributes;
            }
            set
            {
                _AttributeTreeViewControl.ShowHiddenAttributes = value;
            }
        }

        public string SelectionPath
        {
            get
            {
                return _AttributeTreeViewControl.SelectionPath;
            }
            set
            {
                _AttributeTreeViewControl.SelectionPath = value;
            }
        }

        public string[] CheckedNodes
        {
            get
            {
                return _AttributeTreeViewControl.CheckedNodes;
            }
            set
            {
                _AttributeTreeViewControl.CheckedNodes = value;
            }
        }

        public void AppendAttributes(ICategoryDescriptionHolder category)
        {
            _AttributeTreeViewControl.AppendAttributes(category);
        }

        public void AppendAttributes(IAttributeDescriptionHolder[] attributes, ICategoryDescriptionHolder[] attributeCategories, ObjectModel.Data.Views.IFieldSettings[] settings)
        {
            _AttributeTreeViewControl.AppendAttributes(attributes, attributeCategories, settings);
        }

        public void GetNodeAttributes(TreeNode node, out IAttributeDescriptionHolder[] attributes, out ICategoryDescriptionHolder[] categories)
        {
            _AttributeTreeViewControl.GetNodeAttributes(node, out attributes, out categories);
        }

        public bool LoadAttributesFromInheritedCategories
        {
            get { return _AttributeTreeViewControl.LoadAttributesFromInheritedCategories; }
            set { _AttributeTreeViewControl.LoadAttributesFromInheritedCategories = value; }
        }

        public bool CheckBoxInsertAsTableEnabled
        {
            get
            {
                return this._CheckBoxInsertAsTableEnabled;
            }
            set
            {
                this._CheckBoxInsertAsTableEnabled = value;
            }
        }

        public bool CheckBoxInsertAsListEnabled
        {
            get
            {
                return this._CheckBoxInsertAsListEnabled;
            }
            set
            {
                this._CheckBoxInsertAsListEnabled = value;
            }
        }

        #endregion

        /// <summary>
        /// No AfterSelect event has fired yet when the control loads, so the checkbox visibility is
        /// set here once to match the initial selection state.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _UpdateControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls and applies their localized properties from the resource
        /// file. Layout is suspended while the controls are added, so the custom layout engine runs
        /// only once, after everything exists. The order of adding sets z-order, so the tree, added
        /// last, sits at the back.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttributeTreeViewControl2));
            this._CheckBox_InsertAsTable = new System.Windows.Forms.CheckBox();
            this._CheckBox_ShowHiddenAttributes = new System.Windows.Forms.CheckBox();
            this._AttributeTreeViewControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView.AttributeTreeViewControl();
            this._InsertNameFieldCheckBox = new System.Windows.Forms.CheckBox();
            this._CheckBox_NumbersInWords = new System.Windows.Forms.CheckBox();
            this._InsertСurrencySymbolСheckBox = new System.Windows.Forms.CheckBox();
            this._RemoveEmptyTableCheckBox = new System.Windows.Forms.CheckBox();
            this._CheckBox_InsertAsList = new System.Windows.Forms.CheckBox();
            this._FormatDateTimeComboBox = new FormatDateTimeControl();
            this.SuspendLayout();

            resources.ApplyResources(this._CheckBox_InsertAsTable, "_CheckBox_InsertAsTable");
            this._CheckBox_InsertAsTable.Name = "_CheckBox_InsertAsTable";
            this._CheckBox_InsertAsTable.UseVisualStyleBackColor = true;

            resources.ApplyResources(this._CheckBox_ShowHiddenAttributes, "_CheckBox_ShowHiddenAttributes");
            this._CheckBox_ShowHiddenAttributes.Name = "_CheckBox_ShowHiddenAttributes";
            this._CheckBox_ShowHiddenAttributes.UseVisualStyleBackColor = true;

            resources.ApplyResources(this._AttributeTreeViewControl, "_AttributeTreeViewControl");
            this._AttributeTreeViewControl.CheckedNodes = new string[0];
            this._AttributeTreeViewControl.ExpandedNodes = new string[0];
            this._AttributeTreeViewControl.LoadAttributesFromInheritedCategories = false;
            this._AttributeTreeViewControl.Name = "_AttributeTreeViewControl";
            this._AttributeTreeViewControl.SelectionPath = null;
            this._AttributeTreeViewControl.Session = null;
            this._AttributeTreeViewControl.ShowHiddenAttributes = false;

            resources.ApplyResources(this._InsertNameFieldCheckBox, "_InsertNameFieldCheckBox");
            this._InsertNameFieldCheckBox.Name = "_InsertNameFieldCheckBox";
            this._InsertNameFieldCheckBox.UseVisualStyleBackColor = true;

            resources.ApplyResources(this._CheckBox_NumbersInWords, "_CheckBox_NumbersInWords");
            this._CheckBox_NumbersInWords.Name = "_CheckBox_NumbersInWords";
            this._CheckBox_NumbersInWords.UseVisualStyleBackColor = true;

            resources.ApplyResources(this._InsertСurrencySymbolСheckBox, "_InsertСurrencySymbolСheckBox");
            this._InsertСurrencySymbolСheckBox.Name = "_InsertСurrencySymbolСheckBox";
            this._InsertСurrencySymbolСheckBox.UseVisualStyleBackColor = true;

            resources.ApplyResources(this._RemoveEmptyTableCheckBox, "_RemoveEmptyTableCheckBox");
            this._RemoveEmptyTableCheckBox.Name = "_RemoveEmptyTableCheckBox";
            this._RemoveEmptyTableCheckBox.UseVisualStyleBackColor = true;

            resources.ApplyResources(this._CheckBox_InsertAsList, "_CheckBox_InsertAsList");
            this._CheckBox_InsertAsList.Name = "_CheckBox_InsertAsList";
            this._CheckBox_InsertAsList.UseVisualStyleBackColor = true;

            resources.ApplyResources(this._FormatDateTimeComboBox, "_FormatDateTimeComboBox");
            this._FormatDateTimeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._FormatDateTimeComboBox.FormattingEnabled = true;
            this._FormatDateTimeComboBox.Name = "_FormatDateTimeComboBox";

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._CheckBox_InsertAsList);
            this.Controls.Add(this._RemoveEmptyTableCheckBox);
            this.Controls.Add(this._InsertСurrencySymbolСheckBox);
            this.Controls.Add(this._FormatDateTimeComboBox);
            this.Controls.Add(this._CheckBox_NumbersInWords);
            this.Controls.Add(this._InsertNameFieldCheckBox);
            this.Controls.Add(this._CheckBox_InsertAsTable);
            this.Controls.Add(this._CheckBox_ShowHiddenAttributes);
            this.Controls.Add(this._AttributeTreeViewControl);
            this.Name = "AttributeTreeViewControl2";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
