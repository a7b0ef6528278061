namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging
{
  partial class EmailAddressesView
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailAddressesView));
      this._CancelButton = new System.Windows.Forms.Button();
      this._OKbutton = new System.Windows.Forms.Button();
      this.AddressesListView = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // _CancelButton
      // 
      resources.ApplyResources(this._CancelButton, "_CancelButton");
      this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._CancelButton.Name = "_CancelButton";
      this._CancelButton.UseVisualStyleBackColor = true;
      // 
      // _OKbutton
      // 
      resources.ApplyResources(this._OKbutton, "_OKbutton");
      this._OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._OKbutton.Name = "_OKbutton";
      this._OKbutton.UseVisualStyleBackColor = true;
      this._OKbutton.Click += new System.EventHandler(this._OKbutton_Click);
      // 
      // AddressesListView
      // 
      resources.ApplyResources(this.AddressesListView, "AddressesListView");
      this.AddressesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
      this.AddressesListView.FullRowSelect = true;
      this.AddressesListView.Name = "AddressesListView";
      this.AddressesListView.SmallImageList = this.imageList1;
      this.AddressesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.AddressesListView.UseCompatibleStateImageBehavior = false;
      this.AddressesListView.View = System.Windows.Forms.View.Details;
      this.AddressesListView.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
      this.AddressesListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
      // 
      // columnHeader1
      // 
      resources.ApplyResources(this.columnHeader1, "columnHeader1");
      // 
      // columnHeader2
      // 
      resources.ApplyResources(this.columnHeader2, "columnHeader2");
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "GalviNorAddress.png");
      this.imageList1.Images.SetKeyName(1, "InternetMailAddress.png");
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Controls.Add(this._OKbutton);
      this.panel1.Controls.Add(this._CancelButton);
      this.panel1.Name = "panel1";
      // 
      // EmailAddressesView
      // 
      this.AcceptButton = this._OKbutton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._CancelButton;
      this.Controls.Add(this.AddressesListView);
      this.Controls.Add(this.panel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.Name = "EmailAddressesView";
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Button _CancelButton;
    private System.Windows.Forms.Button _OKbutton;
    protected System.Windows.Forms.ListView AddressesListView;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.Panel panel1;
  }
}
