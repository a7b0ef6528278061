using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.PluggableComponents.Plugin
{
  public partial class PluggableComponentsForm
  {
    #region Fields

    private IContainer components;
    private PictureBox pictureBox1;
    private Label _ConnectableComponentsLabel;
    private DataGridView _ComponentsGridView;
    private DataGridViewCheckBoxColumn StatusColumn;
    private DataGridViewTextBoxColumn NameColumn;
    private DataGridViewTextBoxColumn EMColumn;
    private Label _DescriptionLabel;
    private LinkLabel _Link;
    private Label _InfoLabel;

    #endregion Fields

    #region Methods

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(PluggableComponentsForm));
      pictureBox1 = new PictureBox();
      _ConnectableComponentsLabel = new Label();
      _ComponentsGridView = new DataGridView();
      StatusColumn = new DataGridViewCheckBoxColumn();
      NameColumn = new DataGridViewTextBoxColumn();
      EMColumn = new DataGridViewTextBoxColumn();
      _DescriptionLabel = new Label();
      _Link = new LinkLabel();
      _InfoLabel = new Label();


      ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(_ComponentsGridView)).BeginInit();
      SuspendLayout();
      // 
      // pictureBox1
      // 
      resources.ApplyResources(pictureBox1, "pictureBox1");
      pictureBox1.Name = "pictureBox1";
      pictureBox1.TabStop = false;
      // 
      // _ConnectableComponentsLabel
      // 
      resources.ApplyResources(this._ConnectableComponentsLabel, "_ConnectableComponentsLabel");
      this._ConnectableComponentsLabel.Name = "_ConnectableComponentsLabel";
      // 
      // _ComponentsGridView
      // 
      this._ComponentsGridView.AllowUserToAddRows = false;
      this._ComponentsGridView.AllowUserToDeleteRows = false;
      this._ComponentsGridView.AllowUserToResizeColumns = false;
      this._ComponentsGridView.AllowUserToResizeRows = false;
      resources.ApplyResources(this._ComponentsGridView, "_ComponentsGridView");
      this._ComponentsGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this._ComponentsGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.StatusColumn, 
            this.NameColumn, 
            this.EMColumn});
      this._ComponentsGridView.MultiSelect = false;
      this._ComponentsGridView.Name = "_ComponentsGridView";
      this._ComponentsGridView.RowHeadersVisible = false;
      this._ComponentsGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      this._ComponentsGridView.CellContentClick += new DataGridViewCellEventHandler(_ComponentsGridView_CellContentClick);
      this._ComponentsGridView.CellContentDoubleClick += new DataGridViewCellEventHandler(_ComponentsGridView_CellContentDoubleClick);
      this._ComponentsGridView.CellValueChanged += new DataGridViewCellEventHandler(_ComponentsGridView_CellValueChanged);
      this._ComponentsGridView.EditingControlShowing += _ComponentsGridView_EditingControlShowing;
      this._ComponentsGridView.SelectionChanged += new System.EventHandler(this._ComponentsGridView_SelectionChanged);
      // 
      // StatusColumn
      // 
      resources.ApplyResources(this.StatusColumn, "StatusColumn");
      this.StatusColumn.Name = "StatusColumn";
      this.StatusColumn.Resizable = DataGridViewTriState.False;
      // 
      // NameColumn
      // 
      this.NameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.NameColumn, "NameColumn");
      this.NameColumn.Name = "NameColumn";
      this.NameColumn.ReadOnly = true;
      // 
      // EMColumn
      // 
      resources.ApplyResources(this.EMColumn, "EMColumn");
      this.EMColumn.Name = "EMColumn";
      this.EMColumn.ReadOnly = true;
      this.EMColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
      // 
      // _DescriptionLabel
      // 
      resources.ApplyResources(this._DescriptionLabel, "_DescriptionLabel");
      this._DescriptionLabel.AutoEllipsis = true;
      this._DescriptionLabel.Name = "_DescriptionLabel";
      // 
      // _Link
      // 
      resources.ApplyResources(this._Link, "_Link");
      this._Link.AutoEllipsis = true;
      this._Link.Name = "_Link";
      this._Link.LinkClicked += this._Link_LinkClicked;
      // 
      // _InfoLabel
      // 
      resources.ApplyResources(this._InfoLabel, "_InfoLabel");
      this._InfoLabel.Name = "_InfoLabel";
      // 
      // PluggableComponentsForm
      // 
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(_InfoLabel);
      Controls.Add(_Link);
      Controls.Add(_DescriptionLabel);
      Controls.Add(_ComponentsGridView);
      Controls.Add(_ConnectableComponentsLabel);
      Controls.Add(pictureBox1);
      Name = "PluggableComponentsForm";
      ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(_ComponentsGridView)).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion Component Designer generated code

    #endregion Methods
  }
}
