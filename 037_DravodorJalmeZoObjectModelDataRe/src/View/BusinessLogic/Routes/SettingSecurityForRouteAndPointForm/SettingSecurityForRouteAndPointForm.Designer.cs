namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SettingSecurityForRouteAndPointForm
{
    using System.ComponentModel;
    using System.Windows.Forms;

    public class SettingSecurityForRouteAndPointForm : Form
    {
        private RouteProtector.RouteProtectorHolder _RouteProtectorHolder;

        private IContainer components;

        private GroupBox _ChangeGroupBox;
        private Button _CancelButton;
        private Button _OKButton;
        private ListView _AttributesListView;
        private ColumnHeader columnHeader1;

        #region Конструкторы

        /// <summary>
        /// Конструктор. В нём и прочие дополнительные операции.
        /// </summary>
        public SettingSecurityForRouteAndPointForm(RouteProtector.RouteProtectorHolder routeProtectorHolder)
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);
            _RouteProtectorHolder = routeProtectorHolder;
            _FillAttributeListView();

            _AttributesListView.Columns[0].Width = _AttributesListView.ClientRectangle.Width;
            _AttributesListView.Sorting = SortOrder.Ascending;

            _SetReadOnlyStateForControls();
        }

        private void _SetReadOnlyStateForControls()
        {
            _ChangeGroupBox.Enabled =
            _OKButton.Enabled = !_RouteProtectorHolder.ReadOnly;
        }

        private void _FillAttributeListView()
        {
            if (_RouteProtectorHolder.RouteProtectorInfos == null ||
                _RouteProtectorHolder.RouteProtectorInfos.Length == 0)
            {
                return;
            }
            _AttributesListView.BeginUpdate();
            for (int i = 0; i < _RouteProtectorHolder.RouteProtectorInfos.Length; i++)
            {
                AttributeLVitem item = new AttributeLVitem(
                    _RouteProtectorHolder.RouteProtectorInfos[i].AttributeDisplayName,
                    _RouteProtectorHolder.RouteProtectorInfos[i].AttributeUniqueName,
                    _RouteProtectorHolder.RouteProtectorInfos[i].DefaultValue);
                _AttributesListView.Items.Add(item);
            }
            _AttributesListView.Sort();
            _AttributesListView.EndUpdate();
        }


        #endregion //Конструкторы


        #region Обработчики событий

        private void _OKButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void _CancelButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void _AttributesListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            AttributeLVitem item = e.Item as AttributeLVitem;
            if (item == null)
            {
                return;
            }
            _RouteProtectorHolder[item.UniqueName] = item.Checked;
        }
        #endregion //Обработчики событий

        #region Прочие классы

        /// <summary>
        /// To use about attributes
        /// </summary>
        private class AttributeLVitem : ListViewItem
        {
            #region Конструкторы

            public AttributeLVitem(string displayName, string uniqueName, bool checkedState)
            {
                DisplayName = displayName;
                UniqueName = uniqueName;
                Text = displayName;
                Checked = checkedState;
            }
            #endregion //Конструкторы

            #region Свойства

            public string DisplayName
            {
                get;
                protected set;
            }

            public string UniqueName
            {
                get;
                protected set;
            }

            #endregion //Свойства

            #region Публичные методы

            public override string ToString()
            {
                return DisplayName;
            }

            #endregion //Публичные методы
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingSecurityForRouteAndPointForm));
            this._ChangeGroupBox = new System.Windows.Forms.GroupBox();
            this._AttributesListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._ChangeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ChangeGroupBox
            // 
            this._ChangeGroupBox.Controls.Add(this._AttributesListView);
            resources.ApplyResources(this._ChangeGroupBox, "_ChangeGroupBox");
            this._ChangeGroupBox.Name = "_ChangeGroupBox";
            this._ChangeGroupBox.TabStop = false;
            // 
            // _AttributesListView
            // 
            this._AttributesListView.CheckBoxes = true;
            this._AttributesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            resources.ApplyResources(this._AttributesListView, "_AttributesListView");
            this._AttributesListView.FullRowSelect = true;
            this._AttributesListView.MultiSelect = false;
            this._AttributesListView.Name = "_AttributesListView";
            this._AttributesListView.UseCompatibleStateImageBehavior = false;
            this._AttributesListView.View = System.Windows.Forms.View.Details;
            this._AttributesListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._AttributesListView_ItemChecked);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // _CancelButton
            // 
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _OKButton
            // 
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // SettingSecurityForRouteAndPointForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._ChangeGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingSecurityForRouteAndPointForm";
            this._ChangeGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
