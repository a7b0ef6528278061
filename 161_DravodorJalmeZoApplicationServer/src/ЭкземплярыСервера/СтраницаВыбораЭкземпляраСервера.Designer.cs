namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
  partial class СтраницаВыбораЭкземпляраСервера
  {
    /// <summary> 
    /// Требуется переменная конструктора.
    /// </summary>
    private System.ComponentModel.IContainer components;

    #region Код, автоматически созданный конструктором компонентов

    /// <summary> 
    /// Обязательный метод для поддержки конструктора - не изменяйте 
    /// содержимое данного метода при помощи редактора кода.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(СтраницаВыбораЭкземпляраСервера));
      this._Картинки = new System.Windows.Forms.ImageList(this.components);
      this.label1 = new System.Windows.Forms.Label();
      this._ОтображаемыйСписокЭкземпляров = new Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты.ОтображаемыйСписокСДвойнойБуфферизацией();
      this.NameInstance = new System.Windows.Forms.ColumnHeader();
      this.MainPort = new System.Windows.Forms.ColumnHeader();
      this.dbName = new System.Windows.Forms.ColumnHeader();
      this.DatabaseName = new System.Windows.Forms.ColumnHeader();
      this.SuspendLayout();
      // 
      // _Картинки
      // 
      this._Картинки.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "_Картинки.ImageStream" ) ) );
      this._Картинки.TransparentColor = System.Drawing.Color.Transparent;
      this._Картинки.Images.SetKeyName( 0, "Window.png" );
      this._Картинки.Images.SetKeyName( 1, "DatabaseProvider.png" );
      this._Картинки.Images.SetKeyName( 2, "database.png" );
      this._Картинки.Images.SetKeyName( 3, "RenameFolderHS.png" );
      this._Картинки.Images.SetKeyName( 4, "networking_host_clear_small.png" );
      // 
      // label1
      // 
      resources.ApplyResources( this.label1, "label1" );
      this.label1.Name = "label1";
      // 
      // _ОтображаемыйСписокЭкземпляров
      // 
      resources.ApplyResources( this._ОтображаемыйСписокЭкземпляров, "_ОтображаемыйСписокЭкземпляров" );
      this._ОтображаемыйСписокЭкземпляров.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.NameInstance,
            this.MainPort,
            this.dbName,
            this.DatabaseName} );
      this._ОтображаемыйСписокЭкземпляров.FullRowSelect = true;
      this._ОтображаемыйСписокЭкземпляров.GridLines = true;
      this._ОтображаемыйСписокЭкземпляров.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this._ОтображаемыйСписокЭкземпляров.MultiSelect = false;
      this._ОтображаемыйСписокЭкземпляров.Name = "_ОтображаемыйСписокЭкземпляров";
      this._ОтображаемыйСписокЭкземпляров.OwnerDraw = true;
      this._ОтображаемыйСписокЭкземпляров.ShowItemToolTips = true;
      this._ОтображаемыйСписокЭкземпляров.SmallImageList = this._Картинки;
      this._ОтображаемыйСписокЭкземпляров.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this._ОтображаемыйСписокЭкземпляров.UseCompatibleStateImageBehavior = false;
      this._ОтображаемыйСписокЭкземпляров.View = System.Windows.Forms.View.Details;
      this._ОтображаемыйСписокЭкземпляров.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler( this._ОтображаемыйСписокЭкземпляров_DrawColumnHeader );
      this._ОтображаемыйСписокЭкземпляров.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler( this._ОтображаемыйСписокЭкземпляров_DrawSubItem );
      this._ОтображаемыйСписокЭкземпляров.SelectedIndexChanged += new System.EventHandler( this.lv_Instances_SelectedIndexChanged );
      this._ОтображаемыйСписокЭкземпляров.DoubleClick += new System.EventHandler( this.lv_Instances_DoubleClick );
      this._ОтображаемыйСписокЭкземпляров.MouseMove += new System.Windows.Forms.MouseEventHandler( this._ОтображаемыйСписокЭкземпляров_MouseMove );
      this._ОтображаемыйСписокЭкземпляров.StyleChanged += new System.EventHandler( this._ОтображаемыйСписокЭкземпляров_StyleChanged );
      // 
      // NameInstance
      // 
      this.NameInstance.Name = "NameInstance";
      resources.ApplyResources( this.NameInstance, "NameInstance" );
      // 
      // MainPort
      // 
      this.MainPort.Name = "MainPort";
      resources.ApplyResources( this.MainPort, "MainPort" );
      // 
      // dbName
      // 
      this.dbName.Name = "dbName";
      resources.ApplyResources( this.dbName, "dbName" );
      // 
      // DatabaseName
      // 
      this.DatabaseName.Name = "DatabaseName";
      resources.ApplyResources( this.DatabaseName, "DatabaseName" );
      // 
      // СтраницаВыбораЭкземпляраСервера
      // 
      this.Controls.Add( this._ОтображаемыйСписокЭкземпляров );
      this.Controls.Add( this.label1 );
      this.Name = "СтраницаВыбораЭкземпляраСервера";
      resources.ApplyResources( this, "$this" );
      this.PageTitleImage = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.CascadeWindowsHS;
      this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler( this.СтраницаВыбораЭкземпляраСервера_ShowPage );
      this.ValidatedPage += new System.EventHandler( this.СтраницаВыбораЭкземпляраСервера_ValidatedPage );
      this.Load += new System.EventHandler( this.СтраницаВыбораЭкземпляраСервера_Load );
      this.Controls.SetChildIndex( this.label1, 0 );
      this.Controls.SetChildIndex( this._ОтображаемыйСписокЭкземпляров, 0 );
      this.ResumeLayout( false );
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.ImageList _Картинки;
    private System.Windows.Forms.Label label1;
    private Утилиты.ОтображаемыйСписокСДвойнойБуфферизацией _ОтображаемыйСписокЭкземпляров;
    private System.Windows.Forms.ColumnHeader NameInstance;
    private System.Windows.Forms.ColumnHeader MainPort;
    private System.Windows.Forms.ColumnHeader DatabaseName;
    private System.Windows.Forms.ColumnHeader dbName;
  }
}
